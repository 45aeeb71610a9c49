using UnityEngine;

/// <summary>
/// The daily activity panel: one ActiveItem child per Livenessquest row.
/// </summary>
public class ActiveUI : MonoBehaviour {
	// The ActivePara counted for each ActiveType, which starts at 1; RIDE and PET have none.
	private static readonly ActivePara[] typeParas = {
		ActivePara.SIGN, ActivePara.SIGN, ActivePara.BUYITEM, ActivePara.LVUP, ActivePara.STAR3,
		ActivePara.SPECIAL, ActivePara.FRIEND, ActivePara.BUYCHR, ActivePara.RECORD
	};
	// The panel each ActiveStep opens; ActiveStep starts at 1.
	private static readonly string[] stepPanels = {
		null, PanelID.PANEL_DAYSIGN, PanelID.PANEL_ENDLESS, PanelID.PANEL_CULTURE,
		PanelID.PANEL_LEVEL_MAP, PanelID.PANEL_SPECIAL_LEVEL, PanelID.PANEL_FRIEND
	};

	void Start () {
		ActiveItem[] items = GetComponentsInChildren<ActiveItem> ();
		int i = 0;
		foreach (LivenessquestModel m in LivenessquestManager.S.dic.Values) {
			items [i++].Refresh ((ActiveType)m.id, m.step);
		}
	}

	public int ParseGress (ActiveType type) {
		if (type == ActiveType.RIDE || type == ActiveType.PET) {
			return 0;
		}
		return UserData.Instance.baseData.GetActivePara (typeParas [(int)type]) * LivenessquestManager.S.dic [(int)type].point;
	}

	public void GoUIStep (ActiveStep step) {
		PanelManager.S.Remove (gameObject.name);
		PanelManager.S.Load (stepPanels [(int)step], 10, false);
	}
}
