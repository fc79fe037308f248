/*
 * Runs the DbTest and LocalizeTester scenes by clicking their GUI buttons through Host.Do. Click
 * marks how long the console output is, clicks, and then waits for an OnPurchase line. Each of up
 * to 100 rounds sleeps 50 ms and advances 0.1 game seconds. It returns only the text printed after
 * the mark. The purchase test routes HTTP through a local stub server and expects an unpaid answer
 * while the stub runs and a failure once it is killed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class PanelTests
{
	[Fact]
	public void DeleteDBMakesTheNextStartBuildAFreshDatabase()
	{
		string folder = Play.NewFolder();
		Play.Start(folder);
		Db.Set("Point", 100);

		Play.Start(folder, "DbTest");
		Host.Do("gui DeleteDB");
		Assert.False(File.Exists(Path.Combine(folder, "data.bytes")));

		Play.Start(folder);
		// DeleteDB removed data.bytes, so this start builds a new database. The Point of 100 is
		// gone and gold is back to 3000 plus the daily bonus.
		Assert.Equal(3000 + Play.DB.mDailyBonusCash, Db.Get("Point"));
	}

	static string Click(StringWriter output, string label)
	{
		int from = output.ToString().Length;
		Host.Do("gui " + label);
		for (int i = 0; i < 100 && !output.ToString().Substring(from).Contains("OnPurchase:"); i++)
		{
			Thread.Sleep(50);
			Host.Do("wait 0.1");
		}
		return output.ToString().Substring(from);
	}

	[Fact]
	public void SendPurchaseIsAnsweredUnpaidAndFailsWhenNothingListens()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		// Binding port 0 yields a free port, which is released for the stub server to take.
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		string script = Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/purchase_server.py");
		Process server = Process.Start("python3", script + " " + port);
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		try
		{
			Thread.Sleep(1000);
			Play.Start(null, "DbTest");
			Console.SetOut(output);
			Assert.Contains("OnPurchase:{\"Code\":6000", Click(output, "Send SendPurchase"));

			server.Kill();
			server.WaitForExit();
			Assert.Contains("OnPurchase:{\"Code\":5000", Click(output, "Send SendPurchase"));
		}
		finally
		{
			Console.SetOut(console);
			if (!server.HasExited) server.Kill();
		}
	}

	[Fact]
	public void LocalizeTesterSwitchesToTheLanguageClicked()
	{
		Play.Start(null, "LocalizeTester");
		Assert.Equal("English", Localization.instance.languages[0].name);
		Host.Do("gui English");
		Assert.Equal("English", Localization.instance.currentLanguage);
		Assert.Equal("OK", Localization.instance.Get("Ok"));
	}
}
