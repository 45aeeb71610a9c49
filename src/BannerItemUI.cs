/*
 * Hides this banner once baseData records the item gift as taken.
 */
using UnityEngine;

public class BannerItemUI : MonoBehaviour {
	public static BannerItemUI S;

	void Awake () {
		S = this;
	}

	public void Refresh () {
		if (UserData.Instance.baseData.getItemGift == 1) {
			gameObject.SetActive (false);
		}
	}
}
