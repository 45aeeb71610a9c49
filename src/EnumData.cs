/*
 * Declares the shared enums, string-constant holders and small data structs for languages, stage
 * objects, characters, tasks, actions, tags, data slots, menu states and missions. Many enums set
 * explicit integers so that related kinds share a numeric band: coins from 100, score blocks from
 * 200, traps from 400, items from 500 and pets from 2001. Members without an initializer take the
 * previous value plus one. None of the types holds logic; the structs only carry fields or
 * compile-time constants.
 */
using UnityEngine;

/// <summary>
/// EN is pinned to 0 and the rest count on from it, so KO is 1, JA 2 and CH 3; a member inserted
/// before CH would shift CH's value.
/// </summary>
public enum Language{
	EN = 0,	// 미국 식 영어
	KO,		// 한국
	JA,		// 일본
	CH,		// 중국 간체
};

/// <summary>
/// Values are explicit and sparse, so casting an unlisted integer such as 105 still yields a
/// StageObjectType without error, and a switch over this type can receive values with no name.
/// </summary>
public enum StageObjectType{
	NONE = 0,
	NOTDESTROY = 1,
	
	// 동전
	COIN1 = 100,
	COIN3 = 101,
	COIN5 = 102,
	COIN15 = 103,
	COIN30 = 104,
	
	// small length score block
	SCORE1_1 = 200,
	SCORE1_2 = 201,
	SCORE1_3 = 202,
	SCORE1_4 = 203,
	SCORE1_5 = 204,
	SCORE1_6 = 205,
	SCORE1_7 = 206,
	SCORE1_8 = 207,
	SCORE1_9 = 208,
	SCORE1_10 = 209,
	
	// mid length score block
	SCORE3_1 = 210,
	SCORE3_2 = 211,
	SCORE3_3 = 212,
	SCORE3_4 = 213,
	SCORE3_5 = 214,
	SCORE3_6 = 215,
	SCORE3_7 = 216,
	SCORE3_8 = 217,
	SCORE3_9 = 218,
	SCORE3_10 = 219,
	
	// long length score block
	SCORE5_1 = 220,
	SCORE5_2 = 221,
	SCORE5_3 = 222,
	SCORE5_4 = 223,
	SCORE5_5 = 224,
	SCORE5_6 = 225,
	SCORE5_7 = 226,
	SCORE5_8 = 227,
	SCORE5_9 = 228,
	SCORE5_10 = 229,
	
	// very long length score block
	SCORE10_1 = 230,
	SCORE10_2 = 231,
	SCORE10_3 = 232,
	SCORE10_4 = 233,
	SCORE10_5 = 234,
	SCORE10_6 = 235,
	SCORE10_7 = 236,
	SCORE10_8 = 237,
	SCORE10_9 = 238,
	SCORE10_10 = 239,
	SCORE10_11 = 240,
	
	/// <summary>
	/// Letters run from LETTERB at 241 to LETTERU at 260, one value per letter and no LETTERA,
	/// directly after the eleven-member SCORE10 band ends at 240.
	/// </summary>
	LETTERB = 241,
	LETTERC = 242,
	LETTERD = 243,
	LETTERE = 244,
	LETTERF = 245,
	LETTERG = 246,
	LETTERH = 247,
	LETTERI = 248,
	LETTERJ = 249,
	LETTERK = 250,
	LETTERL = 251,
	LETTERM = 252,
	LETTERN = 253,
	LETTERO = 254,
	LETTERP = 255,
	LETTERQ = 256,
	LETTERR = 257,
	LETTERS = 258,
	LETTERT = 259,
	LETTERU = 260,
	
	// enemy
	ENEMY9 = 309,
	
	// 트랩
	TRAP1 = 400,
	TRAP2 = 401,
	TRAP3 = 402,
	TRAP4 = 403,
	TRAP_FLOAT = 404,
	TRAP_FIRE = 405,
	
	TRAP_JUMP = 410,
	TRAP_ELEC = 411,
	
	
	// 랜덤 아이템 박스
	RANDOM_ITEM = 500,
	
	// 각종 아이템
	ITEM_MAGNETIC = 501,
	ITEM_CLOUD = 502,
	ITEM_BARRIER = 503,
	ITEM_ACTION_MASK = 504,
	ITEM_HAMMER = 505,
	ITEM_ROBO = 506,
	
	ITEM_START_ACTION_300 = 507,		// 시작하고 300미터
	ITEM_START_ACTION_1000 = 508,		// 시작하고 1000미터
	ITEM_END_ACTION_300 = 509,		// 끝나기 300미터 전
	ITEM_END_ACTION_1000 = 510,		// 끝나기 1000미터 전
	ITEM_END_EXCHANGE = 511,		// 끝나기 500미터 전에 액션버튼으로 교체 가능
	
	ITEM_LUCK_POCKET = 512,		// 욕심주머니친구??
	ITEM_NO_CD = 513,				// 액션버튼 무한, 연속 사용 가능
	ITEM_BARRIER3 = 514,				// 3번에 걸쳐 살려줌
	
	/// <summary>
	/// These two come after the other items, so start-action values are not ordered by distance:
	/// 300 metres is 507, 500 is 515, 1000 is 508 and 2000 is 516.
	/// </summary>
	ITEM_START_ACTION_500 = 515,		// 시작하고 500미터
	ITEM_START_ACTION_2000 = 516,		// 시작하고 2000미터
	
	// 점프대
	TRAP_JUMP_PORTAL = 600,
	TRAP_JUMP_TO_WATER = 601,
	TRAP_FLY_TO_SPACE = 602,
	TRAP_FLY_TO_SPACE_BOSS = 603,

	TRAP_RAND_TO_HIGHOTHER = 610,
	TRAN_RAND_TO_LOWOTHER = 611,

	// 변화 늬우
	FIRE_TRAP = 700,
	SKY_TRAP1 = 701,
	SKY_TRAP2 = 702,
	TRIGGER_1 = 703,
	TRIGGER_2 = 704,
	MOTO_TRAP = 705,
	METEORITE_TRAP = 706,
	SKY_TRAP3 = 707,
	
	// Score
	ENERGY = 780,
	TICKET = 781,

	// 무한의 스테이지 아이템
	TERMINAL = 782,
	FLAG = 783,
	DIAMONG = 791,
	PETCHIP = 792,

	SKY_BLOCK = 800,
	
	// 튜토리얼
	TUTORIAL_POINT = 900,

	// bridge
    BRIDGE = 1000,

	/// <summary>
	/// Each pet value is 2000 plus the number in its name, for example PET13 is 2013 and PET66 is
	/// 2066.
	/// </summary>
	PET1 = 2001,
	PET2 = 2002,
	PET9 = 2009,
	PET13 = 2013,
	PET17 = 2017,
	PET27 = 2027,
	PET28 = 2028,
	PET33 = 2033,
	PET34 = 2034,
	PET35 = 2035,
	PET42 = 2042,
	PET46 = 2046,
	PET50 = 2050,
	PET60 = 2060,
	PET61 = 2061,
	PET66 = 2066,	
};

public enum StageType{
	NORMAL_STAGE,
	SPACE_STAGE,
	JUNGLE_STAGE,
	ICE_STAGE,
};

public enum TutorialButtonType{
	btnNone = 0,
	btnJump,
	btnAction,
}

public enum CharaType
{
	NONE_CHR_TYPE = 0,
	CHR_TYPE_SHIN = 1,
	CHR_TYPE_KAZAMA,
	CHR_TYPE_NENE,
	CHR_TYPE_HIMAWARI,
	CHR_TYPE_BOOCHAN,
	CHR_TYPE_MASAO
}

/// <summary>
/// Each character has its own hundred, with the CHR_Shin_ variants at 101 to 106. DataType repeats
/// these numbers, so a cast between the two enums pairs like-named entries: 300 is CHR_Nene here
/// and CHR_NENE there.
/// </summary>
public enum PlayerCharacter
{
	NONE = 0,
	CHR_DEFAULT = 100,
	CHR_Shin_Musasabi = 101,
	CHR_Shin_Usagi = 102,
	CHR_Shin_Penguin = 103,
	CHR_Shin_Kaeru = 104,
	CHR_Shin_Action = 105,
	CHR_Shin_Astronaut = 106,
	CHR_Kazama = 200,
	CHR_Nene = 300,
	CHR_Himawari = 400,
	CHR_Bochan = 500,
	CHR_Masao = 600,
}

/// <summary>
/// Starts at 1 with no zero member, so default(TaskType) is 0 and matches no name.
/// </summary>
public enum TaskType{
	LEVEL_PASS			= 1,
	LEVEL_STAR			= 2,
	ENDLESS_BUYITEM		= 3,
	ENDLESS_MONSTER		= 4,
	CHR_LVUP			= 5,
	ENDLESS_ITEM		= 6,
	LOTTERY_ACTIVE		= 7,
	ENDLESS_PASS		= 8,
	SCORE_ACC			= 9,
	LEVEL_MAPSTAR		= 10,
	CHR_BUY				= 11,
	
	ENDLESS_FEVER		= 12, 		
	ENDLESS_SPACE		= 13,
	ENDLESS_CANDY		= 14,
	ENDLESS_CAKE		= 15,				

	PET_GOLD			= 16,
	PET_DIA				= 17,
	PET_MERGE			= 18,
}

/// <summary>
/// Members count up from 0, so ACTION_START_1000 is 5 and ACTION_END_1000 is 8. The numbers are
/// positional and match neither the metres in each name nor the ITEM_ values in StageObjectType.
/// </summary>
public enum ActionType
{
	ACTION_ITEM = 0,
	ACTION_START_300,
	ACTION_START_400,
	ACTION_START_500,
	ACTION_START_800,
	ACTION_START_1000,
	ACTION_START_2000,
	ACTION_END_300,
	ACTION_END_1000,
}

public enum CertainType
{
	NORMAL = 0,
	ONCELOCK
}

public struct SoundID
{
	public const string SND_ACTION_MASK = "SND_ACTION_MASK";
}

public enum ChrSndType
{
	SND_START	= 0,
	SND_ATTACK	= 1,
	SND_DAMAGE	= 2,
	SND_INTRO	= 3,
};

public enum MESSAGE_TYPE {NONE, MESSAGES, FRIEND};

public enum BirdType{
	BIRD_SLIP = 0,
	BIRD_ROTATE
};

public enum PetLotteryType{
	GOLD1 = 0,
	GOLD10,
	DIA1,
	DIA10,
	MERGE,
	CHIP,
};
     
public enum ActiveType{
	DAYSIGN		= 1,
	BUYITEM 	= 2,
	LVUP		= 3,
	STAR3		= 4,
	SPECIAL		= 5,
	FRIEND		= 6,
	BUYCHR		= 7,
	RECORD		= 8,
	RIDE		= 9,
	PET			= 10,
	NONE		= 11,
};


/// <summary>
/// ActiveType, ActiveStep and ActivePara share member names but not numbering. FRIEND is 6 in the
/// first two but 4 in ActivePara, and NONE is 11 in ActiveType but 7 here, so a cast between them
/// does not keep the meaning.
/// </summary>
public enum ActiveStep{    
	DAYSIGN = 1,
	ENDLESSLEVEL,
	CHRLVUP,
	LEVELMAP,
	SPECIALLEVEL,    
	FRIEND,
	NONE,
};	
    
public enum ActivePara{
	LVUP = 0,
	BUYCHR,
	STAR3,
	SPECIAL,
	FRIEND,
	BUYITEM,
	RECORD,
	SIGN,
}	
	
	
public enum OpeningSceneEffect{    
	NONE,
	SCROLL_UP,
	BLINK,
	ROTATION
};

public struct Tags
{
	public const string NONE		= "";
	//! 유저를 의미하는 태그
	public const string PLAYER		= "Player";
	//! 게임에서 일정 y축 이하로 떨어지면 죽는 범위를 의미하는 태그
	public const string DEAD_ZONE	= "DeadZone";
	public const string ITEM		= "Item";
	public const string BLOCK		= "Block";
	public const string NOT_DESTROY	= "NotDestroy";
	public const string BG_MIDDLE	= "Middle";
	public const string TRIGGER		= "Trigger";
	public const string BRIDGE		= "Bridge";
	public const string CORE		= "Core";
	public const string Missile		= "Missile";
	public const string Gravity		= "Gravity";
	public const string Boss		= "Boss";
	public const string Pet			= "Pet";
}

public enum DataType
{
	//IDENTIFIER（データのバージョン情報）
	IDENTIFIER,
	
	//STD
	BASE,
	ITEM,
	LEVEL,
	EXTER,
	EXTER1,
	EXTER2,
	
	PET = 20,
	CHR_DEFAUT = 100,
	CHR_SHIN_MUSASABI = 101,
	CHR_SHIN_USAGI = 102,
	CHR_SHIN_PENGUIN = 103,
	CHR_SHIN_KAERU = 104,
	CHR_SHIN_ACTION = 105,
	CHR_SHIN_ASTRONAUT = 106,
	
	CHR_KAZAMA = 200,
	CHR_NENE = 300,
	CHR_HIMAWARI = 400,
	CHR_BOCHAN = 500,
	CHR_MASAO = 600,
}

public enum MainMenuState{
	BASE = 0,
	MAP,
	MAP_CHRSEL,
	MAP_READY,	
	READY_LEVEL,
	READY_ENDLESS,
	READY_ENDLESS_ITEMS,	
}

public enum GameMode{
	LevelModel = 0,
	EndlessMode
}

/// <summary>
/// Fields come in three numbered sets, prograssN beside missionN, plus one isSuccess flag. As a
/// struct holding struct fields, it is copied whole on assignment, so edits to a copy leave the
/// original unchanged.
/// </summary>
public struct CurrMission{
	public int prograss1;
	public int prograss2;
	public int prograss3;
	
	public MissionNode mission1;
	public MissionNode mission2;
	public MissionNode mission3;
	
	public bool isSuccess;
}

public struct MissionNode{
	public string type;
	public int count;
	public int characterId;
	public bool except;
}

public enum StageMode
{
	NORMAL = 0,
}

public enum SprintUIState
{
	SINGLE = 0,
	DOUBLE,
	EXCHANGE,
}

public enum GravityType
{
	NORMAL = 0,
	SPACE,
	WATER,
}
