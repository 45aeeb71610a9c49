/*
 * Loads the text table from Data/text once, on first access, and returns entries by id as strings;
 * an unknown id throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class TextResManager {
	private static TextResManager s;
	public static TextResManager instance {
		get {
			if (s == null) {
				s = new TextResManager ();
			}
			return s;
		}
	}

	private Dictionary<string, object> dic;

	private TextResManager () {
		dic = Json.Deserialize ((Resources.Load ("Data/text") as TextAsset).text) as Dictionary<string, object>;
	}

	public string Get (string id) {
		return dic [id].ToString ();
	}
}
