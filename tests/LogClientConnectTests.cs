/*
 * xUnit tests that drive LogClientConnect against a local LogServer on a free loopback port. They
 * check each post, as an "action fields" line, and what each call changes in GameData, GameState
 * and GameEventManager. A static constructor starts one server for all tests, with switch text
 * "1|0|1" and two accepted gift codes. Client points LogClientConnect.host at that server and adds
 * a new component. Run clears the server's record, runs the job, then runs frames until every
 * coroutine has ended. Most tests log in first, and the login's uuid, channel, device and version
 * show up in later posts.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The scripts keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LogClientConnectTests
{
	/// <summary>
	/// Pipe-separated login text. The posts read its fields as uuid u-1, channel ch7, device "Phone
	/// 2", version 1.2, and carrier 100 for gift_switch.
	/// </summary>
	const string Login = "u-1|ch7|Phone 2|1.2|100";

	static LogServer server;
	static string url = "http://127.0.0.1:" + FreePort();
	/// <summary>
	/// The client's host with its fixed address swapped for this server's URL and its path kept,
	/// the same swap Example.Main makes.
	/// </summary>
	static string logHost = LogClientConnect.host.Replace(LogClientConnect.ip, url);

	static LogClientConnectTests()
	{
		server = new LogServer(url, "1|0|1", new[]{ "83A6D49E66", "GOOD2" });
		server.Start();
	}

	/// <summary>
	/// Port 0 makes the OS pick an unused port, which is read back and then released for the caller
	/// to bind.
	/// </summary>
	static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	static LogClientConnect Client()
	{
		// host is static and ServerDownChangesNothing points it elsewhere, so every new client
		// first sets it back.
		LogClientConnect.host = logHost;
		new GameObject("Game").AddComponent<LogClientConnect>();
		return LogClientConnect.GetInstance();
	}

	// Runs the job and the frames after it; gives what the log server received, "action fields" each.
	static List<string> Run(Action job)
	{
		// The server thread adds to received under the same lock, so clearing and reading take the
		// lock too.
		lock (server.received)
		{
			server.received.Clear();
		}
		job();
		// LogServer records a post before it answers, so once RunFrames returns with every WWW
		// done, the record is complete.
		MonoBehaviour.RunFrames();
		lock (server.received)
		{
			// The fields come from HttpUtility.ParseQueryString, whose ToString encodes them
			// again, so "Phone 2" reads as Phone+2.
			return server.received.ConvertAll(post => post.Key + " " + post.Value);
		}
	}

	[Fact]
	public void LoginPostsDownloadThenLoginAndKeepsGiftSwitches()
	{
		LogClientConnect client = Client();
		// A login text with only three fields posts nothing.
		Assert.Empty(Run(() => client.NativeCallLogin("u-1|ch7|Phone 2")));
		// In this test the first full login posts only log_download; the second posts log_login
		// and gift_switch.
		Assert.Equal(new[]{ "log_download uuid=u-1&version=1.2&channel=ch7&device=Phone+2" }, Run(() => client.NativeCallLogin(Login)));

		GameData.LolipopNum = 300;
		GameData.GoldEggNum = 40;
		GameData.EnergyNum = 5;
		GameData.iCurrentMaxGuanka = 12;
		GameData.historyScore = 9000;
		PlayerConfig.bPlayerOwned = new bool[]{ true, false, true, false, false };
		List<string> posted = Run(() => client.NativeCallLogin(Login));
		Assert.Equal(2, posted.Count);
		// stage_id is iCurrentMaxGuanka less one (12 gives 11), and role_1 to role_5 are the
		// bPlayerOwned flags as 1 or 0.
		Assert.Contains("log_login uuid=u-1&channel=ch7&device=Phone+2&version=1.2&coin=300&gem=40&ticket=5&stage_id=11&endless_score=9000"
				+ "&role_1=1&role_2=0&role_3=1&role_4=0&role_5=0", posted);
		Assert.Contains("gift_switch version=1.2&carrier=100&channel=ch7", posted);
		// The gift_switch answer "1|0|1" is split on '|' into libaoSetting.
		Assert.Equal(new[]{ "1", "0", "1" }, GameData.libaoSetting);
	}

	[Fact]
	public void PayingPostsOrder()
	{
		LogClientConnect client = Client();
		Run(() => client.NativeCallLogin(Login));
		// An order value that is not a number ("six") posts nothing.
		Assert.Empty(Run(() => client.NativeCallPaying("gems60|six|P001|sms")));
		// The fields are name|value|id|type; the value 6 is posted, while P001 and sms do not
		// appear and order_type stays empty.
		Assert.Equal(new[]{ "log_order uuid=u-1&channel=ch7&device=Phone+2&order_name=gems60&order_value=6&version=1.2&order_type=" },
				Run(() => client.NativeCallPaying("gems60|6|P001|sms")));
	}

	[Fact]
	public void PaiedPostsPayAndAddsTheValue()
	{
		LogClientConnect client = Client();
		Run(() => client.NativeCallLogin(Login));
		// The totals are static and other tests may have added to them, so the checks are on the
		// increase of 6.5.
		float payed = GameData.RMBPayed, payedPerGame = GameData.iRMBPayedPerGame;
		Assert.Equal(new[]{ "log_pay uuid=u-1&order_name=gems60&order_value=6.5" }, Run(() => client.NativeCallPaied("gems60|6.5")));
		Assert.Equal(payed + 6.5f, GameData.RMBPayed);
		Assert.Equal(payedPerGame + 6.5f, GameData.iRMBPayedPerGame);
	}

	[Fact]
	public void BuyPostsBuy()
	{
		LogClientConnect client = Client();
		Run(() => client.NativeCallLogin(Login));
		Assert.Equal(new[]{ "log_buy uuid=u-1&channel=ch7&device=Phone+2&buy_type=1&buy_id=3&version=1.2" }, Run(() => client.LogBuy(1, 3)));
	}

	[Fact]
	public void StagePostsStage()
	{
		LogClientConnect client = Client();
		Run(() => client.NativeCallLogin(Login));
		Assert.Equal(new[]{ "log_stage uuid=u-1&channel=ch7&device=Phone+2&stage_id=12&game_time=90&is_pass=1&star=3&user_pay=6&role_id=2&pet_id=1&version=1.2" },
				Run(() => client.LogStage(12, 90, 1, 3, 6, 2, 1)));
	}

	[Fact]
	public void EndlessPostsEndlessButNotInPkMode()
	{
		LogClientConnect client = Client();
		Run(() => client.NativeCallLogin(Login));
		GameData.xuepingUsePerGame = 1;
		GameData.clearUsePerGame = 2;
		GameData.rebornPurchasePerGame = 3;
		GameData.powerPackPurchasePerGame = 4;
		// prop_1 to prop_4 are the last four arguments; prop_5, prop_6, reborn_num and gift_num
		// come from the per-game counters set above.
		Assert.Equal(new[]{ "log_endless uuid=u-1&channel=ch7&device=Phone+2&game_time=120&score=5000&pay=6&user_pay=6&role_id=2&pet_id=1"
				+ "&prop_1=0&prop_2=1&prop_3=2&prop_4=3&version=1.2&prop_5=1&prop_6=2&reborn_num=3&gift_num=4" },
				Run(() => client.LogEndless(120, 5000, 6, 6, 2, 1, 0, 1, 2, 3)));

		// isPKMode is static, so the finally block resets it for the other tests.
		GameState.isPKMode = true;
		try
		{
			Assert.Empty(Run(() => client.LogEndless(120, 5000, 6, 6, 2, 1, 0, 1, 2, 3)));
		}
		finally
		{
			GameState.isPKMode = false;
		}
	}

	[Fact]
	public void GiftCodeGivesTheGiftOnceAndRefusesOthers()
	{
		LogClientConnect client = Client();
		List<string> events = new List<string>();
		GameEventManager.GameEvent gift = () => events.Add("gift"), error = () => events.Add("error");
		GameEventManager.ShowGamecodeGift += gift;
		GameEventManager.ShowGamecodeError += error;
		try
		{
			// An accepted code is posted with the channel and is then stored as used.
			Assert.Equal(new[]{ "game_code channel=ch7&code_num=GOOD2" }, Run(() => client.NativeCallGameCode("GOOD2")));
			Assert.True(GameData.IsGameCodeUsed("GOOD2"));
			// GameGift posts the code 83A6D49E66 without being given one.
			Assert.Equal(new[]{ "game_code channel=ch7&code_num=83A6D49E66" }, Run(() => client.GameGift()));
			Run(() => client.GameGift());
			Run(() => client.NativeCallGameCode("WRONG"));
			// Events arrive in call order: GOOD2 and the first GameGift give gift, and the
			// repeated GameGift and the refused WRONG give error.
			Assert.Equal(new[]{ "gift", "gift", "error", "error" }, events);
			Assert.False(GameData.IsGameCodeUsed("WRONG"));
		}
		finally
		{
			// The events are static, so the handlers are removed to keep them from firing in other
			// tests.
			GameEventManager.ShowGamecodeGift -= gift;
			GameEventManager.ShowGamecodeError -= error;
		}
	}

	[Fact]
	public void PkToggle()
	{
		LogClientConnect client = Client();
		// No post is awaited here, so the calls run without Run: "1" sets isPkEnabled and "0"
		// clears it.
		client.NativeCallPkToggle("1");
		Assert.True(GameState.isPkEnabled);
		client.NativeCallPkToggle("0");
		Assert.False(GameState.isPkEnabled);
	}

	[Fact]
	public void ServerDownChangesNothing()
	{
		LogClientConnect client = Client();
		// A second free port with no listener, so the post fails.
		LogClientConnect.host = logHost.Replace(url, "http://127.0.0.1:" + FreePort());
		int events = 0;
		GameEventManager.GameEvent count = () => events++;
		GameEventManager.ShowGamecodeGift += count;
		GameEventManager.ShowGamecodeError += count;
		try
		{
			client.NativeCallGameCode("83A6D49E66");
			MonoBehaviour.RunFrames();
			// With the post failed, neither event is raised and the code is not stored.
			Assert.Equal(0, events);
			Assert.False(GameData.IsGameCodeUsed("83A6D49E66"));
		}
		finally
		{
			GameEventManager.ShowGamecodeGift -= count;
			GameEventManager.ShowGamecodeError -= count;
		}
	}
}
