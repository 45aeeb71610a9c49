/// <summary>
/// Character rows from the character table, keyed by id, reached through the shared instance S.
/// </summary>
public class CharacterModel {
	public int id;
	public string desc;
	// "kind_amount", e.g. "dia_120".
	public string price;
	public int maxlevel;
}

public class CharacterManager : DataTable<CharacterModel> {
	public static readonly CharacterManager S = new CharacterManager ();

	private CharacterManager () : base ("character") {
	}
}
