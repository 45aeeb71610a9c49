/*
 * Alerts only go to the log, prefixed with "[alert]".
 */
using UnityEngine;

public class GameAlert {
	public static void Show (string message) {
		Debug.Log ("[alert] " + message);
	}
}
