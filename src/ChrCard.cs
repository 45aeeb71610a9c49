/*
 * Marks a paid-for character as owned, saves it, and relabels the card.
 */
using UnityEngine;

public class ChrCard : MonoBehaviour {
	public void OnCharGiftPayCall (PlayerCharacter chr) {
		UserData.Instance.FindCharacter (chr).unlockCheck = true;
		UserData.Instance.RefreshChrInfo (chr);
		GetComponent<UILabel> ().text = "已拥有";
	}
}
