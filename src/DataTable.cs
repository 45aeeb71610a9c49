using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// A table from Resources/Data/, a MiniJSON array of rows keyed by their "id".
/// </summary>
public class DataTable<T> where T : new() {
	public Dictionary<int, T> dic = new Dictionary<int, T> ();

	protected DataTable (string name) {
		TextAsset table = Resources.Load ("Data/" + name) as TextAsset;
		foreach (Dictionary<string, object> row in (List<object>)Json.Deserialize (table.text)) {
			dic.Add (Convert.ToInt32 (row ["id"]), GlobalFunctions.ToModel<T> (row));
		}
	}
}
