/*
 * Builds the local database into a temporary file, reads the starting wallet and the single
 * default card back through SqlHelper and Query, and checks that a second Build on the same path
 * returns false.
 */
using System;
using System.IO;
using Xunit;

public class DatabaseTests
{
	[Fact]
	public void BuildsTheLocalDatabaseAndReadsItBack()
	{
		string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bytes");
		// Set before Build so that the blobs the builder writes and the Decrypt calls below use
		// the same key.
		Crypt.Key = UnityEngine.SystemInfo.deviceUniqueIdentifier;
		Assert.True(new DbBuilder(path).Build());

		SqlHelper helper = new SqlHelper();
		helper.Open(path);
		Query query = new Query(helper, "Select Energy, Point, Cash From Gamer");
		Assert.True(query.ReadRow());
		Assert.Equal("5", Crypt.Decrypt(query.GetBlob("Energy")));
		Assert.Equal("3000", Crypt.Decrypt(query.GetBlob("Point")));
		Assert.Equal("0", Crypt.Decrypt(query.GetBlob("Cash")));
		query.Release();

		query = new Query(helper, "Select * From GamerCard");
		Assert.True(query.ReadRow());
		Assert.Equal(1, query.GetInteger("CardId"));
		Assert.Equal(1, query.GetInteger("CharId"));
		Assert.Equal(1, query.GetInteger("Grade"));
		Assert.Equal(1, query.GetInteger("IsDefault"));
		Assert.False(query.ReadRow());
		query.Release();
		helper.Close();

		Assert.False(new DbBuilder(path).Build());
		File.Delete(path);
	}
}
