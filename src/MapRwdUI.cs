/*
 * Keeps the first two characters of the description; a shorter description makes Remove throw.
 */
using UnityEngine;

public class MapRwdUI : MonoBehaviour {
	public void Refresh (PlayerCharacter chr) {
		GetComponent<UILabel> ().text = GlobalFunctions.GetCharInfo (chr).desc.Remove (2);
	}
}
