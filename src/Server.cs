using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;
using System.Security.Cryptography;
using System.Text;
using LitJson;

public class Server : MonoBehaviour
{
	/// <summary>
	/// One row of the mix table for a pair of source grades. Grade1, Grade2 and Grade3 are the
	/// chances of getting a result of grade 1, 2 or 3. In every row they add up to 1, so DoCardMix
	/// can compare its roll against running sums of them.
	/// </summary>
	struct MixValue
	{
		public int Source1, Source2;
		public double Grade1, Grade2, Grade3;
	}
	/// <summary>
	/// Keyed by (Source1, Source2) with Source1 &gt;= Source2, because DoCardMix sorts the grades
	/// in descending order before looking up a row. For example, two grade-2 cards give a 20%
	/// chance of grade 1, 70% of grade 2 and 10% of grade 3.
	/// </summary>
	static List<MixValue> mMixValues = new List<MixValue>()
	{
		new MixValue() {Source1 = 1, Source2 = 1, Grade1 = 0.9, Grade2 = 0.09, Grade3 = 0.01},
		new MixValue() {Source1 = 2, Source2 = 1, Grade1 = 0.45, Grade2 = 0.5, Grade3 = 0.05},
		new MixValue() {Source1 = 3, Source2 = 1, Grade1 = 0.05, Grade2 = 0.9, Grade3 = 0.05},
		new MixValue() {Source1 = 2, Source2 = 2, Grade1 = 0.2, Grade2 = 0.7, Grade3 = 0.1},
		new MixValue() {Source1 = 3, Source2 = 2, Grade1 = 0.05, Grade2 = 0.5, Grade3 = 0.45},
		new MixValue() {Source1 = 3, Source2 = 3, Grade1 = 0.01, Grade2 = 0.09, Grade3 = 0.9}
	};
	/// <summary>
	/// Indexed by the grade of the third and later cards in a mix. Each extra card adds this amount
	/// to the random roll, which pushes the result toward a higher grade. For example, two extra
	/// grade-3 cards add 0.05 + 0.05 = 0.1.
	/// </summary>
	static float[] mRCF = new float[]{0.000f, 0.02f, 0.030f, 0.050f};

	/// <summary>
	/// Minutes needed to regenerate one energy point. CalcCan uses it both to count the points
	/// earned and to move the next-regen time forward.
	/// </summary>
	private const int mEnergyCooldown = 5;

	/// <summary>
	/// One GradeLv threshold: the Xp needed to leave level Lv, used by the level walk in
	/// DoReinforce.
	/// </summary>
	class LevelXp
	{
		public int Lv, Xp;
	}

	/// <summary>
	/// Static, so every Server instance shares it. Each operation opens it before its queries and
	/// closes it before replying.
	/// </summary>
	static SqlHelper mHelper;

	string mDbPath;

	/// <summary>
	/// Request headers for DoSendPurchase, built on first use and then reused for later requests.
	/// </summary>
	System.Collections.Hashtable mBaseHeader;

	/// <summary>
	/// Sets up analytics, the encryption key and the database file. Opening and then closing the
	/// helper here only confirms the file can be opened. Any failure is logged and Debug.Break
	/// pauses the player in the editor.
	/// </summary>
	void Awake()
	{
		gameObject.AddComponent<GoogleAnalytics>();

		// Every later Crypt.Encrypt and Crypt.Decrypt call depends on this key, so it is set
		// before any database access.
		Crypt.Key = SystemInfo.deviceUniqueIdentifier;

		GoogleAnalytics.instance.Add(new GAEvent("LOGIN","LOGIN"));

		if(mHelper == null)
		{
			mHelper = new SqlHelper();
		}

		mDbPath = Application.persistentDataPath + "/data.bytes";
		try
		{

			// On first run no file exists yet, so DbBuilder creates it at mDbPath before the
			// helper opens it.
			if(!HasDBFile())
			{
				new DbBuilder(mDbPath).Build();
				GoogleAnalytics.instance.Add(new GAEvent("LOGIN","BuildDB"));
			}

			mHelper.Open (mDbPath);

		}
		catch(Exception e)
		{
			Debug.LogException(e);
			Debug.Break();
		}
		finally
		{
			// Runs even when building or opening the file throws, so the helper is not left open
			// after Awake.
			mHelper.Close();
		}

		GoogleAnalytics.instance.Dispatch();
	}

	bool HasDBFile()
	{
		FileInfo fi = new FileInfo(mDbPath);
		return fi != null && fi.Exists;
	}

	void OnApplicationQuit()
	{
		GoogleAnalytics.instance.Add(new GAEvent("LOGIN","QUIT"));
		GoogleAnalytics.instance.Dispatch();
	}

	public void Login(GameObject sender, string callback)
	{
		DoLogin(sender, callback);
	}

	/// <summary>
	/// Reads the Gamer row, applies energy regeneration, saves the new energy and regen time, then
	/// loads every card and sends the whole gamer as JSON. Login calls this synchronously, without
	/// a coroutine.
	/// </summary>
	void DoLogin(GameObject sender, string callback)
	{
		Gamer gamer = new Gamer ();
		mHelper.Open (mDbPath);
		// This select has no UUID filter and reads the first Gamer row, while the update below
		// targets UUID 1.
		Query query = new Query (mHelper, "Select Energy, Point, Booster, Cash, NextEnergy From Gamer");
		query.ReadRow();
		gamer.Can = GetIntValue(query.GetBlob("Energy"));
		gamer.Gold = GetIntValue(query.GetBlob("Point"));
		gamer.Booster = GetIntValue(query.GetBlob("Booster"));
		gamer.Crystal = GetIntValue(query.GetBlob("Cash"));
		DateTime nextCan = GetDateTimeValue(query.GetBlob("NextEnergy"));
		query.Release();

		// Brings the stored energy up to date before it is saved and returned. The NextCan string
		// uses the same format that GetDateTimeValue parses.
		CalcCan(ref gamer.Can, ref nextCan);
		gamer.NextCan = nextCan.ToString("yyyy-MM-dd HH:mm:ss");

		// When energy is 5 or more, NextEnergy is stored empty. GetDateTimeValue reads an empty
		// value back as DateTime.Now, so CalcCan then treats regeneration as starting from the
		// moment of reading.
		mHelper.ExecQuery("Update Gamer Set Energy=? , NextEnergy=? Where UUID = 1",
		                  Crypt.Encrypt(gamer.Can),
		                  Crypt.Encrypt(gamer.Can >= 5 ? string.Empty : nextCan.ToString("yyyy-MM-dd HH:mm:ss")));

		gamer.Avatars = new List<Avatar> ();
		query = new Query (mHelper, "SELECT * FROM GamerCard");

		while(query.ReadRow())
		{
			Avatar avatar = new Avatar();
			avatar.AId = query.GetInteger("CardId");
			avatar.ChId = query.GetInteger("CharId");
			avatar.Grade = query.GetInteger("Grade");
			avatar.Lv = query.GetInteger("Lv");
			avatar.Xp = query.GetInteger("Xp");
			avatar.IsDefault = query.GetInteger("IsDefault") == 1;
			gamer.Avatars.Add(avatar);
		}
		query.Release();
		mHelper.Close();

		sender.SendMessage(callback, new JSONObject(gamer.ToJson()), SendMessageOptions.DontRequireReceiver );
	}

	public void FriendData(GameObject sender, string callback)
	{
		StartCoroutine(DoFriendData(sender, callback));
	}

	/// <summary>
	/// Builds the leaderboard from every Score row. A null ChId becomes character 0, and Score is
	/// an encrypted blob decoded per row.
	/// </summary>
	public IEnumerator DoFriendData(GameObject sender, string callback)
	{
		List<ScoreInfo> scores = new List<ScoreInfo>();
		yield return null;

		mHelper.Open(mDbPath);
		Query query = new Query(mHelper, "Select * From Score Order By Score desc");
		while(query.ReadRow())
		{
			ScoreInfo scoreInfo = new ScoreInfo();
			scoreInfo.Avatar = new Avatar();
			scoreInfo.KakaoId = query.GetString("Name");
			scoreInfo.Avatar.ChId = query.IsNull("ChId") ? 0 : query.GetInteger("ChId");
			scoreInfo.Score = GetIntValue(query.GetBlob("Score"));
			scoreInfo.PlayerPicture = query.GetString("Pic");
			scores.Add(scoreInfo);
		}
		query.Release();
		mHelper.Close();

		var returnItem = new { Code = 0, Message = string.Empty, Friends = scores};

		sender.SendMessage(callback, new JSONObject(JsonMapper.ToJson(returnItem)), SendMessageOptions.DontRequireReceiver );

		yield break;
	}

	/// <summary>
	/// Replies with a null payload, so the receiver gets no JSON.
	/// </summary>
	public void Notice(GameObject sender, string callback)
	{
		Debug.Log("아직안함");
		sender.SendMessage(callback, null, SendMessageOptions.DontRequireReceiver );
	}

	public void BuyInApp(GameObject sender, string callback, int itemId)
	{
		StartCoroutine(DoBuyInApp(sender, callback, itemId));
	}

	/// <summary>
	/// Adds the Cash reward of the ShopItem row to the gamer's Cash and returns the new crystal
	/// total along with the unchanged gold and energy. The JSON exposes Cash under the name
	/// Crystal.
	/// </summary>
	IEnumerator DoBuyInApp(GameObject sender, string callback, int itemId)
	{
		MoneyInfo info = new MoneyInfo();
		yield return null;

		mHelper.Open(mDbPath);
		Query query = new Query(mHelper, "Select Cash From ShopItem Where ItemId=" + itemId);
		query.ReadRow();
		int gain = GetIntValue(query.GetBlob("Cash"));
		query.Release();

		query = new Query(mHelper, "Select Cash, Energy, Point From Gamer Where UUID = 1");
		query.ReadRow();
		int cur = GetIntValue(query.GetBlob("Cash"));

		info.Cash = cur + gain;
		info.Can = GetIntValue(query.GetBlob("Energy"));
		info.Gold = GetIntValue(query.GetBlob("Point"));
		query.Release();

		mHelper.ExecQuery("Update Gamer Set Cash =? Where UUID = 1" ,Crypt.Encrypt(cur + gain));

		mHelper.Close();
		sender.SendMessage(callback, new JSONObject(JsonMapper.ToJson(new {Code = 0, Message = string.Empty, Crystal = info.Cash, info.Gold, info.Can})), SendMessageOptions.DontRequireReceiver );
		yield break;
	}

	public void BuyItem(GameObject sender, string callback, int itemId)
	{
		StartCoroutine(DoBuyItem(sender, callback, itemId));
	}

	/// <summary>
	/// Charges the item price in crystal (PayType 1) or gold (PayType 2). Any other PayType costs
	/// nothing. It then adds the gold and energy rewards, creates AvatarCount basic and
	/// PremiumCount premium cards, saves the gamer and inserts the new cards. On a failed price
	/// check it closes the helper and returns code 3001 or 3002 before writing anything.
	/// </summary>
	IEnumerator DoBuyItem(GameObject sender, string callback, int itemId)
	{
		MoneyInfo info = new MoneyInfo();
		info.Avatars = new List<Avatar>();

		mHelper.Open(mDbPath);
		Query query = new Query(mHelper, "Select PayType, Amount, Point, Energy, AvatarCount, PremiumCount FROM ShopItem Where ItemId =" + itemId);
		query.ReadRow();
		int type = GetIntValue(query.GetBlob("PayType"));
		int price = GetIntValue(query.GetBlob("Amount"));
		int gain = GetIntValue(query.GetBlob("Point"));
		int gainE = GetIntValue(query.GetBlob("Energy"));
		int acnt = GetIntValue(query.GetBlob("AvatarCount"));
		int pcnt = GetIntValue(query.GetBlob("PremiumCount"));
		query.Release();

		query = new Query(mHelper, "Select Cash, Point, Energy, NextEnergy From Gamer Where UUID = 1");

		query.ReadRow();

		info.Cash = GetIntValue(query.GetBlob("Cash"));
		info.Gold = GetIntValue(query.GetBlob("Point"));
		info.Can = GetIntValue(query.GetBlob("Energy"));
		DateTime nextCan = GetDateTimeValue(query.GetBlob("NextEnergy"));

		query.Release();


		if(type == 1)//Crystal
		{
			if(info.Cash < price)
			{
				mHelper.Close();
				sender.SendMessage(callback, new JSONObject(JsonMapper.ToJson(new {Code = 3001, Message=Localization.instance.Get("Server_NotEnoughCrystal")})), SendMessageOptions.DontRequireReceiver );
				yield break;
			}
			info.Cash -= price;
		}
		else if(type == 2)//Gold
		{
			if(info.Gold < price)
			{
				mHelper.Close();
				sender.SendMessage(callback, new JSONObject(JsonMapper.ToJson(new {Code = 3002, Message=Localization.instance.Get("Server_NotEnoughGold")})), SendMessageOptions.DontRequireReceiver );
				yield break;
			}
			info.Gold -= price;
		}

		// The rewards are added after the price is taken off, so an item can pay out gold even
		// when it was paid for in gold.
		info.Gold += gain;
		info.Can += gainE;

		if(acnt > 0)
		{
			//기본카드 추가
			info.Avatars.AddRange(GetAvatar(acnt, false));
		}

		if(pcnt > 0)
		{
			//특수카드 추가
			info.Avatars.AddRange(GetAvatar(pcnt, true));
		}

		var cash = Crypt.Encrypt(info.Cash);
		var gold = Crypt.Encrypt(info.Gold);
		var energy = Crypt.Encrypt(info.Can);
		// No CalcCan happens here: the stored nextCan is kept unless the new energy reaches 5, in
		// which case it is cleared.
		var nextEnergy = Crypt.Encrypt(info.Can >= 5 ? string.Empty : nextCan.ToString("yyyy-MM-dd HH:mm:ss"));

		mHelper.ExecQuery("UPDATE GAMER SET Cash=?, Point= ?, Energy=?, NextEnergy=? Where UUID = 1", cash, gold, energy, nextEnergy);

		//인보 내용
		if(info.Avatars.Count > 0)
		{
			// New card ids continue from the current highest CardId. For example, with a maximum
			// of 7 and two new cards, they get 8 and 9, and the same ids are returned in the JSON.
			query = new Query(mHelper, "Select Max(CardId) as MaxId From GamerCard");
			query.ReadRow();
			int maxid = query.GetInteger("MaxId") + 1;
			query.Release();

			for(int i = 0; i < info.Avatars.Count; ++i)
			{
				info.Avatars[i].AId = maxid++;

				mHelper.ExecQuery("INSERT INTO 'GamerCard' ('CardId','CharId','Grade','Lv','Xp','IsDefault') VALUES (?,?,?,1,0,0)"
				                  , info.Avatars[i].AId, info.Avatars[i].ChId, info.Avatars[i].Grade);
			}
		}

		mHelper.Close();

		sender.SendMessage(callback, new JSONObject(JsonMapper.ToJson(new {Code = 0, Message = string.Empty, info.Can, Crystal = info.Cash, info.Gold, info.Avatars })), SendMessageOptions.DontRequireReceiver );

		yield break;
	}

	/// <summary>
	/// Creates pcs cards. Each gets a character from 1 to 3 (the integer Random.Range excludes 4),
	/// level 1, and an independently drawn grade.
	/// </summary>
	List<Avatar> GetAvatar(int pcs, bool premium)
	{
		List<Avatar> avatars = Enumerable.Range (1, pcs).Select (i => UnityEngine.Random.Range (1, 4))
			.Select (n => new Avatar (){ ChId = n, Lv = 1}).ToList ();

		foreach(Avatar avatar in avatars)
		{
			avatar.Grade = GetAvatarGrade(premium);
		}

		return avatars;
	}

	/// <summary>
	/// Gives grade 2 when the roll is above 0.9 and grade 1 otherwise. Premium adds one, so normal
	/// cards are grade 1–2 and premium cards are grade 2–3.
	/// </summary>
	int GetAvatarGrade(bool premium)
	{
		int result = 0;
		float r = UnityEngine.Random.RandomRange(0, 1f);
		result = 1;
		if(r > 0.9f)
		{
			result = 2;
		}
		if(premium)
		{
			result++;
		}

		return result;
	}

	public void GameStart(GameObject sender, string callback, List<int> items)
	{
		StartCoroutine(DoGameStart(sender, callback, items));
	}

	/// <summary>
	/// Sums the prices of the chosen game items, checks gold, brings energy up to date, requires at
	/// least one energy point, then takes off the gold and one energy point and resets Booster to
	/// 0. Both failures reply with code 3003.
	/// </summary>
	IEnumerator DoGameStart(GameObject sender, string callback, List<int> Items)
	{
		string itemIds = string.Join(",", Items.Select(i=>i.ToString()).ToArray());

		mHelper.Open (mDbPath);

		int gold = 0;
		// Each matching GameItem row is summed once, so a duplicated id in Items is charged only
		// once.
		Query query = new Query(mHelper, "Select Price From GameItem Where ItemId IN (" + itemIds + ")");
		while(query.ReadRow())
		{
			gold += this.GetIntValue(query.GetBlob("Price"));
		}
		query.Release();
		
		query = new Query(mHelper, "Select Point, Energy, NextEnergy From Gamer Where UUID=1");
		query.ReadRow();
		int totalGold = GetIntValue(query.GetBlob("Point"));
		int can = GetIntValue(query.GetBlob("Energy"));
		DateTime nextCan = GetDateTimeValue(query.GetBlob("NextEnergy"));
		query.Release();

		if(totalGold < gold)
		{
			var msg = new JSONObject("{\"Code\":3003,\"Message\":\"" + Localization.instance.Get("Server_NotEnoughGold") + "\"}");

			sender.SendMessage(callback, msg, SendMessageOptions.DontRequireReceiver );
			mHelper.Close();
			yield break;
		}

		CalcCan(ref can, ref nextCan);

		if(can <= 0)
		{
			var msg = new JSONObject("{\"Code\":3003,\"Message\":\"" + Localization.instance.Get("NotEnoughCan") + "\"}");
			
			sender.SendMessage(callback, msg, SendMessageOptions.DontRequireReceiver );
			mHelper.Close();
			yield break;
		}
		
		// If energy was full, CalcCan has already set nextCan to now plus the cooldown. Dropping
		// to 4 then starts the regen timer from that time, and it is saved because energy is now
		// below 5.
		can -= 1;

		mHelper.ExecQuery("Update Gamer Set Point=?, Energy =?, NextEnergy=? , Booster=? Where UUID = 1", Crypt.Encrypt(totalGold - gold)
		                  , Crypt.Encrypt(can)
		                  , Crypt.Encrypt(can >= 5 ? string.Empty : nextCan.ToString("yyyy-MM-dd HH:mm:ss"))
		                  , Crypt.Encrypt(0));

		mHelper.Close();

		var returnItem = new { Code = 0, Message = string.Empty, Can=can, NextCan = nextCan.ToString("yyyy-MM-dd HH:mm:ss")};
		sender.SendMessage(callback, new JSONObject(JsonMapper.ToJson(returnItem)), SendMessageOptions.DontRequireReceiver );
	}

	/// <summary>
	/// Adds the energy earned since nextCan and moves nextCan forward. Subtracting one cooldown
	/// counts the point due at nextCan itself. For example, with can 1, nextCan 10:00 and now
	/// 10:07: 12 minutes / 5 = 2, so can becomes 3 and nextCan becomes 10:10. Energy is capped at
	/// 5, but Math.Max keeps a value that already exceeds 5. When the result is 5 or more, nextCan
	/// becomes now plus the cooldown.
	/// </summary>
	void CalcCan(ref int can, ref DateTime nextCan)
	{
		if(DateTime.Now < nextCan)
		{
			return;
		}

		// The division truncates toward zero. For example, 17 minutes gives 3 points and the extra
		// 2 minutes carry over into the later nextCan.
		int addCan = (int)((DateTime.Now - nextCan.AddMinutes(-mEnergyCooldown)).TotalMinutes / mEnergyCooldown);

		//게임 내에서는 5보다 많게해도 괜찮지만(다음 Can데이을때까지는 5보다 크지 않음, 서버에서는 5를 넘기지 않음)
		//최대를 5로 제한하고 싶으면 아래 Math.Max를 지우자
		can = Math.Max(can, Math.Min(5, can + addCan));

		nextCan = can >= 5 ? DateTime.Now.AddMinutes(mEnergyCooldown) : nextCan.AddMinutes(addCan * mEnergyCooldown);
	}

	/// <summary>
	/// Runs synchronously. It keeps the higher of the stored and new score on the Score row named
	/// by the device identifier, records the default card's character there, and adds the gold
	/// earned to the gamer.
	/// </summary>
	public void GameFinish(GameObject sender, string callback, int score, int combo, int floor, int gold)
	{
		mHelper.Open (mDbPath);
		Query query = new Query(mHelper, "Select Point From Gamer Where UUID = 1");

		query.ReadRow();
		int curgold = GetIntValue(query.GetBlob("Point"));
		query.Release();

		query = new Query(mHelper, "Select CharId From GamerCard Where IsDefault=1");
		query.ReadRow();
		int cid = query.GetInteger("CharId");
		query.Release();

		// Single quotes in the identifier are doubled so it stays inside the SQL string literal.
		query = new Query(mHelper, "Select Score From Score Where Name = '" + SystemInfo.deviceUniqueIdentifier.Replace("'", "''") + "'");
		query.ReadRow();
		score = Math.Max(GetIntValue(query.GetBlob("Score")), score);
		query.Release();

		mHelper.ExecQuery("Update Score Set Score =?, ChId=? Where Name =?", Crypt.Encrypt(score), cid, SystemInfo.deviceUniqueIdentifier);
		mHelper.ExecQuery("Update Gamer Set Point=? Where UUID = 1", Crypt.Encrypt(curgold + gold));
		mHelper.Close();

		var returnItem = new { Code = 0, Message = string.Empty};
		
		sender.SendMessage(callback, new JSONObject(JsonMapper.ToJson(returnItem)), SendMessageOptions.DontRequireReceiver );
	}

	public void CardReinforce(GameObject sender, string callback, int baseCard, IEnumerable<int> materials)
	{
		StartCoroutine(DoReinforce(sender, callback, baseCard, materials));
	}

	/// <summary>
	/// Sums the Exp and Gold values that GradeLv assigns to each material card's grade and level.
	/// It then checks gold, levels up the base card with the pooled experience, deletes the
	/// materials, charges the gold and returns the updated card list.
	/// </summary>
	IEnumerator DoReinforce(GameObject sender, string callback, int baseCard, IEnumerable<int> materials)
	{
		yield return null;

		mHelper.Open (mDbPath);
		int exp = 0;
		int gold = 0;

		int bgrade = 0;
		int blv = 0;
		int bxp = 0;
		Query query = new Query(mHelper, "Select Grade, Lv, Xp From GamerCard Where CardId =" + baseCard);
		query.ReadRow();
		bgrade = query.GetInteger("Grade");
		blv = query.GetInteger("Lv");
		bxp = query.GetInteger("Xp");

		query.Release();

		var sids = string.Join(",", materials.Select(m=>m.ToString()).ToArray());

		// Joins each material's (Grade, Lv) to its GradeLv row. A material with no matching row
		// adds nothing to Exp or Gold.
		query = new Query(mHelper,"Select L.Exp AS Exp, L.Gold AS Gold From  " +
		               "(Select Grade, Lv From GamerCard Where CardId In (" + sids +")) G " +
		               "Join GradeLv L on (G.Grade = L.Grade And G.Lv = L.Lv )" );
		while(query.ReadRow())
		{
			exp += GetIntValue(query.GetBlob("Exp"));
			gold += GetIntValue(query.GetBlob("Gold"));
		}
		query.Release();

		query = new Query(mHelper, "Select Point From Gamer Where UUID = 1");
		query.ReadRow();
		int curGold = GetIntValue(query.GetBlob("Point"));
		query.Release();

		if(curGold < gold)
		{
			mHelper.Close();
			var rs = new {Code = 3003 ,Message=Localization.instance.Get ("Server_NotEnoughGold")};

			sender.SendMessage(callback, new JSONObject(JsonMapper.ToJson(rs)), SendMessageOptions.DontRequireReceiver );
			yield break;
		}
		List<LevelXp> xps = new List<LevelXp> ();
		// Loads the thresholds for the base card's grade from its current level upward. The walk
		// below treats the rows in the order returned as successive levels.
		query = new Query (mHelper, "Select Lv, Xp From GradeLv Where Grade=" + bgrade + " And Lv >=" + blv);
		while(query.ReadRow())
		{
			xps.Add (new LevelXp(){Lv = query.GetInteger("Lv"), Xp = GetIntValue(query.GetBlob("Xp"))});
		}
		query.Release ();

		// The base card's current Xp is pooled with the gained Exp, so the walk starts from the
		// beginning of its level.
		exp += bxp;
		bxp = 0;

		int newLv = blv;
		int newXp = 0;
		// Subtracts each level's Xp from the pool until the pool no longer covers one, which
		// leaves the card at that level with the rest as Xp. The last row is the cap: reaching it
		// sets that level with Xp 0. For example, with rows Lv1 100, Lv2 200, Lv3 and 250 exp: 250
		// - 100 = 150, and 150 < 200 gives Lv2 with Xp 150. If there are no rows, the level stays
		// blv with Xp 0.
		for(int i = 0; i < xps.Count; ++i)
		{
			if(i == xps.Count - 1)
			{
				newLv = xps[i].Lv;
				newXp = 0;
			}
			else
			{
				if(exp < xps[i].Xp)
				{
					newLv = xps[i].Lv;
					newXp = exp;
					break;
				}
				else
				{
					exp -= xps[i].Xp;
				}
			}
		}

		mHelper.ExecQuery("Delete From GamerCard Where CardId In (" + sids + ")");
		mHelper.ExecQuery("Update GamerCard Set Lv=" + newLv + " ,Xp=" + newXp + " Where CardId=" + baseCard);

		mHelper.ExecQuery("Update Gamer Set Point=? Where UUID = 1", Crypt.Encrypt(curGold - gold));

		List<Avatar> avatarList = new List<Avatar> ();
		query = new Query (mHelper, "Select * From GamerCard");
		while(query.ReadRow())
		{
			avatarList.Add(new Avatar{AId = query.GetInteger("CardId"), ChId = query.GetInteger("CharId"),Lv=query.GetInteger("Lv"), Grade = query.GetInteger("Grade") , Xp=query.GetInteger("Xp"), IsDefault = query.GetInteger("IsDefault") == 1 ? true : false});
		}
		query.Release ();
		mHelper.Close ();

		var returnItem = new {Code = 0, Message = string.Empty, Aid = baseCard, Gold = curGold - gold, Lv=newLv, Xp=newXp, Avatars = avatarList.ToList()};

		sender.SendMessage(callback, new JSONObject(JsonMapper.ToJson(returnItem)), SendMessageOptions.DontRequireReceiver );

		yield break;
	}

	public void CardMix(GameObject sender, string callback, IEnumerable<int> AvatarIds)
	{
		StartCoroutine(DoCardMix(sender, callback, AvatarIds));
	}

	/// <summary>
	/// Sorts the chosen cards' grades in descending order. The top two pick a MixValue row and the
	/// rest raise the roll. It then deletes all chosen cards, inserts one new level-1 card and
	/// returns it together with the full card list. Fewer than two found cards replies with code
	/// 5002.
	/// </summary>
	IEnumerator DoCardMix(GameObject sender, string callback, IEnumerable<int> avatars)
	{
		yield return null;

		mHelper.Open(mDbPath);

		string avatarIds = string.Join(",", avatars.Select (a => a.ToString()).ToArray());
		List<int> grades = new List<int>();

		Query query = new Query(mHelper, "Select Grade From GamerCard Where CardId In(" + avatarIds + ") Order By Grade DESC");
		while(query.ReadRow())
		{
			grades.Add(query.GetInteger("Grade"));
		}
		query.Release();

		if(grades.Count < 2)
		{
			mHelper.Close();
			sender.SendMessage(callback, new JSONObject(JsonMapper.ToJson(new {Code=5002,Message="Not enough card to mix"})), SendMessageOptions.DontRequireReceiver );

			yield break;
		}

		MixValue mv = mMixValues.SingleOrDefault (mix => mix.Source1 == grades[0] && mix.Source2 == grades[1]);

		// Worked case: grades 3, 2, 2 use row (3,2) with thresholds 0.05 and 0.55. The extra
		// grade-2 card adds 0.03, so a roll of 0.5 becomes 0.53 and gives grade 2, while a roll of
		// 0.53 becomes 0.56 and gives grade 3.
		float r = UnityEngine.Random.Range(0, 1f);
		float ot = 0f;
		for(int i = 2; i < grades.Count; ++i)
		{
			ot += mRCF[grades[i]];
		}

		// Capped at 1 so that the last threshold, which sums to 1, still catches the roll.
		r = Math.Min(1f,ot + r);

		int grade = 0;
		if(mv.Grade1 >= r)
		{
			grade = 1;
		}
		else if(mv.Grade1 + mv.Grade2 >= r)
		{
			grade = 2;
		}
		else
		{
			grade = 3;
		}

		Avatar avatar = new Avatar () {ChId = UnityEngine.Random.Range(1, 4), Grade = grade, Lv = 1};

		mHelper.ExecQuery("Delete From GamerCard Where CardId In(" + avatarIds + ")");
		// The new id is MAX(CardId)+1, computed after the deletion. AId is then read back from the
		// helper's last inserted row id.
		mHelper.ExecQuery(string.Format("INSERT INTO 'GamerCard' ('CardId','CharId','Grade','Lv','Xp','IsDefault') " +
			"SELECT MAX(CardId)+1,{0},{1},1,0,0 From GamerCard",
			avatar.ChId, avatar.Grade));
		avatar.AId = (int)mHelper.LastInsertRowId();

		List<Avatar> avatarList = new List<Avatar> ();
		query = new Query (mHelper, "Select * From GamerCard");
		while(query.ReadRow())
		{
			avatarList.Add(new Avatar(){AId = query.GetInteger("CardId"), ChId = query.GetInteger("CharId"),Lv=query.GetInteger("Lv"), Grade = query.GetInteger("Grade"), Xp=query.GetInteger("Xp"), IsDefault = query.GetInteger("IsDefault") == 1 ? true : false});
		}
		query.Release ();
		mHelper.Close ();

		var returnItem = new {Code = 0, Message = string.Empty, AId = avatar.AId, ChId = avatar.ChId, Grade = avatar.Grade, Lv = avatar.Lv, Xp = avatar.Xp, Avatars = avatarList.ToList()};

		sender.SendMessage(callback, new JSONObject(JsonMapper.ToJson(returnItem)), SendMessageOptions.DontRequireReceiver );

		yield break;
	}

	public void ChangeAvatar(GameObject sender, string callback, int AvatarId)
	{
		StartCoroutine(DoChangeAvatar(sender, callback, AvatarId));
	}

	/// <summary>
	/// Checks that the card exists, then sets IsDefault to 1 on it and to 0 on every other card.
	/// Afterwards GameFinish reads the character of the default card. An unknown id replies with
	/// code 4001 and changes nothing.
	/// </summary>
	IEnumerator DoChangeAvatar(GameObject sender, string callback, int aid)
	{
		yield return null;

		mHelper.Open(mDbPath);
		Query query = new Query(mHelper, "Select Count(*) AS CNT From GamerCard Where CardId = " + aid);

		query.ReadRow();
		int count = query.GetInteger("CNT");
		query.Release();

		if(count == 0)
		{
			mHelper.Close();
			var rs = new {Code = 4001, Message = "Avatar Not Found"};
			sender.SendMessage(callback, new JSONObject(JsonMapper.ToJson(rs)), SendMessageOptions.DontRequireReceiver );

			yield break;
		}

		mHelper.ExecQuery("Update GamerCard Set IsDefault = 1 Where CardId =" + aid);
		mHelper.ExecQuery ("Update GamerCard Set IsDefault = 0 Where CardId !=" + aid);
		mHelper.Close();
		var returnItem = new { Code = 0, Message = string.Empty};
		sender.SendMessage(callback, new JSONObject(JsonMapper.ToJson(returnItem)), SendMessageOptions.DontRequireReceiver );
		yield break;
	}

	/// <summary>
	/// A booster costs 500 gold when none is stored (Booster 0) and 300 otherwise. It stores a
	/// random booster id from 1 to 5, which DoGameStart resets to 0.
	/// </summary>
	public void GetBooster(GameObject sender, string callback)
	{
		mHelper.Open(mDbPath);
		Query query = new Query(mHelper, "Select Point, Booster From Gamer Where UUID=1");

		query.ReadRow();

		int gold = GetIntValue(query.GetBlob("Point"));
		int cost = GetIntValue(query.GetBlob("Booster")) == 0 ? 500 : 300;

		query.Release();

		if(gold < cost)
		{
			mHelper.Close();
			JSONObject msg = new JSONObject("{\"Code\":3003,\"Message\":\"Not enough Gold\"}");
			sender.SendMessage(callback, msg, SendMessageOptions.DontRequireReceiver );
			return;
		}

		int success = UnityEngine.Random.Range(1, 6);
		mHelper.ExecQuery("Update Gamer Set Point =?, Booster=? Where UUID = 1", Crypt.Encrypt(gold - cost), Crypt.Encrypt(success));
		mHelper.Close ();
		var rs = new {Code = 0, Message = string.Empty, Gold = gold-cost, BId = success};
		sender.SendMessage(callback, new JSONObject(JsonMapper.ToJson(rs)), SendMessageOptions.DontRequireReceiver );
	}

	public void GetGradeInfo(GameObject sender, string callback)
	{
		StartCoroutine(DoGetGradeInfo(sender, callback));
	}

	/// <summary>
	/// Returns every GradeLv row, decoding Exp, Xp and Gold from encrypted blobs.
	/// </summary>
	public IEnumerator DoGetGradeInfo(GameObject sender, string callback)
	{
		List<GradeInfo> infos = new List<GradeInfo> ();
		yield return null;

		mHelper.Open(mDbPath);
		Query query = new Query(mHelper, "Select * From GradeLv");
		while(query.ReadRow())
		{
			infos.Add (new GradeInfo{Grade = query.GetInteger("Grade"), Lv=query.GetInteger("Lv"), Exp = GetIntValue(query.GetBlob("Exp")),Xp=GetIntValue(query.GetBlob("Xp")), Gold=GetIntValue(query.GetBlob("Gold"))});
		}
		query.Release();
		mHelper.Close ();
		var rs = new {Code = 0,Message=string.Empty,Items = infos};
		sender.SendMessage (callback, new JSONObject (JsonMapper.ToJson (rs)), SendMessageOptions.DontRequireReceiver);
		yield break;
	}

	public void GetDailyWage(GameObject sender, string callback)
	{
		StartCoroutine(DoDailyWage(sender, callback));
	}
	/// <summary>
	/// 일일보상
	/// </summary>
	/// <returns>The daily wage.</returns>
	/// <param name="sender">Sender.</param>
	/// <param name="callback">Callback.</param>
	/// 1. 골드  (100~999 랜덤)
	/// 2. 카드
	IEnumerator DoDailyWage(GameObject sender, string callback)
	{
		yield return null;

		mHelper.Open(mDbPath);
		Query query = new Query(mHelper, "Select Point, LastDailyBonus From Gamer Where UUID = 1");
		query.ReadRow();
		int gold = GetIntValue(query.GetBlob("Point"));
		DateTime last = GetDateTimeValue(query.GetBlob("LastDailyBonus"));
		query.Release();

		if(last >= DateTime.Now.Date)
		{
			mHelper.Close();
			sender.SendMessage (callback, new JSONObject (JsonMapper.ToJson (new {Code = 6000, Message=string.Empty})), SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			int cid = UnityEngine.Random.Range(1,4);
			int g = UnityEngine.Random.Range(100, 1000);
			mHelper.ExecQuery("Update Gamer Set Point=? , LastDailyBonus=?  Where UUID=1", Crypt.Encrypt(gold + g), Crypt.Encrypt(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
			mHelper.ExecQuery("INSERT INTO 'GamerCard' " +
			                  "('CardId','CharId','Grade','Lv','Xp','IsDefault') " +
			                  "SELECT MAX(CardId)+1,?,1,1,0,0 From GamerCard", cid);
			var avatarId = (int)mHelper.LastInsertRowId();
			mHelper.Close();
			sender.SendMessage(callback, new JSONObject(JsonMapper.ToJson(new {Code=0, Message=string.Empty,AId = avatarId,ChId=cid, Grade=1, Lv=1, Xp=0, Gold=g})), SendMessageOptions.DontRequireReceiver);
		}
	}

	public void GetLevelData(GameObject sender, string callback)
	{
		StartCoroutine(DoGetLevelData(sender, callback));
	}

	/// <summary>
	/// Builds nine presets, for characters 1 to 3 with grades 3, 2 and 1 in that order. Each preset
	/// holds that combination's LevelData rows ordered by Lv, with their stats decoded.
	/// </summary>
	IEnumerator DoGetLevelData(GameObject sender, string callback)
	{
		yield return null;

		mHelper.Open(mDbPath);

		List<LevelPreset> results = new List<LevelPreset>();
		for(int cid = 1; cid <= 3; ++cid)
		{
			for(int lvl = 3; lvl > 0; --lvl)
			{
				LevelPreset preset = new LevelPreset{ChId = cid, Grade=lvl, Values = new List<LevelData>()};
				Query query = new Query(mHelper, "Select * From LevelData Where CharId=" + cid + " And Grade=" + lvl + " Order By Lv");
				while(query.ReadRow())
				{
					LevelData data = new LevelData{Lv = query.GetInteger ("Lv"), Damage = GetIntValue(query.GetBlob("Damage")), Defence = GetIntValue(query.GetBlob("Defence")), Disposition = GetIntValue(query.GetBlob("Disposition")), Critical = GetIntValue(query.GetBlob("Critical")), Speed = GetIntValue(query.GetBlob("Speed")), Cooltime = GetIntValue(query.GetBlob("CoolTime")), Special = GetIntValue(query.GetBlob("Special"))};
					preset.Values.Add(data);
				}
				query.Release();
				results.Add (preset);
			}
		}

		var rs = new {list = results};
		mHelper.Close();
		sender.SendMessage(callback, new JSONObject(JsonMapper.ToJson(rs)), SendMessageOptions.DontRequireReceiver);
	}

	public void GetStrengthAmount(GameObject sender, string callback, IEnumerable<int> cards)
	{
		StartCoroutine(DoGetStrengthAmount(sender, callback, cards));
	}

	/// <summary>
	/// Previews the gold a reinforcement would cost, using the same GradeLv join as DoReinforce,
	/// without changing anything.
	/// </summary>
	IEnumerator DoGetStrengthAmount(GameObject sender, string callback, IEnumerable<int> cards)
	{
		string cardIds = string.Join(",", cards.Select(c=>c.ToString()).ToArray());
		int gold = 0;
		//비용 계산
		mHelper.Open(mDbPath);
		Query query = new Query(mHelper, "Select Gold From " +
		                        "(Select Grade, Lv From GamerCard Where CardId IN (" + cardIds + ")) A " +
		                        "JOIN GradeLv L ON (A.Grade = L.Grade And A.Lv = L.Lv)");
		while(query.ReadRow())
		{
			gold += GetIntValue(query.GetBlob("Gold"));
		}
		query.Release();
		
		mHelper.Close();

		var returnItem = new {Code = 0,Message=string.Empty, Amount = gold};

		sender.SendMessage(callback, new JSONObject(JsonMapper.ToJson(returnItem)), SendMessageOptions.DontRequireReceiver);
		yield break;
	}

	/// <summary>
	/// Sends the purchase with an empty signature.
	/// </summary>
	public void SendPurchase(GameObject sender, string callback, string data)
	{
		SendPurchase(sender, callback, data, string.Empty);
	}

	public void SendPurchase( GameObject sender, string callback, string data, string sign)
	{
		StartCoroutine(DoSendPurchase(sender, callback, data, sign));
	}

	/// <summary>
	/// Posts data and sign as a form body with device headers. It replies with code 5000 on a
	/// transport error, 6000 when the body is anything other than "ok", and 0 otherwise.
	/// </summary>
	public IEnumerator DoSendPurchase(GameObject sender, string callback, string data, string sign)
	{
		if(mBaseHeader == null)
		{
			mBaseHeader = new Hashtable();
			mBaseHeader.Add("User-Agent", "MegaSlash/1.0");
			mBaseHeader.Add ("X-App-D", SystemInfo.deviceUniqueIdentifier);
			mBaseHeader.Add ("X-App-O", SystemInfo.operatingSystem);
			mBaseHeader.Add ("X-App-M", SystemInfo.deviceModel);
		}

		byte[] byteData = Encoding.UTF8.GetBytes(string.Format("data={0}&sign={1}", data, sign));
		WWW www = new WWW("http://purchase.example:3000/megaslash/purchase", byteData, mBaseHeader);
		yield return www;

		var msg = new { Code = 0, Message = string.Empty};
		if(!string.IsNullOrEmpty(www.error))
		{
			msg = new {Code = 5000, Message = "Network Error"};
		}
		else if(www.text != "ok")
		{
			msg = new {Code = 6000, Message = "Purchase Error"};
		}

		sender.SendMessage(callback, new JSONObject(JsonMapper.ToJson(msg)), SendMessageOptions.DontRequireReceiver);
		yield break;
	}

	/// <summary>
	/// Accepts a purchase only when the receipt JSON has the expected package name, a known crystal
	/// product and an RSA SHA1 signature over the UTF-8 receipt that verifies against the embedded
	/// public key. It then reports the purchase to analytics. Any exception, such as malformed JSON
	/// or Base64, is logged and returns false.
	/// </summary>
	public bool CheckPurchase(string data, string sign)
	{
		try
		{
			JSONObject obj = new JSONObject(data);

			if(obj.GetString("packageName") != "com.example.slash")
			{
				return false;
			}

			decimal price = new decimal(0);
			switch(obj.GetString("productId"))
			{
			case "com.example.slash.crystal01":
				// decimal(lo, mid, hi, isNegative, scale) with scale 2 divides by 100, so 199
				// becomes 1.99.
				price = new decimal(199,0,0,false,2);
				break;
			case "com.example.slash.crystal02":
				price = new decimal(299,0,0,false,2);
				break;
			case "com.example.slash.crystal03":
				price = new decimal(499,0,0,false,2);
				break;
			case "com.example.slash.crystal04":
				price = new decimal(999,0,0,false,2);
				break;
			case "com.example.slash.crystal05":
				price = new decimal(2999,0,0,false,2);
				break;
			case "com.example.slash.crystal06":
				price = new decimal(4999,0,0,false,2);
				break;
			default :
				return false;
			}

			if(!obj.GetString("productId").StartsWith("com.example.slash.crystal"))
			{
				return false;
			}

			RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();

			try
			{
				rsa.FromXmlString("<?xml version=\"1.0\" encoding=\"UTF-8\"?><RSAKeyValue><Modulus>YOUR_LICENSE_KEY_MODULUS</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");

				if(!rsa.VerifyData(Encoding.UTF8.GetBytes(data), "SHA1", Convert.FromBase64String(sign)))
				{
					return false;
				}
			}
			finally
			{
				// The RSA provider is disposed even when verification returns false or throws.
				if(rsa != null)
				{
					((IDisposable)rsa).Dispose();
				}
			}

			GoogleAnalytics.instance.Add(new GAPurchaseItem(obj.GetString("productId"),obj.GetString("packageName"),price));

			GoogleAnalytics.instance.Dispatch();
		}
		catch(Exception e)
		{
			Debug.LogException(e);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Decrypts the blob to text and parses it as an Int32. Text that is not numeric makes
	/// Convert.ToInt32 throw.
	/// </summary>
	int GetIntValue(byte[] value)
	{
		return Convert.ToInt32(Crypt.Decrypt(value));
	}

	/// <summary>
	/// A null or empty blob, or one that decrypts to an empty string, reads as DateTime.Now. Any
	/// other value must match the same "yyyy-MM-dd HH:mm:ss" format used for every date written in
	/// this class.
	/// </summary>
	public DateTime GetDateTimeValue(byte[] value)
	{
		if(value == null || value.Length == 0)
		{
			return DateTime.Now;
		}
		string temp = Crypt.Decrypt(value);
		if(temp == string.Empty)
		{
			return DateTime.Now;
		}

		return DateTime.ParseExact(temp, "yyyy-MM-dd HH:mm:ss", null);
	}
}
