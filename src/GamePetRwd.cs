/*
 * Shows the ids of the received pets, comma-separated, on its label.
 */
using UnityEngine;

public class GamePetRwd : MonoBehaviour {
	public void Refresh (int[] pets) {
		GetComponent<UILabel> ().text = "获得宠物 " + string.Join (",", pets);
	}
}
