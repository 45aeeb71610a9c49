/// <summary>
/// A pet has collect 0 and its chip as collectid; a chip has the chips needed as collect and its pet
/// as collectid.
/// </summary>
public class PetModel {
	public int id;
	public int collect;
	public int collectid;
	public int basicrare;
	public int minrare;
	public int maxrare;
	public int weight;
	public string rate;
}

public class PetManager : DataTable<PetModel> {
	public static readonly PetManager S = new PetManager ();

	private PetManager () : base ("pet") {
	}

	public PetModel Get (int id) {
		return dic [id];
	}
}
