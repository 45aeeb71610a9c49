/// <summary>
/// Activity quest rows by id; ActiveUI shows each row and multiplies its point by the day's count.
/// </summary>
public class LivenessquestModel {
	public int id;
	public string name;
	public int maxnum;
	public int point;
	public ActiveStep step;
}

public class LivenessquestManager : DataTable<LivenessquestModel> {
	public static readonly LivenessquestManager S = new LivenessquestManager ();

	private LivenessquestManager () : base ("livenessquest") {
	}
}
