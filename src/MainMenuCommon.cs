/*
 * Shows the diamond, coin and crayon totals from baseData on its label; S is set in Awake.
 */
using UnityEngine;

public class MainMenuCommon : MonoBehaviour {
	public static MainMenuCommon S;

	void Awake () {
		S = this;
	}

	public void RefreshTitle () {
		BaseData data = UserData.Instance.baseData;
		GetComponent<UILabel> ().text = "钻石 " + data.sumDiamondNum + "  金币 " + data.coinNum + "  蜡笔 " + data.crayonNum;
	}
}
