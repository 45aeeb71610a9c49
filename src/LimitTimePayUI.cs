/*
 * Lists on its label the limited-time offers the player still lacks: the character gift until it
 * is taken, each of two characters until unlocked, and the pet gift until pet 14 is held.
 */
using UnityEngine;
using System.Collections.Generic;

public class LimitTimePayUI : MonoBehaviour {
	public void RefreshUI () {
		UserData userData = UserData.Instance;
		List<string> offers = new List<string> ();
		if (userData.exData1.getChrGift == 0) {
			offers.Add ("角色礼包");
		}
		if (!userData.FindCharacter (PlayerCharacter.CHR_Shin_Astronaut).unlockCheck) {
			offers.Add ("宇航员");
		}
		if (!userData.FindCharacter (PlayerCharacter.CHR_Himawari).unlockCheck) {
			offers.Add ("小葵");
		}
		if (!userData.petItems.ContainsKey (14)) {
			offers.Add ("宠物礼包");
		}
		GetComponent<UILabel> ().text = string.Join (",", offers);
	}
}
