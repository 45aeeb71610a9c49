/*
 * Declares store and reward records as plain field structs, and numbers product bundles and item
 * kinds in ProductCode and ItemCode, each category in its own band of ten thousand.
 */
using UnityEngine;

public struct Product
{
	public string product_id;
	public string title;
	public string description;
	public int price_diamond;
	public int price_coin;
	public float price_cash;
}
	
public struct RewardData
{
	public string rewardID;
	public string itemID;
	public int   count;
	public System.DateTime date;
	public string title;
	public string description;
	public int limit;
	public bool received;
}
		
/// <summary>
/// Both code enums band by category, yet values need not line up: CREYONG_24 is 20003 while
/// ItemCode.CREYONG is 20001, and ITEM_BATON is 40005 while ItemCode.BATON is 40004.
/// </summary>
public enum ProductCode{
	DIAMOND_10 = 10001,
	DIAMOND_55 = 10002,
	DIAMOND_120 = 10003,
	DIAMOND_250 = 10004,
	DIAMOND_750 = 10005,

	DIAMOND_FREE_10 = 11001,
	DIAMOND_FREE_50 = 11002,

	CREYONG_5 = 20001,
	CREYONG_11 = 20002,
	CREYONG_24 = 20003,
	CREYONG_65 = 20004,
	CREYONG_150 = 20005,

	COIN_SET1 = 30001,
	COIN_SET2 = 30002,
	COIN_SET3 = 30003,
	COIN_SET4 = 30004,
	COIN_SET5 = 30005,

	ITEM_ACTIONMASK = 40001,
	ITEM_BURIBURI = 40002,
	ITEM_BARRIER = 40003,
	ITEM_RANDOM = 40004,
	ITEM_BATON = 40005,

	SLOT_2ND = 50001,
	SLOT_3RD = 50002,

	FRIEND_2ND = 60001,
	FRIEND_3RD = 60002,
}

public enum ItemCode{
	DIAMOND = 10001,
	DIAMOND_FREE = 10002,

	CREYONG = 20001,

	COIN = 30001,

	ACTION_MASK = 40001,
	BURIBURI = 40002,
	BARRIER = 40003,
	BATON = 40004,
	BATON2 = 40005,
	FRIEND_SLOT = 50001,
	FRIENDSHIP_PT = 60001,
	RANDOM_BOX = 90001,
}

public enum LevelMode{
	General = 0,
	Difficult,
}
