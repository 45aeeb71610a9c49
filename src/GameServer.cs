/*
 * Sends user search and update requests to the game server as GET queries and hands each reply to
 * a callback. Each public call starts a coroutine that joins serverUrl, the path and the escaped
 * query values, waits for the WWW request, then marks the connection online or offline by whether
 * it failed. Only after that does it call the callback, if one was given, with the finished
 * request.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Requests to the game server at serverUrl; each answer goes to the caller's OnResponse.
/// </summary>
public class GameServer : MonoBehaviour {
	public static string serverUrl = "http://127.0.0.1:8090";

	public enum ConnectStatus { offline, online }
	public ConnectStatus connectStatus = ConnectStatus.online;
	public string UserID = string.Empty;

	public delegate void OnResponse (WWW www);

	private static GameServer instance;
	public static GameServer Instance {
		get { return instance; }
	}

	void Awake () {
		instance = this;
	}

	public void SearchUser (string userId, string weiboId, OnResponse cb) {
		StartCoroutine (Request ("/search?userId=" + Escape (userId) + "&weiboId=" + Escape (weiboId), cb));
	}

	public void UpdateUser (string userId, string weiboId, string name, string profileUrl, string x, OnResponse cb) {
		StartCoroutine (Request ("/update?userId=" + Escape (userId) + "&weiboId=" + Escape (weiboId) + "&name=" + Escape (name)
			+ "&profileUrl=" + Escape (profileUrl) + "&x=" + Escape (x), cb));
	}

	private static string Escape (string value) {
		// A null value is sent as an empty parameter.
		return Uri.EscapeDataString (value ?? string.Empty);
	}

	private IEnumerator Request (string path, OnResponse cb) {
		WWW www = new WWW (serverUrl + path);
		yield return www;
		connectStatus = www.error == null ? ConnectStatus.online : ConnectStatus.offline;
		if (cb != null) {
			cb (www);
		}
	}
}
