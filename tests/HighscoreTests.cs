/*
 * Highscore tests that run a real HighscoreServer on a loopback port and point the game's
 * HSController at it. Results plays a Head Shots run to its end and posts the score. After then
 * steps frames until the waiting text on a label changes, since the answers arrive in real time.
 * The failure cases use a port that was free when chosen and has no server started on it.
 */
using System.Collections;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class HighscoreTests
{
	/// <summary>
	/// Port 0 lets the system pick a free port. The listener is stopped at once so that the port
	/// can be handed to a server, or left without one.
	/// </summary>
	static int FreePort()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		var iPort = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return iPort;
	}

	static string StartServer()
	{
		var iPort = FreePort();
		// Each test starts its own server on a fresh port, so the scores in one test never show up
		// in another.
		new HighscoreServer().Start(iPort);
		return "http://127.0.0.1:" + iPort;
	}

	static bool Shows(ZGGame game, string szPath)
	{
		return game.m_SheetResults.transform.Find(szPath).gameObject.active;
	}

	// An Eagle Eye run at the results, which show no message: iKills headshots, then a miss.
	static void Results(ZGGame game, int iKills, string szName)
	{
		// Each headshot adds one kill, and 11 simulated seconds pass before the next shot. The
		// final shot beside the zombie ends the run, so a count of 2 posts a score of 2.
		for (var i = 0; i < iKills; i++)
		{
			Play.Shoot(game, Play.AimFor(game, "Head"));
			Engine.Run(11);
		}
		Play.Shoot(game, ShotTests.Beside(game));
		Engine.Run(1);
		Assert.Equal(ZGGame.State_Results, game.m_iState);
		Assert.False(Shows(game, "Message"));
		Scenes.Type(szName);
		Play.Press("OnResultsMenuPostScore");
		Assert.Equal("Posting score...", Play.Text(game.m_SheetResults, "Message"));
		After(game.m_SheetResults, "Message", "Posting score...");
	}

	// A label's text once its request has been answered; a frame gives a request up to a step
	// of real time, which a slow answer can outlast.
	static string After(GameObject sheet, string szPath, string szWaiting)
	{
		// The loop is bounded at 500 frames, so a missing answer leaves the waiting text in place
		// and fails the assertion instead of hanging the test.
		for (var i = 0; i < 500 && Play.Text(sheet, szPath) == szWaiting; i++)
			Engine.Frame();
		return Play.Text(sheet, szPath);
	}

	static string Table(ZGGame game)
	{
		return After(game.m_SheetHighscores, "List", "Loading...");
	}

	[Fact]
	public void APostedScoreOpensThatModesOnlineTableBestFirst()
	{
		var game = ShotTests.Aiming(99, "OnMainMenuHeadShots");
		game.m_HSController.m_szServerURL = StartServer();
		Results(game, 1, "Ann");
		Assert.Equal("Score posted!", Play.Text(game.m_SheetResults, "Message"));
		Engine.Run(2);
		Assert.Equal(ZGGame.State_Highscores, game.m_iState);
		Assert.Equal("Online Highscores", Play.Text(game.m_SheetHighscores, "Title"));
		Assert.Equal("1. Ann 1\n", Table(game));

		// Back at the results, the posted score is not offered again, until the next run.
		Play.Press("OnHighscoresBack");
		Engine.Run(1);
		// Once the score has been posted, the name field, the post button and the message stay
		// hidden on the results.
		Assert.False(Shows(game, "Name") || Shows(game, "ButtonPostScore") || Shows(game, "Message"));
		Play.Press("OnResultsMenuRetry");
		Engine.Run(10.6f);
		Results(game, 2, "Bob");
		Engine.Run(2);
		Assert.Equal("1. Bob 2\n2. Ann 1\n", Table(game));
	}

	[Fact]
	public void WithNoServerThePostFailsAndTheFieldsComeBackAfterThreeSeconds()
	{
		var game = ShotTests.Aiming(99, "OnMainMenuHeadShots");
		game.m_HSController.m_szServerURL = "http://127.0.0.1:" + FreePort();
		Results(game, 0, "Ann");
		Assert.Equal("There was an error posting the score to the server.", Play.Text(game.m_SheetResults, "Message"));
		Assert.False(Shows(game, "ButtonPostScore"));
		Engine.Run(3);
		Assert.True(Shows(game, "Name") && Shows(game, "ButtonPostScore"));
		Assert.False(Shows(game, "Message"));
		Assert.Equal(ZGGame.State_Results, game.m_iState);

		// The next run's results show no error.
		Play.Press("OnResultsMenuRetry");
		Engine.Run(10.6f);
		Results(game, 0, "Ann");
	}

	[Fact]
	public async Task TheHighscoresSheetSwitchesBetweenTheLocalAndTheOnlineTable()
	{
		var game = ShotTests.Aiming(99, "OnMainMenuLimitedAmmo");
		game.m_HSController.m_szServerURL = StartServer();
		game.m_PlayerInfo.m_LimitedAmmoScores.Add(4);
		// The server is seeded directly over HTTP, so the online table holds 9 while the local one
		// holds 4.
		await new HttpClient().GetStringAsync(game.m_HSController.m_szServerURL + "/post?name=Cy&score=9&mode=" + ZGGame.Mode_LimitedAmmo);
		Play.Press("OnMenu");
		Engine.Run(1);
		Play.Press("OnInGameMenuHighscores");
		Engine.Run(1);
		Assert.Equal("Local Highscores", Play.Text(game.m_SheetHighscores, "Title"));
		Assert.Equal("1. 4\n", Play.Text(game.m_SheetHighscores, "List"));

		Play.Press("OnHighscoresSwitch");
		Assert.Equal("Online Highscores", Play.Text(game.m_SheetHighscores, "Title"));
		Assert.Equal("1. Cy 9\n", Table(game));
		Play.Press("OnHighscoresSwitch");
		Assert.Equal("1. 4\n", Play.Text(game.m_SheetHighscores, "List"));

		// A table that cannot be read says so.
		game.m_HSController.m_szServerURL = "http://127.0.0.1:" + FreePort();
		Play.Press("OnHighscoresSwitch");
		Assert.Equal("There was an error reading the scores from the server.", Table(game));
	}

	static IEnumerator PostAndRead(HSController hs, string szName, System.Action<string> onTable)
	{
		hs.postScore(szName, 3, ZGGame.Mode_Grenade);
		// Yielding on the post's request makes the scores read only after the post has been
		// answered.
		yield return hs.m_www;
		var www = hs.getScores(ZGGame.Mode_Grenade);
		yield return www;
		onTable(www.text);
	}

	[Fact]
	public void ANameWithSpacesAndAnAmpersandReachesTheServerWhole()
	{
		Play.Start(null);
		var hs = new GameObject("HS").AddComponent<HSController>();
		hs.m_szServerURL = StartServer();
		string szTable = null;
		hs.StartCoroutine(PostAndRead(hs, "Bob & Al", szText => szTable = szText));
		for (var i = 0; i < 100 && szTable == null; i++)
			Engine.Frame();
		// The table comes back as tab-separated name and score lines, so the spaces and the
		// ampersand both survived the post.
		Assert.Equal("Bob & Al\t3\n", szTable);
	}
}
