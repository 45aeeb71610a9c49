using UnityEngine;

/// <summary>
/// The panels are this object's children, inactive until loaded. Depth and the last flag order the
/// panels on screen, which is the renderer's part.
/// </summary>
public class PanelManager : MonoBehaviour {
	public static PanelManager S;

	void Awake () {
		S = this;
	}

	public GameObject Load (string id, int depth, bool isPopup) {
		GameObject panel = transform.Find (id).gameObject;
		panel.SetActive (true);
		return panel;
	}

	public void Remove (string id) {
		GameObject panel = Get (id);
		if (panel != null) {
			panel.SetActive (false);
		}
	}

	public GameObject Get (string id) {
		Transform panel = transform.Find (id);
		return panel != null && panel.gameObject.activeSelf ? panel.gameObject : null;
	}
}
