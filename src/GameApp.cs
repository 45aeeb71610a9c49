using UnityEngine;

/// <summary>
/// On the app's root object: starts the log and uploads it every 30 seconds of game time.
/// </summary>
public class GameApp : MonoBehaviour {
	public static bool isMMBase;
	public static string payChannel = string.Empty;
	public static string payMode = string.Empty;
	private static bool isPaused;
	private float logTime;

	void Awake () {
		PLog.start ();
	}

	void Update () {
		logTime += Time.deltaTime;
		if (logTime >= 30 && !PLog.isSending) {
			logTime = 0;
			StartCoroutine (PLog.Send ());
		}
	}

	void OnApplicationPause (bool pause) {
		isPaused = pause;
	}

	public static void Resume () {
		isPaused = false;
	}

	public static void ResumeTime () {
		Time.timeScale = 1;
	}
}
