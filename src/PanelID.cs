/// <summary>
/// Panel ids are the names of the PanelManager's child panels; Notice_Store_Lack's strings match them.
/// </summary>
public struct PanelID
{
	/// <summary>
	/// Each value is the exact child name that PanelManager.Load and Example's scene use, so a
	/// change must be made in both.
	/// </summary>
	public const string NOTICE_STORE_LACK		= "Notice_Store_Lack";
	public const string POPUP_STORE_DIAMOND		= "Popup_Store_Diamond";
	public const string POPUP_STORE_COIN		= "Popup_Store_Coin";
	/// <summary>
	/// This value starts with Panel_, unlike the other POPUP_ ids; the child panel must carry this
	/// exact name.
	/// </summary>
	public const string POPUP_STORE_POWER		= "Panel_Store_Power";
	public const string POPUP_STORE_ENTRANCE	= "Popup_Store_Entrance";
	public const string PANEL_LEVEL_RWD			= "Panel_Level_Rwd";
	public const string GAME_PETRWD				= "Game_PetRwd";
	public const string PANEL_LEVEL_MAP			= "Panel_Level_Map";
	public const string PANEL_DAYSIGN			= "Panel_DaySign";
	public const string PANEL_ENDLESS			= "Panel_Endless";
	public const string PANEL_CULTURE			= "Panel_Culture";
	public const string PANEL_SPECIAL_LEVEL		= "Panel_Special_Level";
	public const string PANEL_FRIEND			= "Panel_Friend";
}
