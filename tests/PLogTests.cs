/*
 * Checks PLog end to end: each event is written as one Base64 line into a file named plog. plus
 * fourteen digits under PLog.logPath. An upload posts waiting files and deletes them, but only
 * when the server answers, the connection is online and a user ID is set.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;
using static Scene;

[Collection("Game")]
public class PLogTests
{
	[Fact]
	public void EachEventIsOneBase64LineInTheFileOfItsSecond()
	{
		// Empties the folder so the counts below see only these two events.
		foreach (string file in Directory.GetFiles(PLog.logPath)) File.Delete(file);
		PLog.Write(LogType.OTHER, PLog.GetTutorInfo(2, 3));
		PLog.Write(LogType.BUY, PLog.CancelBuy("item"));
		string[] files = Directory.GetFiles(PLog.logPath);
		Assert.All(files, file => Assert.Matches(@"plog\.\d{14}$", file));
		// Logs joins every decoded line with newlines, so two parts means exactly two events
		// across all files.
		Assert.Equal(2, Logs().Split('\n').Length);
		Assert.Contains("{\"type\":\"other\", \"data\":{", Logs());
		// The user field is written with its placeholders unfilled; the upload fills them in, as
		// the 1@u17 in the next test shows.
		Assert.Contains("\"body\":{\"a_usr\":\"{serverzone}@{userid}\", \"a_typ\":\"Dmp101003\", \"a_tar\":{\"step\":\"phase@2-3\"", Logs());
	}

	/// <summary>
	/// Returns true when the upload left the folder empty. setUp may break the URL, the connection
	/// or the user, but only the URL is restored here.
	/// </summary>
	private static bool Sends(Action setUp)
	{
		foreach (string file in Directory.GetFiles(PLog.logPath)) File.Delete(file);
		PLog.Write(LogType.OTHER, PLog.GetWeiboAccount("w17", "name"));
		Thread.Sleep(1100);
		string server = PLog.logServer;
		GameServer.Instance.connectStatus = GameServer.ConnectStatus.online;
		GameServer.Instance.UserID = "u17";
		setUp();
		// GameApp starts an upload every 30 seconds of game time.
		Frames(1, 30);
		Until(() => !PLog.isSending);
		PLog.logServer = server;
		return Directory.GetFiles(PLog.logPath).Length == 0;
	}

	[Fact]
	public void SendPostsAWaitingFileWithZoneAndUserAndDeletesIt()
	{
		using (Printed printed = new Printed()) {
			Assert.True(Sends(() => { }));
			Assert.Contains("POST /log/receiveArray [{\"type\":\"other\"", printed.Text);
			Assert.Contains("\"a_usr\":\"1@u17\", \"a_typ\":\"Shin:WeiboLogin\"", printed.Text);
		}
	}

	[Fact]
	public void NothingIsLostOrSentWhenTheServerFailsOfflineOrWithoutAUser()
	{
		Assert.False(Sends(() => PLog.logServer += "/missing"));
		Assert.False(Sends(() => GameServer.Instance.connectStatus = GameServer.ConnectStatus.offline));
		Assert.False(Sends(() => GameServer.Instance.UserID = ""));
	}
}
