/// <summary>
/// Holds the channel data table's rows by id in one shared instance.
/// </summary>
public class ChannelModel {
	public int id;
	public string orderid;
	public string mm;
	public string mmbase;
}

public class ChannelManager : DataTable<ChannelModel> {
	public static readonly ChannelManager S = new ChannelManager ();

	private ChannelManager () : base ("channel") {
	}
}
