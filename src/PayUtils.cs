/*
 * Starts purchases and remembers the pending one. buyDiamond maps a price to a pack id, name and
 * amount, builds a ShinItem and passes its JSON to the Android activity through dkPay.
 * NativeCallBack later reports the result and calls buyDimondSuccess, which adds the remembered
 * amount. Coin, power and entrance purchases are paid in diamonds through
 * GlobalFunctions.PayDiamond, whose callback adds the amount or closes the store popup. The
 * purchasing fields hold only one pending purchase, so a new buyDiamond overwrites them. Static
 * lookups translate item ids into channel pay codes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Describes one purchase for the native payment call; ToDictionary produces the key set that dkPay
/// serializes to JSON.
/// </summary>
public class ShinItem {
	/// <summary>
	/// 渠道识别码
	/// </summary>
	private string itemId = string.Empty;
	private string itemPrice = string.Empty;
	private string itemName = string.Empty;
	private string userData = string.Empty;
	private string itemMMId = string.Empty;
	private string itemJDId = string.Empty;

	public ShinItem() { }

	public string ItemId {
		get { return itemId; }
		set { itemId = value; }
	}
	public string ItemPrice {
		get { return itemPrice; }
		set { itemPrice = value; }
	}
	public string ItemName {
		get { return itemName; }
		set { itemName = value; }
	}
	public string UserData {
		get { return userData; }
		set { userData = value; }
	}
	public string ItemMMId {
		get { return itemMMId; }
		set { itemMMId = value; }
	}
	public string ItemJDId {
		get { return itemJDId; }
		set { itemJDId = value; }
	}

	public Dictionary<string, object> ToDictionary() {
		Dictionary<string, object> info = new Dictionary<string, object>();
		info.Add ("itemId", itemId);
		info.Add ("itemPrice", itemPrice);
		info.Add ("itemName", itemName);
		info.Add ("userData", userData);
		info.Add ("itemMMId", itemMMId);
		info.Add ("ItemJDId", ItemJDId);
		return info;
	}
}

public class PayUtils : MonoBehaviour {
	
	private float showPopupTimeout = 2.0f;
	private int userDiamondNum;
	
	private string purchasingItemId;
	private string purchasingItemName;
	private int purchasingItemAmount;

	/// <summary>
	/// True from dkPay until NativeCallBack handles a DK or Union payment result.
	/// </summary>
	public bool isPaying;

	/// <summary>
	/// Set in Awake, so Instance is null until this component has awakened, and the last PayUtils
	/// to awaken replaces any earlier one.
	/// </summary>
	private static PayUtils instance;
	public static PayUtils Instance {
		get { return instance; }
	}
	
	private PayUtils() {
	}
	
	void Awake() {
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
	}

	public void buyCoin(int price, int amount) {
		Notice_Store_Lack.fromCoinPanel ();
		GlobalFunctions.PayDiamond (price, 
		                            new GlobalFunctions.PayedDiamond (OnBuyCoinCall),
		                            amount);
	}

	/// <summary>
	/// A para of 0 means the diamond payment succeeded; o is cast to int and added to the coins.
	/// Any other value closes the coin store popup.
	/// </summary>
	private void OnBuyCoinCall(int para, object o) {
		if (para == 0) {
			UserData.Instance.baseData.coinNum += (int)o;
			UserData.Instance.RefreshBase ();

			GameAlert.Show("购买金币成功");
		} else {
			PanelManager.S.Remove (PanelID.POPUP_STORE_COIN);
		}
	}

	public void buyPower(int price, int amount) {
		Notice_Store_Lack.fromPowerPanel ();
		GlobalFunctions.PayDiamond (price, 
		                            new GlobalFunctions.PayedDiamond (OnBuyPowCall),
		                            amount);
	}

	/// <summary>
	/// Same contract as OnBuyCoinCall, but it adds to crayonNum on success and closes the power
	/// store popup otherwise.
	/// </summary>
	private void OnBuyPowCall(int para, object o) {
		if (para == 0) {
			UserData.Instance.baseData.crayonNum += (int)o;
			UserData.Instance.RefreshBase ();

			GameAlert.Show("购买饼干成功");
		} else {
			PanelManager.S.Remove (PanelID.POPUP_STORE_POWER);
		}
	}

	/// <summary>
	/// Unlike the coin and power purchases, this does not record a source panel in
	/// Notice_Store_Lack.
	/// </summary>
	public void buyEntrance(int price, int amount) {
		GlobalFunctions.PayDiamond (price, 
		                            new GlobalFunctions.PayedDiamond (OnBuyEntraceCall),
		                            amount);
	}

	private void OnBuyEntraceCall(int para, object o) {
		if (para == 0) {
			UserData.Instance.baseData.entrainceNum += (int)o;
			UserData.Instance.RefreshBase ();

			GameAlert.Show("购买门票成功");
		} else {
			PanelManager.S.Remove (PanelID.POPUP_STORE_ENTRANCE);
		}
	}

	/// <summary>
	/// Only the prices 2, 6, 18, 30, 68 and 168 are mapped. Any other price leaves purchasingItemId
	/// null, and int.Parse throws before the payment starts. The id sent is ChannelManager's
	/// orderid for the pack, and the MM and JD codes come from the same table entry.
	/// </summary>
	public void buyDiamond(int price, int amount) {
		Notice_Store_Lack.fromDiamondPanel ();
		getItemIdItemName(price);
		
		ShinItem item = new ShinItem ();
		item.ItemPrice = price.ToString ();
		item.ItemId = ChannelManager.S.dic [int.Parse (purchasingItemId)].orderid;
		item.ItemName = purchasingItemName;

		string userID = UserData.Instance.baseData.userId;
		// A user id that is null, longer than 10 characters or containing '_' is sent as "unknow".
		if (userID == null || userID.Length > 10 || userID.Contains("_")) {
			userID = "unknow";
		}
		item.UserData = userID;
		item.ItemMMId = getIDWithItemId (purchasingItemId);
		item.ItemJDId = ChannelManager.S.dic [int.Parse (purchasingItemId)].mmbase;

		dkPay (item);
	}

	/// <summary>
	/// Logs the diamond count before the grant, then adds purchasingItemAmount from the pending
	/// purchase. For example, 100 diamonds and the 66 pack log 100 and save 166.
	/// </summary>
	public void buyDimondSuccess(PayWay _payway, string _price, string _channel, string _orderId) {
		userDiamondNum = UserData.Instance.baseData.sumDiamondNum;
		PLog.Write (LogType.BUY, PLog.BuyDiamond (_channel, _payway, _orderId, _price, userDiamondNum, purchasingItemAmount));

		UserData userData = UserData.Instance;
		userData.baseData.sumDiamondNum += purchasingItemAmount;
		userData.RefreshBase ();
		Debug.LogError ("purchase: " + purchasingItemAmount + " dia: " + userData.baseData.sumDiamondNum);

		if (MainMenuCommon.S != null) {
			MainMenuCommon.S.RefreshTitle ();
		}

		PanelManager.S.Remove (PanelID.POPUP_STORE_DIAMOND);
	}

	/// <summary>
	/// Marks a payment as in progress, then calls dkPayClicked on the current Android activity with
	/// the item JSON; the using blocks release the Java references. It only works on an Android
	/// player.
	/// </summary>
	public void dkPay(ShinItem item) {
		isPaying = true;
		var itemDic = item.ToDictionary ();
		var itemStr = MiniJSON.Json.Serialize (itemDic);
		GlobalFunctions.Log ("calratra====>itemInfo: " + itemStr);
		CheckPayAmount (item.ItemId);
		
		using(AndroidJavaClass plugin=new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using(AndroidJavaObject jo=plugin.GetStatic<AndroidJavaObject>("currentActivity")) {
				jo.Call("dkPayClicked", new object[] { itemStr });
			}
		}
	}
	
	public void sdkInfoReq() {
	}

	/// <summary>
	/// Overrides purchasingItemAmount when the id matches one of the six pack ids; with no match,
	/// the amount getItemIdItemName set is kept. dkPay calls it with item.ItemId, which buyDiamond
	/// fills from ChannelManager's orderid.
	/// </summary>
	private void CheckPayAmount(string itemId) {
		if (itemId.Equals ("1831")) {
			purchasingItemAmount = 21;
		}
		if (itemId.Equals ("1867")) {
			purchasingItemAmount = 66;
		}
		if (itemId.Equals ("1868")) {
			purchasingItemAmount = 220;
		}
		if (itemId.Equals ("1869")) {
			purchasingItemAmount = 370;
		}
		if (itemId.Equals ("2361")) {
			purchasingItemAmount = 900;
		}
		if (itemId.Equals ("2362")) {
			purchasingItemAmount = 2400;
		}
	}

	/// <summary>
	/// Maps a price to a pack; for example, 18 gives id "1868" with amount 220. The default case
	/// clears the id and name but keeps the previous amount.
	/// </summary>
	private void getItemIdItemName(int price) {
		switch (price) {
		case 2: 
			purchasingItemId = "1831"; 
			purchasingItemName = "21钻石";
			purchasingItemAmount = 21;
			break;
		case 6: 
			purchasingItemId = "1867"; 
			purchasingItemName = "66钻石";
			purchasingItemAmount = 66;
			break;
		case 18: 
			purchasingItemId = "1868"; 
			purchasingItemName = "220钻石";
			purchasingItemAmount = 220;
			break;
		case 30: 
			purchasingItemId = "1869"; 
			purchasingItemName = "370钻石";
			purchasingItemAmount = 370;
			break;
		case 68:
			purchasingItemId = "2361";
			purchasingItemName = "900钻石";
			purchasingItemAmount = 900;
			break;
		case 168:
			purchasingItemId = "2362";
			purchasingItemName = "2400钻石";
			purchasingItemAmount = 2400;
			break;
		default:
			purchasingItemId = null;
			purchasingItemName = null;
			break;
		}
	}
	
	/// <summary>
	/// Returns the mm code from ChannelManager for a numeric item id. A non-integer id is logged
	/// and gives null, and an id absent from the table makes the dictionary indexer throw.
	/// </summary>
	public static string getIDWithItemId(string itemId) {
		int id = 2161;
		if (!int.TryParse(itemId, out id)) {
			Debug.LogError ("parse PayUtils error! " + itemId);
			return null;
		}
		var model = ChannelManager.S.dic [id];
		return model.mm;
	}

	/// <summary>
	/// Fixed table of 14 item ids to MM pay codes; unknown ids give null. getUnicomIdWithItemId and
	/// getEgameIdWithItemId use the same 14 ids in the same order.
	/// </summary>
	public static string getMMIdWithItemId(string itemId) {
		string id;
		switch (itemId) {
		case "2161": id = "MM_PAYCODE_01"; break;
		case "1831": id = "MM_PAYCODE_02"; break;
		case "1867": id = "MM_PAYCODE_03"; break;
		case "1868": id = "MM_PAYCODE_04"; break;
		case "1869": id = "MM_PAYCODE_05"; break;
		case "2166": id = "MM_PAYCODE_06"; break;
		case "3454": id = "MM_PAYCODE_07"; break;
		case "3349": id = "MM_PAYCODE_08"; break;
		case "3348": id = "MM_PAYCODE_09"; break;
		case "3347": id = "MM_PAYCODE_10"; break;
		case "3346": id = "MM_PAYCODE_11"; break;
		case "3338": id = "MM_PAYCODE_12"; break;
		case "3337": id = "MM_PAYCODE_13"; break;
		case "3208": id = "MM_PAYCODE_14"; break;
		default: id = null; break;
		}
		return id;
	}

	/// <summary>
	/// 获取联通支付传入ID
	/// </summary>
	/// <returns>The unicom identifier with item identifier.</returns>
	/// <param name="itemId">Item identifier.</param>
	public static string getUnicomIdWithItemId(string itemId) {
		string id;
		switch (itemId) {
		case "2161": id = "001"; break;
		case "1831": id = "002"; break;
		case "1867": id = "003"; break;
		case "1868": id = "004"; break;
		case "1869": id = "005"; break;
		case "2166": id = "006"; break;
		case "3454": id = "007"; break;
		case "3349": id = "008"; break;
		case "3348": id = "009"; break;
		case "3347": id = "010"; break;
		case "3346": id = "011"; break;
		case "3338": id = "012"; break;
		case "3337": id = "013"; break;
		case "3208": id = "014"; break;
		default: id = null; break;
		}
		return id;
	}

	/// <summary>
	/// 获取Egame支付传入ID
	/// </summary>
	/// <returns>The egame identifier with item identifier.</returns>
	/// <param name="itemId">Item identifier.</param>
	public static string getEgameIdWithItemId(string itemId) {
		string id;
		switch (itemId) {
		case "2161": id = "EGAME_PAYCODE_01"; break;
		case "1831": id = "EGAME_PAYCODE_02"; break;
		case "1867": id = "EGAME_PAYCODE_03"; break;
		case "1868": id = "EGAME_PAYCODE_04"; break;
		case "1869": id = "EGAME_PAYCODE_05"; break;
		case "2166": id = "EGAME_PAYCODE_06"; break;
		case "3454": id = "EGAME_PAYCODE_07"; break;
		case "3349": id = "EGAME_PAYCODE_08"; break;
		case "3348": id = "EGAME_PAYCODE_09"; break;
		case "3347": id = "EGAME_PAYCODE_10"; break;
		case "3346": id = "EGAME_PAYCODE_11"; break;
		case "3338": id = "EGAME_PAYCODE_12"; break;
		case "3337": id = "EGAME_PAYCODE_13"; break;
		case "3208": id = "EGAME_PAYCODE_14"; break;
		default: id = null; break;
		}
		return id;
	}
}
