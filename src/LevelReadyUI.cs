/*
 * Shows the held items on its label, e.g. "3x2 7x1" for ids 3 and 7.
 */
using UnityEngine;
using System.Linq;

public class LevelReadyUI : ChrScreen {
	public void RefreshItemList () {
		GetComponent<UILabel> ().text = string.Join (" ", UserData.Instance.items.Select (item => item.Key + "x" + item.Value));
	}
}
