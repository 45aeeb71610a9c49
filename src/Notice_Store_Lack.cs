/*
 * Records the name of the store panel that started the most recent purchase; it is null until one
 * of the three setters runs.
 */
using UnityEngine;

public class Notice_Store_Lack : MonoBehaviour {

	private static string fromPanel = null;
	public static string FromPanel {
		get { return fromPanel; }
		private set { fromPanel = value; }
	}

	public static void fromPowerPanel() {
		fromPanel = "Panel_Store_Power";
	}

	public static void fromDiamondPanel() {
		fromPanel = "Popup_Store_Diamond";
	}

	public static void fromCoinPanel() {
		fromPanel = "Popup_Store_Coin";
	}
}
