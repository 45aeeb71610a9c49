/*
 * Helpers shared by the game scripts: diamond payment, pet saving, log placeholders and the
 * reflection mapping between MiniJSON objects and model classes. PayDiamond and SavePetsData
 * change the UserData singleton and save it through its Refresh methods. ToModel and ToJson are
 * the pair that UserData and DataTable use to read and write records.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

public static class GlobalFunctions {
	public delegate void PayedDiamond (int para, object o);

	public static void Log (string message) {
		Debug.Log (message);
	}

	/// <summary>
	/// Takes the price in diamonds and calls cb with 0; without enough diamonds shows the lack notice
	/// and calls cb with 1.
	/// </summary>
	public static void PayDiamond (int price, PayedDiamond cb, object o) {
		UserData userData = UserData.Instance;
		// Equality is enough: a price of 120 with 120 diamonds leaves 0 and succeeds.
		if (userData.baseData.sumDiamondNum >= price) {
			userData.baseData.sumDiamondNum -= price;
			// Saved before cb runs, so the callback already sees the stored balance.
			userData.RefreshBase ();
			cb (0, o);
		} else {
			LackDiamond ();
			cb (1, o);
		}
	}

	public static void LackDiamond () {
		PanelManager.S.Load (PanelID.NOTICE_STORE_LACK, 10, true);
	}

	public static CharacterModel GetCharInfo (PlayerCharacter chr) {
		return CharacterManager.S.dic [(int)chr];
	}

	public static void SavePetsData (int[] pets) {
		UserData userData = UserData.Instance;
		foreach (int id in pets) {
			// Each id in pets adds one, so duplicates count: [3,3] gives pet 3 a count of 2, or 2
			// more if it is already held.
			if (userData.petItems.ContainsKey (id)) {
				userData.petItems [id].count++;
			} else {
				PetData pet = new PetData ();
				pet.petid = id;
				pet.count = 1;
				userData.petItems.Add (id, pet);
			}
		}
		userData.RefreshPet ();
	}

	public static string GetUnixTime () {
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds ().ToString ();
	}

	public static string ReplaceLog (string log) {
		// Needs GameServer.Instance, which GameServer's Awake sets; before that it is null and
		// this throws.
		return log.Replace ("{serverzone}", PLog.serverzone).Replace ("{userid}", GameServer.Instance.UserID);
	}

	/// <summary>
	/// Fills a model's public fields from a MiniJSON object; arrays become List&lt;int&gt;.
	/// </summary>
	public static T ToModel<T> (object json) where T : new() {
		T model = new T ();
		Dictionary<string, object> dict = json as Dictionary<string, object>;
		foreach (FieldInfo field in typeof(T).GetFields ()) {
			object value;
			// Missing, null or non-object input leaves the field at its initializer, so an empty
			// save still gives default models.
			if (dict == null || !dict.TryGetValue (field.Name, out value) || value == null) {
				continue;
			}
			if (value is List<object>) {
				// Every JSON array becomes List<int>, whatever the field type, so only List<int>
				// fields can take arrays.
				value = ((List<object>)value).ConvertAll (item => Convert.ToInt32 (item));
			} else if (field.FieldType.IsEnum) {
				// Enums are set from their number, e.g. a step of 3 becomes ActiveStep value 3.
				value = Enum.ToObject (field.FieldType, value);
			} else {
				value = Convert.ChangeType (value, field.FieldType);
			}
			field.SetValue (model, value);
		}
		return model;
	}

	public static Dictionary<string, object> ToJson (object model) {
		Dictionary<string, object> dict = new Dictionary<string, object> ();
		// Public fields only, as in ToModel, so private state is neither saved nor read back.
		foreach (FieldInfo field in model.GetType ().GetFields ()) {
			dict.Add (field.Name, field.GetValue (model));
		}
		return dict;
	}
}
