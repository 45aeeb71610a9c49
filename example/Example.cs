// The host's part, as the engine would play it: loads the scene, runs the player loop and passes on
// touches and application events typed as commands, one a line:
//   frames N | click PATH | pause | resume | quit | load SCENE | open PANEL_ID | screen
// The game server and log server are at the first argument or GAME_SERVER, else http://127.0.0.1:8090.
using System;
using System.Reflection;
using UnityEngine;

public static class Example
{
	/// <summary>
	/// One frame is a thirtieth of a second before Time.timeScale is applied, so about 30 frames
	/// make one second of Time.time at scale 1.
	/// </summary>
	private const float FrameTime = 1f / 30;

	/// <summary>
	/// Both server statics are set before LoadScene, because Awake calls such as GameApp's
	/// PLog.start run while the scene is built.
	/// </summary>
	public static void Main(string[] args)
	{
		string server = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:8090";
		GameServer.serverUrl = server;
		PLog.logServer = server;
		LoadScene();
		PlayerLoop.Frame(FrameTime);
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Splits at the first space only, so 'click A/B' gives [click, A/B]; a bare 'frames'
			// gives one element, and command[1] throws into the catch.
			string[] command = line.Trim().Split(new[] { ' ' }, 2);
			try {
				switch (command[0]) {
				case "frames":
					// 'frames 900' is about 30 game seconds at timeScale 1; a zero or negative N
					// runs no frames.
					for (int i = int.Parse(command[1]); i > 0; i--) PlayerLoop.Frame(FrameTime);
					break;
				// Find skips inactive objects, so clicking inside a panel works only after it is
				// opened; a null result throws into the catch.
				case "click": GameObject.Find(command[1]).SendMessage("OnClick"); break;
				case "pause": PlayerLoop.Send("OnApplicationPause", true); break;
				case "resume": PlayerLoop.Send("OnApplicationPause", false); break;
				case "quit": PlayerLoop.Send("OnApplicationQuit"); return;
				// Only stores the scene name; this command loads nothing itself.
				case "load": Loading.next_load_scene = command[1]; break;
				case "open": PanelManager.S.Load(command[1], 5, false); break;
				case "screen": PrintScreen(); break;
				case "": break;
				default: Console.WriteLine("commands: frames N, click PATH, pause, resume, quit, load SCENE, open PANEL_ID, screen"); break;
				}
			} catch (Exception e) {
				Console.WriteLine("[host] " + line + ": " + e.Message);
			}
		}
	}

	/// <summary>
	/// Builds the scene as the engine would load it: every object the scripts find by name or type,
	/// with its serialized fields set.
	/// </summary>
	public static void LoadScene()
	{
		// These scripts share one root object; GameServer sets its Instance in its Awake as it is
		// added.
		Add(null, "GameApp", typeof(GameApp), typeof(GameServer), typeof(PayUtils), typeof(SdkUtils), typeof(NativeCallBack), typeof(Notification));
		// Nesting Add calls builds the hierarchy: this label is LoadingUI_ROOT/Label.
		Add(Add(null, "LoadingUI_ROOT"), "Label", typeof(UILabel), typeof(Loading)).GetComponent<UILabel>().text = "努力加载中 ";
		Add(null, "Tips", typeof(UILabel), typeof(ShowTips));
		Add(null, "Title", typeof(UILabel), typeof(TextLoader)).GetComponent<TextLoader>().text_id = "title";
		Add(null, "MainMenuCommon", typeof(UILabel), typeof(MainMenuCommon));
		Add(null, "MainMenu", typeof(UILabel), typeof(MainMenu));
		Add(null, "PlayerFriendRankView", typeof(UILabel), typeof(PlayerFriendRankView));
		Add(null, "BannerItemUI", typeof(BannerItemUI));
		Add(null, "LimitTimePay_android", typeof(UILabel), typeof(LimitTimePayUI));
		foreach (string card in new[] { "Item2_nene", "Item4_bochan", "Item5_astronaut", "Item6_kazama" })
			Add(null, card, typeof(UILabel), typeof(ChrCard));

		GameObject panels = Add(null, "PanelManager", typeof(PanelManager));
		// The notice opened by GlobalFunctions.LackDiamond; once it is active, its buttons are
		// reached as PanelManager/Notice_Store_Lack/Btn_Close and so on.
		GameObject notice = Panel(panels, PanelID.NOTICE_STORE_LACK, typeof(Notice_Store_Lack));
		notice.GetComponent<UILabel>().text = "钻石不足";
		Add(notice, "Btn_Close", typeof(UINoticeBtn)).GetComponent<UINoticeBtn>().btnType = UINoticeBtn.BtnType.Btn_Store_Notice_Close;
		Add(notice, "Btn_Cancel", typeof(UINoticeBtn)).GetComponent<UINoticeBtn>().btnType = UINoticeBtn.BtnType.Btn_Store_Notice_Cancel;
		Add(notice, "Btn_GoStore", typeof(UINoticeBtn)).GetComponent<UINoticeBtn>().btnType = UINoticeBtn.BtnType.Btn_Store_Notice_GoStore;
		foreach (string id in new[] { PanelID.POPUP_STORE_DIAMOND, PanelID.POPUP_STORE_COIN, PanelID.POPUP_STORE_POWER, PanelID.POPUP_STORE_ENTRANCE,
				PanelID.PANEL_DAYSIGN, PanelID.PANEL_ENDLESS, PanelID.PANEL_SPECIAL_LEVEL, PanelID.PANEL_FRIEND })
			Panel(panels, id);
		Panel(panels, PanelID.PANEL_LEVEL_RWD, typeof(MapRwdUI));
		Panel(panels, PanelID.GAME_PETRWD, typeof(GamePetRwd));
		Panel(panels, PanelID.PANEL_LEVEL_MAP, typeof(GameMap));
		Panel(panels, PanelID.PANEL_CULTURE, typeof(CultureUI));
		GameObject active = Panel(panels, "Panel_Active", typeof(ActiveUI));
		// One item per livenessquest row, so ActiveUI.Start finds as many ActiveItems as rows; 9
		// rows give Item1 to Item9.
		for (int i = 1; i <= LivenessquestManager.S.dic.Count; i++) {
			GameObject item = Add(active, "Item" + i);
			GameObject goBtn = Add(item, "GoBtn", typeof(UISprite));
			ActiveItem activeItem = item.AddComponent<ActiveItem>();
			// ActiveItem's fields are non-public, so they are set by reflection, as serialized
			// fields would be.
			SetField(activeItem, "nameLabel", Add(item, "Name", typeof(UILabel)).GetComponent<UILabel>());
			SetField(activeItem, "perLabel", Add(item, "Per", typeof(UILabel)).GetComponent<UILabel>());
			SetField(activeItem, "goBtn", goBtn);
			SetField(activeItem, "btnSpr", goBtn.GetComponent<UISprite>());
		}
	}

	private static GameObject Add(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// Parenting comes before the components, so an inactive parent keeps their Awake from
		// running yet.
		if (parent != null) go.transform.parent = parent.transform;
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}

	/// <summary>A panel under the PanelManager, inactive until loaded, with a label that shows it.</summary>
	private static GameObject Panel(GameObject panels, string id, params Type[] components)
	{
		GameObject panel = Add(panels, id);
		// Deactivated before its scripts are added, so their Awake waits until PanelManager.Load
		// activates the panel.
		panel.SetActive(false);
		// Added first, so GetComponent<UILabel> on a panel finds this label, and 'screen' lists
		// the panel while it is open.
		panel.AddComponent<UILabel>().text = "";
		foreach (Type type in components) panel.AddComponent(type);
		return panel;
	}

	private static void SetField(Component component, string field, object value)
	{
		// A misspelled field name makes GetField return null and SetValue throw.
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
	}

	private static string PathOf(Transform t)
	{
		// Root first, e.g. PanelManager/Panel_Active/Item1/Name, the form that 'click' accepts.
		return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
	}

	private static void PrintScreen()
	{
		// Only components on active objects are listed, so closed panels do not appear.
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			Console.WriteLine(PathOf(label.transform) + ": " + label.text);
		foreach (UISprite sprite in UnityEngine.Object.FindObjectsOfType<UISprite>())
			Console.WriteLine(PathOf(sprite.transform) + " (sprite): " + sprite.spriteName);
	}
}
