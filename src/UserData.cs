/*
 * Loads the player's save on first access to the Instance singleton and writes each part back when
 * it changes. The constructor reads each part through PlayerPrefsManager, builds models with
 * GlobalFunctions.ToModel and adds one CharacterData for every row of the character table. The
 * Refresh methods turn the models back with ToJson and save them under the same keys. Edits to the
 * public models are not saved by themselves: callers must call the Refresh method for that part,
 * as the BaseData and ExData2 setters do.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;

/// <summary>
/// The player's saved data. Each part is kept in PlayerPrefs under its DataType name as MiniJSON text.
/// </summary>
public class UserData {
	private static UserData instance;
	public static UserData Instance {
		get {
			if (instance == null) {
				instance = new UserData ();
			}
			return instance;
		}
	}

	public BaseData baseData;
	public ExData1 exData1;
	public ExData2 exData2;
	public Dictionary<int, PetData> petItems = new Dictionary<int, PetData> ();
	public Dictionary<int, int> items = new Dictionary<int, int> ();
	private Dictionary<PlayerCharacter, CharacterData> characters = new Dictionary<PlayerCharacter, CharacterData> ();

	private UserData () {
		// When Load gives anything but an object, ToModel keeps the field initializers, e.g.
		// crayonNum starts at 5.
		baseData = GlobalFunctions.ToModel<BaseData> (Load (DataType.BASE));
		exData1 = GlobalFunctions.ToModel<ExData1> (Load (DataType.EXTER1));
		exData2 = GlobalFunctions.ToModel<ExData2> (Load (DataType.EXTER2));
		// A save that is not a list counts as no pets; two saved entries with the same petid would
		// make Add throw.
		List<object> pets = Load (DataType.PET) as List<object> ?? new List<object> ();
		foreach (object pet in pets) {
			PetData data = GlobalFunctions.ToModel<PetData> (pet);
			petItems.Add (data.petid, data);
		}
		// Item ids are saved as string keys, e.g. {"7":3} loads as item 7 with count 3.
		Dictionary<string, object> savedItems = Load (DataType.ITEM) as Dictionary<string, object> ?? new Dictionary<string, object> ();
		foreach (KeyValuePair<string, object> item in savedItems) {
			items.Add (int.Parse (item.Key), Convert.ToInt32 (item.Value));
		}
		// Each character has its own save key, its row id cast to DataType; ToString gives the
		// member name, or the number itself if DataType has no member with that value.
		foreach (int id in CharacterManager.S.dic.Keys) {
			CharacterData chr = GlobalFunctions.ToModel<CharacterData> (Load ((DataType)id));
			chr.characterID = (PlayerCharacter)id;
			// The default character is owned from the start.
			chr.unlockCheck |= chr.characterID == PlayerCharacter.CHR_DEFAULT;
			characters.Add (chr.characterID, chr);
		}
	}

	private static object Load (DataType type) {
		return Json.Deserialize (PlayerPrefsManager.Get (type.ToString ()));
	}

	private static void Save (DataType type, object json) {
		PlayerPrefsManager.Save (type.ToString (), Json.Serialize (json));
	}

	public CharacterData FindCharacter (PlayerCharacter chr) {
		// Throws KeyNotFoundException for a character with no row in the character table.
		return characters [chr];
	}

	public void AddItemCnt (int itemId, int count) {
		int had;
		// A missing id leaves had at 0, so the first add sets the count itself; a negative count
		// lowers it.
		items.TryGetValue (itemId, out had);
		items [itemId] = had + count;
		RefreshItem ();
	}

	public string GetChrsStr () {
		// Ids of unlocked characters only, comma-separated, e.g. "1,4".
		return string.Join (",", characters.Values.Where (chr => chr.unlockCheck).Select (chr => (int)chr.characterID));
	}

	public void RefreshBase () {
		// One call writes all three base parts, so ExData1 and ExData2 changes are saved by
		// RefreshBase too.
		Save (DataType.BASE, GlobalFunctions.ToJson (baseData));
		Save (DataType.EXTER1, GlobalFunctions.ToJson (exData1));
		Save (DataType.EXTER2, GlobalFunctions.ToJson (exData2));
	}

	public void RefreshItem () {
		Save (DataType.ITEM, items);
	}

	public void RefreshPet () {
		// Saved as a list of pet objects, the form the constructor reads back.
		Save (DataType.PET, petItems.Values.Select (GlobalFunctions.ToJson).ToList ());
	}

	public void RefreshChrInfo (PlayerCharacter chr) {
		// Saved under the same DataType key the constructor read it from.
		Save ((DataType)(int)chr, GlobalFunctions.ToJson (FindCharacter (chr)));
	}
}

public class BaseData {
	public int crayonNum = 5;
	public int sumDiamondNum;
	public int coinNum;
	public int entrainceNum;
	public int getSuperGift;
	public int getItemGift;
	public string userId;
	public string weiboId;
	public string userName;
	public int versionNo = 1;
	public bool isWeiboLogin;
	// Today's count of each ActivePara, for the day in activeDay (yyyyMMdd).
	public string activeDay = string.Empty;
	/// <summary>
	/// Eight counts indexed by ActivePara; a new day resets them to eight zeros.
	/// </summary>
	public List<int> activeParas = new List<int> (new int[8]);
	public List<int> slotUnlock = new List<int> (new int[3]);
	public List<int> unlimitedLevels = new List<int> ();

	private static string Today () {
		return DateTime.Now.ToString ("yyyyMMdd");
	}

	public int GetActivePara (ActivePara para) {
		// Counts from an earlier day read as 0 without being cleared; they are reset only when
		// AddActivePara runs on a new day.
		return activeDay == Today () ? activeParas [(int)para] : 0;
	}

	public void AddActivePara (ActivePara para) {
		if (activeDay != Today ()) {
			activeDay = Today ();
			activeParas = new List<int> (new int[8]);
		}
		// Each increment is saved at once through RefreshBase.
		activeParas [(int)para]++;
		UserData.Instance.RefreshBase ();
	}

	public void UpdateSlotUnlock (int slot, int state) {
		// slot must lie within slotUnlock, which has three entries unless a save holds another
		// count.
		slotUnlock [slot] = state;
		UserData.Instance.RefreshBase ();
	}

	public void AddUnlimitedLevel (int level) {
		unlimitedLevels.Add (level);
		UserData.Instance.RefreshBase ();
	}
}

public class ExData1 {
	public int getChrGift;
	public bool isGoldVip;
	public bool hasGetVipRwd;
}

public class ExData2 {
	/// <summary>
	/// Five flags; GetPetRedPoint treats only the value 1 as set.
	/// </summary>
	public List<int> petRedPoint = new List<int> (new int[5]);

	public bool GetPetRedPoint (int index) {
		return petRedPoint [index] == 1;
	}

	public void SetPetRedPoint (int index, int value) {
		petRedPoint [index] = value;
		UserData.Instance.RefreshBase ();
	}
}

public class PetData {
	public int petid;
	public int count;
	public int level;
}

public class CharacterData {
	public PlayerCharacter characterID;
	public bool unlockCheck;
	public int level = 1;
}
