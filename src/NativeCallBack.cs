/*
 * Receives string messages, mostly JSON, that report the results of native payment, SDK-info and
 * Weibo operations, and applies them to game state. DKOnPaymentSuccess reads the purchased itemId
 * and routes it to one of the grant methods below. Any id it does not recognise falls through to
 * PayUtils.buyDimondSuccess as a diamond pack. Every DK and Union result handler resumes the game
 * and clears PayUtils.isPaying so another purchase can start. Weibo callbacks fill
 * LoginUtils.CurrentUserInfo and then query the game server; through OnSearchUserCompleted and
 * parseSearchUser they either push the new user or adopt the stored user id. Grants write to
 * UserData and then call its Refresh methods.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class NativeCallBack : MonoBehaviour {
	/// <summary>
	/// Characters unlocked by the character gift that still wait for a reward panel. It is static,
	/// so entries survive across calls. DKOnPayCharGiftSuccess appends to it but shows and removes
	/// only the first entry, leaving the rest here.
	/// </summary>
	public static List<PlayerCharacter> charList;

	public NativeCallBack() {
	}

	/// <summary>
	/// Handles a successful DK payment. message must be a JSON object with itemId, orderId and
	/// itemPrice; a missing key throws before the game is resumed.
	/// </summary>
	public void DKOnPaymentSuccess(string message) {
		GameAlert.Show ("支付成功");
		Debug.Log ("NativeCallBack: DKOnPaymentSuccess===>" + message + "  length: " + message.Length + "  char: " + message[0] + " char2: " + message[1]);
		Dictionary<string, object> dict = Json.Deserialize (message) as Dictionary<string, object>;
		string itemId = dict ["itemId"].ToString ();
		string orderId = dict ["orderId"].ToString ();
		string itemPrice = dict ["itemPrice"].ToString ();

		// 明确指定支付渠道标识
		string _channel = "MMV7";

		GlobalFunctions.Log ("calratra====>" + itemId);
		// The flow dkPay started is finished, so clear isPaying and resume the game and its clock
		// before any grant runs.
		PayUtils.Instance.isPaying = false;
		GameApp.Resume ();
		GameApp.ResumeTime ();
		Debug.Log ("calratra " + itemId);
		// Item ids are matched as exact strings, and three ids share the max-level grant. An
		// unmatched id is treated as a diamond pack whose amount PayUtils remembered when the
		// purchase began.
		if (itemId.Equals ("5078")) {
			DKOnPaySupergiftSuccess (PayWay.BAIDU, itemPrice, _channel, orderId);
		} else if (itemId.Equals ("5079")) {
			DKOnPayItemgiftSuccess (PayWay.BAIDU, itemPrice, _channel, orderId);
		} else if (itemId.Equals ("2167")) {
			DKOnPayLockSuccess ();
		} else if (itemId.Equals ("5082")) {
			DKOnPayCharGiftSuccess ();
		} else if (itemId.Equals ("5083")) {
			DKOnPayFengBuySuccess ();
		} else if (itemId.Equals ("5084")) {
			DKOnPayAstronBuySuccess ();
		} else if (itemId.Equals ("5085") || itemId.Equals ("5086") || itemId.Equals ("5087")) {
			DKOnPayMaxLevelSuccess ();
		} else if (itemId.Equals ("5089")) {
			DKOnPayGoldVipSuccess ();
		} else if (itemId.Equals ("5088")) {
			DKOnPayLimitChrSuccess (PlayerCharacter.CHR_Shin_Astronaut);
		} else if (itemId.Equals ("5090")) {
			DKOnPayLimitChrSuccess (PlayerCharacter.CHR_Himawari);
		} else if (itemId.Equals ("5091")) {
			DKOnPayLimitPetSuccess ();
		} else {
			// Adds PayUtils.purchasingItemAmount, set earlier by buyDiamond and CheckPayAmount, so
			// it depends on PayUtils still holding that pending purchase.
			PayUtils.Instance.buyDimondSuccess (PayWay.BAIDU, itemPrice, _channel, orderId);
		}
	}

	/// <summary>
	/// A cancel only releases the payment lock and resumes the game; nothing is granted.
	/// </summary>
	public void DKOnPaymentCanceled(string message) {
		PayUtils.Instance.isPaying = false;
		GameApp.Resume();
		GameApp.ResumeTime();
		GlobalFunctions.Log("NativeCallBack: DKOnPaymentCanceled===>" + message);
	}

	public void DKOnPaymentFailed(string message) {
		GameAlert.Show ("支付失败");
		PayUtils.Instance.isPaying = false;
		GameApp.Resume();
		GameApp.ResumeTime();
		GlobalFunctions.Log("NativeCallBack: DKOnPaymentFailed===>" + message);
	}

	/// <summary>
	/// Closing the payment center first runs the lack-of-diamonds handling, then releases the lock
	/// like the other results.
	/// </summary>
	public void DKOnPaymentCenterClosed(string message) {
		GlobalFunctions.LackDiamond ();
		PayUtils.Instance.isPaying = false;
		GameApp.Resume();
		GameApp.ResumeTime();
		GlobalFunctions.Log("NativeCallBack: DKOnPaymentCenterClosed===>" + message);
	}

	/// <summary>
	/// Stores the channel and mode reported by the SDK in GameApp. payChannel and payMode are
	/// required keys. isBase is optional, and GameApp.isMMBase keeps its value when it is absent.
	/// </summary>
	public void sdkInfoRespond(string message) {
		Dictionary<string, object> dict = Json.Deserialize (message) as Dictionary<string, object>;

		string payChannel = dict ["payChannel"].ToString ();
		string payMode = dict ["payMode"].ToString ();
		if (dict.ContainsKey ("isBase")) {
			Debug.Log ("isBase: " + dict ["isBase"]);
			// TryParse writes straight into GameApp.isMMBase and sets it to false on an unparsable
			// value. A JSON boolean true becomes the string "True", which parses to true.
			if (!bool.TryParse (dict ["isBase"].ToString (), out GameApp.isMMBase)) {
				Debug.LogError ("try parse isBase errorr!");
			}
		}
		Debug.Log ("message: " + message + " mode: " + payMode + " channel: " + payChannel + " base: " + GameApp.isMMBase);
		GameApp.payChannel = payChannel;
		GameApp.payMode = payMode;
	}

	public void SinaWeiboOnAuthSuccess(string message) {
		GlobalFunctions.Log("NativeCallBack: SinaWeiboOnAuthSuccess===>" + message);

		// Keeps the raw auth JSON and marks the Weibo login active before the fields are
		// persisted.
		SdkUtils.Instance.SinaOnAuthToken = message;
		SdkUtils.Instance.IsLoginWeibo = true;

		// Every JSON value is turned into a string so PlayerPrefsManager receives a flat string
		// map.
		var dict = Json.Deserialize(message) as Dictionary<string, object>;
		var saveData = new Dictionary<string, string>();
		foreach(var key in dict.Keys) {
			saveData.Add(key, dict[key].ToString());
		}

		if(saveData.ContainsKey("sina_expiresIn")) {
			// UTC ticks minus the tick count at the Unix epoch, divided by ten million ticks per
			// second, gives whole seconds since the epoch. For example, 621355968150000000 ticks
			// gives 150000000 / 10000000 = 15. sina_expiresIn is replaced by this current time,
			// not by the value the SDK sent.
			long current_seconds = (System.DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000000;
			saveData["sina_expiresIn"] = current_seconds.ToString();
		}
		PlayerPrefsManager.Save(saveData);
	}

	/// <summary>
	/// Copies the Weibo profile into CurrentUserInfo, then asks the game server for a user with
	/// this Weibo id; the answer arrives in OnSearchUserCompleted. weibo_bi_followers_count must
	/// parse as an int, or int.Parse throws before the search starts.
	/// </summary>
	public void SinaGetUserOnComplete(string message) {
		GlobalFunctions.Log ("NativeCallBack: SinaGetUserOnComplete===>" + message);

		Dictionary<string, object> dict = Json.Deserialize (message) as Dictionary<string, object>;
		LoginUtils.Instance.CurrentUserInfo.weiboId = dict ["weibo_id"].ToString ();
		LoginUtils.Instance.CurrentUserInfo.weiboName = dict ["weibo_name"].ToString ();
		LoginUtils.Instance.CurrentUserInfo.weiboProfileUrl = dict ["weibo_profile_image_url"].ToString ();
		LoginUtils.Instance.CurrentUserInfo.weiboFriendsCnt = int.Parse(dict ["weibo_bi_followers_count"].ToString ());

		PLog.Write (LogType.OTHER, PLog.GetWeiboAccount(dict ["weibo_id"].ToString(), dict ["weibo_name"].ToString()));

		GameServer.Instance.SearchUser (string.Empty, LoginUtils.Instance.CurrentUserInfo.weiboId,
			new GameServer.OnResponse (OnSearchUserCompleted));
	}

	/// <summary>
	/// Only a response without an error reaches parseSearchUser. On an error the rank list is not
	/// opened, because that happens inside parseSearchUser.
	/// </summary>
	private void OnSearchUserCompleted(WWW www) {
		if (www.error == null) {
			GlobalFunctions.Log ("calratra====>OnSearchUserCompleted: " + www.text);
			parseSearchUser (www.text);
		} else {
			GlobalFunctions.Log ("calratra====>OnSearchUserCompleted. errorMessage: " + www.error);
		}
	}

	/// <summary>
	/// An r of "0" marks a successful search. data is serialized back to text so it can be compared
	/// with "-1", which the code treats as no matching user, or parsed again as the user object.
	/// </summary>
	private void parseSearchUser(string jsonStr) {
		Dictionary<string, object> dict = Json.Deserialize (jsonStr) as Dictionary<string, object>;

		if (dict.ContainsKey ("r") && dict ["r"].ToString ().Equals ("0")) {
			LoginUtils.Instance.CurrentUserInfo.userRankUpdateFlag = true;
			var ret = Json.Serialize (dict ["data"]);
			GlobalFunctions.Log ("calratra====>" + ret);
			// No stored user: write the Weibo id and name into UserData and push them to the
			// server under the current userId, with no response handler.
			if (ret.Equals ("-1")) {
				GlobalFunctions.Log ("calratra====>data is null, go update user");
				UserData.Instance.baseData.weiboId = LoginUtils.Instance.CurrentUserInfo.weiboId;
				UserData.Instance.baseData.userName = LoginUtils.Instance.CurrentUserInfo.weiboName;
				GameServer.Instance.UpdateUser (LoginUtils.Instance.CurrentUserInfo.userId,
				LoginUtils.Instance.CurrentUserInfo.weiboId, LoginUtils.Instance.CurrentUserInfo.weiboName,
				LoginUtils.Instance.CurrentUserInfo.weiboProfileUrl, string.Empty, null);
			} else {
				// A matching user exists. Its _id becomes the user id in CurrentUserInfo,
				// GameServer and UserData, so later server calls use the stored account. Any
				// failure while reading it is only logged.
				try{
					GlobalFunctions.Log ("calratra====>weiboid is exist in database" + ret);

					var userDict = Json.Deserialize (ret) as Dictionary<string, object>;
					string resultId = userDict ["_id"].ToString ();

					GlobalFunctions.Log ("calratra====>weibo:" + LoginUtils.Instance.CurrentUserInfo.weiboId + " userid:" + resultId);

					LoginUtils.Instance.CurrentUserInfo.userId = resultId;
					GameServer.Instance.UserID = resultId;
					// 设置UserData
					UserData.Instance.baseData.userId = resultId;
					UserData.Instance.baseData.weiboId = LoginUtils.Instance.CurrentUserInfo.weiboId;
					UserData.Instance.baseData.userName = LoginUtils.Instance.CurrentUserInfo.weiboName;
					UserData.Instance.RefreshBase ();

					Debug.Log ("weiboid: " + LoginUtils.Instance.CurrentUserInfo.weiboId);
				}catch(Exception ex) {
					Debug.Log ("ex: " + ex.StackTrace);
				}
			}
		}

		// Runs for every parsed response, including a non-zero r, so the rank list opens whether
		// or not the user data changed.
		PlayerFriendRankView.instance.ShowRankListView ();
	}

	/// <summary>
	/// ids must be a JSON array. Each element is stored as a string, and the raw message is kept
	/// alongside the list.
	/// </summary>
	public void SinaGetFriendshipsIdsOnComplete(string message) {
		GlobalFunctions.Log("NativeCallBack: SinaGetFriendshipsIdsOnComplete===>" + message);

		var dict = Json.Deserialize(message) as Dictionary<string, object>;
		IList rawIds = dict["ids"] as IList;
		List<string> ids = new List<string>();

		foreach (var item in rawIds)
		{
			ids.Add(item.ToString());
		}
		LoginUtils.Instance.CurrentUserInfo.weiboFriendsIds = ids;
		LoginUtils.Instance.CurrentUserInfo.weiboFriendsIdsStr = message;
	}

	/// <summary>
	/// Only the login flag is cleared; nothing saved by SinaWeiboOnAuthSuccess is removed here.
	/// </summary>
	public void SinaOnLogoutOnComplete(string message) {
		GlobalFunctions.Log("NativeCallBack: SinaOnLogoutOnComplete===>" + message);

		SdkUtils.Instance.IsLoginWeibo = false;
	}

	/// <summary>
	/// The DX, MM and YD handlers only log the message. They neither resume the game nor clear
	/// PayUtils.isPaying.
	/// </summary>
	public void DXOnPaymentSuccess(string message) {
		GlobalFunctions.Log("NativeCallBack: DXOnPaymentSuccess===>" + message);
	}

	public void DXOnPaymentFail(string message) {
		GlobalFunctions.Log("NativeCallBack: DXOnPaymentFail===>" + message);
	}

	public void DXOnPaymentCancel(string message) {
		GlobalFunctions.Log("NativeCallBack: DXOnPaymentCancel===>" + message);
	}

	public void MMOnPaymentSuccess(string message) {
		GlobalFunctions.Log("NativeCallBack: MMOnPaymentSuccess===>" + message);
	}

	public void MMOnPaymentFail(string message) {
		GlobalFunctions.Log("NativeCallBack: MMOnPaymentFail===>" + message);
	}

	public void YDOnBillingResultSuccess(string message) {
		GlobalFunctions.Log("NativeCallBack: YDOnBillingResultSuccess===>" + message);
	}

	public void YDOnBillingResultFail(string message) {
		GlobalFunctions.Log("NativeCallBack: YDOnBillingResultFail===>" + message);
	}

	public void YDOnBillingResultCancel(string message) {
		GlobalFunctions.Log("NativeCallBack: YDOnBillingResultCancel===>" + message);
	}

	/// <summary>
	/// The Union results only release the payment lock and resume the game. PayUtils.Instance is
	/// checked for null because it is set only once PayUtils.Awake has run.
	/// </summary>
	public void UnionOnPaymentSuccess(string message) {
		GameApp.Resume();
		GameApp.ResumeTime();
		if (PayUtils.Instance != null) {
			PayUtils.Instance.isPaying = false;
		}
		GlobalFunctions.Log("NativeCallBack: UnionOnPaymentSuccess===>" + message);
	}

	public void UnionOnPaymentFail(string message) {
		GlobalFunctions.Log("NativeCallBack: UnionOnPaymentFail===>" + message);
		GameApp.Resume();
		GameApp.ResumeTime();
		if (PayUtils.Instance != null) {
			PayUtils.Instance.isPaying = false;
		}
	}

	public void UnionOnPaymentCancel(string message) {
		GameApp.Resume();
		GameApp.ResumeTime();
		if (PayUtils.Instance != null) {
			PayUtils.Instance.isPaying = false;
		}
		GlobalFunctions.Log("NativeCallBack: UnionOnPaymentCancel===>" + message);
	}

	/// <summary>
	/// Grants the super gift: 388 diamonds, 2800 coins, the getSuperGift flag and three item
	/// stacks. It is logged under gift code 802 with the caller's pay way, price, channel and order
	/// id. Item lists are refreshed only if a LevelReadyUI or MainMenu is in the scene.
	/// </summary>
	public void DKOnPaySupergiftSuccess(PayWay _pay, string _price, string _channel, string _orderid) {
		UserData userData = UserData.Instance;
		
		PLog.Write (LogType.BUY, PLog.SuperGift(_channel, _pay, _orderid, _price, "802"));

		userData.baseData.sumDiamondNum += 388;
		userData.baseData.coinNum += 2800;
		userData.baseData.getSuperGift = 1;
		userData.RefreshBase();
		
		AddItem((int)StageObjectType.ITEM_START_ACTION_1000,10);
		AddItem((int)StageObjectType.ITEM_NO_CD,8);
		AddItem((int)StageObjectType.ITEM_BARRIER,10);

		GameAlert.Show ("购买成功");
		var levelReadyUI = GameObject.FindObjectOfType<LevelReadyUI> ();
		if (levelReadyUI != null) {
			levelReadyUI.RefreshItemList ();
		}
		var mainMenu = GameObject.FindObjectOfType<MainMenu> ();
		if (mainMenu != null) {
			mainMenu.RefreshItemList ();
		}
	}
	
	/// <summary>
	/// Grants three characters. Each one still locked is unlocked and queued in charList, and each
	/// one already owned is refunded in diamonds at its listed price. The closing alert names the
	/// refunded characters and gives the total refund.
	/// </summary>
	public void DKOnPayCharGiftSuccess() {
		PlayerCharacter[] chr = new PlayerCharacter[]{ 
			PlayerCharacter.CHR_Nene, 
			PlayerCharacter.CHR_Bochan,
			PlayerCharacter.CHR_Kazama
		};
		if (charList == null) {
			charList = new List<PlayerCharacter> ();
		}
		
		UserData userData = UserData.Instance;
		userData.exData1.getChrGift = 1;
		int totalDia = 0;
		List<string> chrNameList = new List<string> ();
		for (int i = 0; i < chr.Length; i++) {
			CharacterData charData = userData.FindCharacter (chr [i]);
			// A locked character is unlocked through its on-screen card when that card object
			// exists, otherwise directly in UserData.
			if (!charData.unlockCheck) {
				GlobalFunctions.Log ("calratra====>null" + chr [i]);
				charList.Add (chr [i]);

				string idStr = string.Empty;
				// Maps the character to the name of its card GameObject; only these three cases
				// can occur, because chr holds just these three.
				switch (chr [i]) {
				case PlayerCharacter.CHR_Nene: idStr = "Item2_nene"; break;
				case PlayerCharacter.CHR_Bochan: idStr = "Item4_bochan"; break;
				case PlayerCharacter.CHR_Kazama: idStr = "Item6_kazama"; break;
				default: break;
				}
				var obj = GameObject.Find (idStr);
				if (obj != null) {
					ChrCard card = obj.GetComponent<ChrCard>();
					card.OnCharGiftPayCall(chr [i]);
				} else {
					userData.FindCharacter(chr[i]).unlockCheck = true;
					userData.RefreshChrInfo(chr[i]);
				}
			} else {
				GlobalFunctions.Log ("calratra====>not null" + chr [i]);
				// The price string is split on '_' and the second part is the diamond refund; for
				// example, a price of "d_120" adds 120. A non-numeric part leaves temp at 0, and a
				// price without '_' throws on price[1].
				string[] price = CharacterManager.S.dic [(int)charData.characterID].price.Split('_');
				int temp = 0;
				int.TryParse(price[1], out temp);
				userData.baseData.sumDiamondNum += temp;
				userData.RefreshBase();
				totalDia += temp;

				CharacterModel model = GlobalFunctions.GetCharInfo(charData.characterID);
				// The display name is the first two characters of desc; Remove(2) throws if desc
				// is shorter than that.
				string name = model.desc.Remove(2);

				chrNameList.Add(name);
			}
		}

		string nameStr = string.Empty;
		// Joins the names with commas, so ["AB", "CD"] gives "AB,CD". IndexOf returns the first
		// equal entry, so a repeated name would count as the first and be appended without a
		// comma.
		foreach (var item in chrNameList) {
			if (chrNameList.IndexOf(item) == 0) {
				nameStr += item;
			} else {
				nameStr += ",";
				nameStr += item;
			}
		}

		// When nothing was refunded, the name list is empty and the total is 0, but the alert is
		// still shown.
		string line = string.Format("{0}已购买, 你将获得{1}钻石", nameStr, totalDia.ToString());

		// Shows only the first newly unlocked character; any others stay queued in the static
		// charList.
		if (charList.Count > 0) {
			GameObject obj = PanelManager.S.Load (PanelID.PANEL_LEVEL_RWD, 20, true);
			MapRwdUI mapRwdUI = obj.GetComponent<MapRwdUI> ();
			mapRwdUI.Refresh (charList [0]);
			charList.RemoveAt (0);
		}

		// The limited-time panel is refreshed only if an object with that name is in the scene.
		var limitTimeUI = GameObject.Find ("LimitTimePay_android")?.GetComponent<LimitTimePayUI> ();
		if (limitTimeUI != null) {
			limitTimeUI.RefreshUI ();
		}

		GameAlert.Show (line);
	}
	
	/// <summary>
	/// Unlocks Kazama through its card if the card is shown, otherwise in UserData, then opens the
	/// reward panel for it. DKOnPayAstronBuySuccess follows the same steps for the astronaut
	/// character.
	/// </summary>
	public void DKOnPayFengBuySuccess() {
		ChrCard card = GameObject.Find ("Item6_kazama")?.GetComponent<ChrCard>();
		if (card != null) {
			card.OnCharGiftPayCall(PlayerCharacter.CHR_Kazama);
		} else {
			UserData.Instance.FindCharacter(PlayerCharacter.CHR_Kazama).unlockCheck = true;
			UserData.Instance.RefreshChrInfo(PlayerCharacter.CHR_Kazama);
		}
		
		var obj = PanelManager.S.Load (PanelID.PANEL_LEVEL_RWD, 20, false);
		MapRwdUI mapRwdUI = obj.GetComponent<MapRwdUI> ();
		mapRwdUI.Refresh (PlayerCharacter.CHR_Kazama);
	}
	
	public void DKOnPayAstronBuySuccess() {
		ChrCard card = GameObject.Find ("Item5_astronaut")?.GetComponent<ChrCard>();
		if (card != null) {
			card.OnCharGiftPayCall(PlayerCharacter.CHR_Shin_Astronaut);
		} else {
			UserData.Instance.FindCharacter(PlayerCharacter.CHR_Shin_Astronaut).unlockCheck = true;
			UserData.Instance.RefreshChrInfo(PlayerCharacter.CHR_Shin_Astronaut);
		}
		
		var obj = PanelManager.S.Load (PanelID.PANEL_LEVEL_RWD, 20, false);
		MapRwdUI mapRwdUI = obj.GetComponent<MapRwdUI> ();
		mapRwdUI.Refresh (PlayerCharacter.CHR_Shin_Astronaut);
	}

	/// <summary>
	/// Unlocks the given limited-time character, records the BUYCHR activity and shows its reward
	/// panel. Buying the astronaut character also unlocks a card slot through UpdateSlotUnlock(1,
	/// 1).
	/// </summary>
	public void DKOnPayLimitChrSuccess(PlayerCharacter chr) {
		Debug.Log ("limit success");
		var userData = UserData.Instance;
		userData.FindCharacter (chr).unlockCheck = true;
		userData.baseData.AddActivePara (ActivePara.BUYCHR);
		userData.RefreshChrInfo (chr);
		var obj = PanelManager.S.Load (PanelID.PANEL_LEVEL_RWD, 20, false);
		MapRwdUI mapRwdUI = obj.GetComponent<MapRwdUI> ();
		mapRwdUI.Refresh (chr);

		var limitTimeUI = GameObject.Find ("LimitTimePay_android")?.GetComponent<LimitTimePayUI> ();
		if (limitTimeUI != null) {
			limitTimeUI.RefreshUI ();
		}

		if (chr == PlayerCharacter.CHR_Shin_Astronaut) {
			UserData.Instance.baseData.UpdateSlotUnlock (1, 1);
			GameAlert.Show ("已解锁白银卡槽");
		}
	}

	/// <summary>
	/// Grants the two fixed pet ids: shows them in the pet reward panel, saves them, and refreshes
	/// the limited-time panel if it is present.
	/// </summary>
	public void DKOnPayLimitPetSuccess() {
		int[] pets = new int[]{ 14, 31 };
		var obj = PanelManager.S.Load (PanelID.GAME_PETRWD, 10, false);
		GamePetRwd rwd = obj.GetComponent<GamePetRwd> ();
		rwd.Refresh (pets);
		GlobalFunctions.SavePetsData (pets);

		var limitTimeUI = GameObject.Find ("LimitTimePay_android")?.GetComponent<LimitTimePayUI> ();
		if (limitTimeUI != null) {
			limitTimeUI.RefreshUI ();
		}
	}

	/// <summary>
	/// At most one open screen receives OnMaxPayCall(0, null), checked in the order CultureUI,
	/// MainMenu, LevelReadyUI. If none of them is in the scene, nothing is granted here.
	/// </summary>
	public void DKOnPayMaxLevelSuccess() {
		CultureUI cultureUI = GameObject.FindObjectOfType<CultureUI> ();
		if (cultureUI != null) {
			cultureUI.OnMaxPayCall(0, null);
		} else {
			MainMenu menu = GameObject.FindObjectOfType<MainMenu>();
			if (menu != null) {
				menu.OnMaxPayCall(0, null);
			} else {
				LevelReadyUI ready = GameObject.FindObjectOfType<LevelReadyUI>();
				if (ready != null) {
					ready.OnMaxPayCall(0, null);
				}
			}
		}
	}

	/// <summary>
	/// Grants gold VIP. It sets the VIP and reward-taken flags and adds 10 diamonds, 2000 coins, 30
	/// to entrainceNum and two item stacks, then refreshes base and item data.
	/// </summary>
	public void DKOnPayGoldVipSuccess() {
		var userData = UserData.Instance;
		var baseData = userData.baseData;

		userData.exData1.isGoldVip = true;
		userData.exData1.hasGetVipRwd = true;
		baseData.sumDiamondNum += 10;
		baseData.coinNum += 2000;
		baseData.entrainceNum += 30;
		userData.AddItemCnt ((int)StageObjectType.ITEM_END_EXCHANGE, 5);
		userData.AddItemCnt ((int)StageObjectType.ITEM_START_ACTION_1000, 5);
		userData.RefreshBase ();
		userData.RefreshItem ();
	}

	/// <summary>
	/// Grants the item gift: sets getItemGift and adds six item stacks, logged under gift code 801.
	/// BannerItemUI is refreshed only when its static instance exists.
	/// </summary>
	public void DKOnPayItemgiftSuccess(PayWay _pay, string _price, string _channel, string _orderid) {
		UserData userData = UserData.Instance;
		PLog.Write (LogType.BUY, PLog.SuperGift(_channel, _pay, _orderid, _price, "801"));

		userData.baseData.getItemGift = 1;
		userData.AddItemCnt ((int)StageObjectType.ITEM_START_ACTION_1000, 8);
		userData.AddItemCnt ((int)StageObjectType.ITEM_END_ACTION_1000, 8);
		userData.AddItemCnt ((int)StageObjectType.ITEM_BARRIER, 5);
		userData.AddItemCnt ((int)StageObjectType.ITEM_END_ACTION_300, 5);
		userData.AddItemCnt ((int)StageObjectType.ITEM_END_EXCHANGE, 8);
		userData.AddItemCnt ((int)StageObjectType.ITEM_START_ACTION_300, 5);

		GameAlert.Show ("购买成功");
		if (BannerItemUI.S != null) {
			BannerItemUI.S.Refresh();
		}
	}
	
	/// <summary>
	/// Unlocks the level the map reports from GoLevel. It requires the level map panel to be
	/// available through PanelManager.S.Get.
	/// </summary>
	private void DKOnPayLockSuccess() {
		GameObject obj = PanelManager.S.Get (PanelID.PANEL_LEVEL_MAP);
		GameMap map = obj.GetComponent<GameMap> ();
		
		UserData.Instance.baseData.AddUnlimitedLevel (map.GoLevel ());
		
		GameAlert.Show ("解锁成功");
	}

	/// <summary>
	/// Thin wrapper used by the super gift grant.
	/// </summary>
	private void AddItem(int itemId, int count) {
		UserData.Instance.AddItemCnt (itemId, count);
	}
}
