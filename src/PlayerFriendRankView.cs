/*
 * Shows the current user info's ToString text on its label; instance is set in Awake.
 */
using UnityEngine;

public class PlayerFriendRankView : MonoBehaviour {
	public static PlayerFriendRankView instance;

	void Awake () {
		instance = this;
	}

	public void ShowRankListView () {
		GetComponent<UILabel> ().text = LoginUtils.Instance.CurrentUserInfo.ToString ();
	}
}
