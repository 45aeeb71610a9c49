/*
 * Drives the SDK code through native messages and recorded Android calls. It covers Weibo login,
 * logout, token age, user sync with the server, connection state, share and rank calls, and
 * notifications.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

[Collection("Game")]
public class SdkTests
{
	private static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

	[Fact]
	public void WeiboAuthSavesTheTokenWithTheExpiryReplacedByNow()
	{
		Native("SinaWeiboOnAuthSuccess", "{\"sina_accessToken\":\"token\",\"sina_weiboUid\":\"77\",\"sina_expiresIn\":\"86400\"}");
		Assert.True(SdkUtils.Instance.IsLoginWeibo);
		Assert.Equal("token", PlayerPrefs.GetString("sina_accessToken"));
		// The 86400 from the message is not kept; the saved value is the current Unix time, within
		// five seconds.
		Assert.InRange(long.Parse(PlayerPrefs.GetString("sina_expiresIn")), Now - 5, Now);

		Native("SinaOnLogoutOnComplete", "{}");
		Assert.False(SdkUtils.Instance.IsLoginWeibo);
	}

	[Fact]
	public void AWeiboUserIsAddedToTheServerOnceAndThenAdopted()
	{
		string user = "{\"weibo_id\":\"w14\",\"weibo_name\":\"小白\",\"weibo_profile_image_url\":\"http://img\",\"weibo_bi_followers_count\":3}";
		using (Printed printed = new Printed()) {
			Native("SinaGetUserOnComplete", user);
			// The first report of an unknown Weibo user sends an update with an empty userId, and
			// the printed answer carries data -1.
			Until(() => printed.Text.Contains("/update?userId=&weiboId=w14"));
			Assert.Contains("{\"r\":\"0\",\"data\":-1}", printed.Text);
			// The second report ends with a user ID that GameServer, the login info, BaseData and
			// the BASE prefs all share.
			Native("SinaGetUserOnComplete", user);
			Until(() => GameServer.Instance.UserID != "");
		}
		string id = GameServer.Instance.UserID;
		Assert.Equal(new[] { id, id, "w14" }, new[] { LoginUtils.Instance.CurrentUserInfo.userId, Base.userId, Base.weiboId });
		Assert.Contains("\"userId\":\"" + id, PlayerPrefs.GetString("BASE"));
		Assert.StartsWith("userId = " + id, Label("PlayerFriendRankView"));

		Native("SinaGetFriendshipsIdsOnComplete", "{\"ids\":[11,12]}");
		Assert.Equal(new[] { "11", "12" }, LoginUtils.Instance.CurrentUserInfo.weiboFriendsIds);
	}

	[Fact]
	public void TheServerConnectionIsOfflineAfterAFailedRequestUntilOneIsAnswered()
	{
		string server = GameServer.serverUrl;
		GameServer.serverUrl += "/missing";
		GameServer.Instance.SearchUser("", "w0", null);
		// A failed request sets the status to offline, and the next answered request sets it back
		// to online.
		Until(() => GameServer.Instance.connectStatus == GameServer.ConnectStatus.offline);
		GameServer.serverUrl = server;
		GameServer.Instance.SearchUser("", "w0", null);
		Until(() => GameServer.Instance.connectStatus == GameServer.ConnectStatus.online);
	}

	[Fact]
	public void SharesAndRanksReachTheirNativeNames()
	{
		// Each entry is a native method name with its argument in parentheses, listed in the order
		// recorded.
		Assert.Equal(new[] { "WeixinShareImageToFriend(pic)", "StartZBSEasy(StartZBSEasy)", "ShowRank(ShowRank)", "UpScore(120)" }, AndroidCalls(() => {
			SdkUtils.Instance.WeixinImageShareToFriend("pic");
			SdkUtils.Instance.ShowZBSRank();
			SdkUtils.Instance.StartZBSEasy();
			SdkUtils.Instance.UpZBSScore(120);
		}));
	}

	[Fact]
	public void TheTokenExpiresThirtyDaysAfterItWasSaved()
	{
		PlayerPrefs.DeleteKey("sina_expiresIn");
		Assert.True(SdkUtils.Instance.IsTokenExpired);
		// 2592000 s is 30 days. A save 60 s inside that window is still valid, and one 60 s
		// outside it has expired.
		PlayerPrefs.SetString("sina_expiresIn", (Now - 2592000 + 60).ToString());
		Assert.False(SdkUtils.Instance.IsTokenExpired);
		PlayerPrefs.SetString("sina_expiresIn", (Now - 2592000 - 60).ToString());
		Assert.True(SdkUtils.Instance.IsTokenExpired);
	}

	[Fact]
	public void NotificationsAimAtTheHourAndAlarmWhenCrayonsRunLow()
	{
		int hour = DateTime.Now.Hour;
		string soon = AndroidCalls(() => Notification.addNotification("soon", hour + 1)).Single();
		string later = AndroidCalls(() => Notification.addNotification("later", hour)).Single();
		// The third argument is the delay in seconds. The next hour is under 3600 away, while the
		// current hour rolls over to the next day, 82800 to 86400 away.
		Assert.InRange(int.Parse(soon.Split(", ")[2]), 0, 3600);
		Assert.InRange(int.Parse(later.Split(", ")[2]), 82800, 86400);

		int crayons = Base.crayonNum;
		PlayerLoop.Send("OnApplicationPause", false);
		Base.crayonNum = 2;
		// After a resume and with crayons set to 2, two frames cancel alarm 1.
		Assert.Equal(new[] { "alarmCancel(1)" }, AndroidCalls(() => Frames(2, 0)));
		var paused = AndroidCalls(() => PlayerLoop.Send("OnApplicationPause", true));
		Assert.Equal(2, paused.Count);
		Assert.EndsWith(", 900, 1)", paused[0]);
		Assert.StartsWith("noti(, 好久没来", paused[1]);
		Base.crayonNum = crayons;
	}
}
