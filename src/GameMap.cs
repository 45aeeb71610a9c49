using UnityEngine;

public class GameMap : MonoBehaviour {
	/// <summary>
	/// The first level not yet unlocked.
	/// </summary>
	public int GoLevel () {
		int level = 1;
		while (UserData.Instance.baseData.unlimitedLevels.Contains (level)) {
			level++;
		}
		return level;
	}
}
