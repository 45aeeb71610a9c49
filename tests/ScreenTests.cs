/*
 * Covers the loading screen's dot cycle and scene switch, labels filled from the text table, and
 * the activity panel's rows and buttons.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

[Collection("Game")]
public class ScreenTests
{
	[Fact]
	public void LoadingDotsCycleAndTheNextSceneLoadsOnceAfterTheMinimumTime()
	{
		// Clears any loading UI left over, so Find sees only the root built here.
		Loading.ReleaseLoadingUI();
		Assert.Null(Find("LoadingUI_ROOT"));
		GameObject label = new GameObject("Label");
		label.transform.parent = new GameObject("LoadingUI_ROOT").transform;
		label.AddComponent<UILabel>();
		label.AddComponent<Loading>();
		Loading.next_load_scene = "Main";
		int loaded = Application.loadedLevels.Count;

		// After four frames of 0.31 s (1.24 s in all), the label shows three dots and no scene has
		// loaded yet.
		Frames(4, 0.31f);
		Assert.Equal("努力加载中 ...", label.GetComponent<UILabel>().text);
		Assert.Equal(loaded, Application.loadedLevels.Count);
		Frames(1, 0.31f);
		// The fifth frame, at 1.55 s, cycles back to no dots.
		Assert.Equal("努力加载中 ", label.GetComponent<UILabel>().text);
		Frames(4, 0.31f);
		// By 2.79 s exactly one level, Main, has loaded.
		Assert.Equal(new[] { "Main" }, Application.loadedLevels.Skip(loaded));

		Loading.next_load_scene = null;
		Loading.ReleaseLoadingUI();
		Assert.Null(Find("LoadingUI_ROOT"));
	}

	[Fact]
	public void TipsAndTextsComeFromTheTextTable()
	{
		string[] tips = Enumerable.Range(1, 4).Select(i => TextResManager.instance.Get(i.ToString())).ToArray();
		Assert.Contains(Label("Tips"), tips);
		Assert.Equal("欢迎回来", Label("Title"));

		GameObject plain = new GameObject("Plain");
		plain.AddComponent<UILabel>().text = "as set";
		plain.AddComponent<TextLoader>();
		// One frame lets TextLoader run, and it leaves this label as it was set.
		PlayerLoop.Frame(0);
		Assert.Equal("as set", plain.GetComponent<UILabel>().text);
		Object.Destroy(plain);
	}

	[Fact]
	public void ActivityItemsShowTheirProgressAndGoToTheirStep()
	{
		Base.AddActivePara(ActivePara.SIGN);
		Base.AddActivePara(ActivePara.BUYITEM);
		PanelManager.S.Load("Panel_Active", 5, false);
		PlayerLoop.Frame(0);
		int buys = Base.GetActivePara(ActivePara.BUYITEM);
		Assert.Equal("每日签到(1/1)", Label("Panel_Active/Item1/Name"));
		Assert.Equal("+10", Label("Panel_Active/Item1/Per"));
		Assert.Equal("act_finish", Find("Panel_Active/Item1/GoBtn").GetComponent<UISprite>().spriteName);
		Assert.Equal("购买道具(" + buys + "/3)", Label("Panel_Active/Item2/Name"));
		Assert.Equal("刷新纪录(0次)", Label("Panel_Active/Item8/Name"));

		using (Printed printed = new Printed()) {
			Find("Panel_Active/Item1/GoBtn").SendMessage("OnClick");
			// The button of a finished item only prints an alert and keeps the panel open.
			Assert.Contains("[alert] 已达今日最大次数", printed.Text);
		}
		Assert.True(Open("Panel_Active"));
		// The button of an unfinished item closes the panel and opens the endless panel.
		Find("Panel_Active/Item2/GoBtn").SendMessage("OnClick");
		Assert.False(Open("Panel_Active"));
		Assert.True(Open(PanelID.PANEL_ENDLESS));
		PanelManager.S.Remove(PanelID.PANEL_ENDLESS);
	}
}
