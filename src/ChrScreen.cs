using UnityEngine;

/// <summary>
/// A screen that shows one character, currChr, and takes it to its max level once that is paid.
/// </summary>
public class ChrScreen : MonoBehaviour {
	public PlayerCharacter currChr = PlayerCharacter.CHR_DEFAULT;

	public void OnMaxPayCall (int para, object o) {
		if (para == 0) {
			CharacterData chr = UserData.Instance.FindCharacter (currChr);
			chr.level = GlobalFunctions.GetCharInfo (currChr).maxlevel;
			UserData.Instance.RefreshChrInfo (currChr);
			GetComponent<UILabel> ().text = "Lv." + chr.level;
		}
	}
}
