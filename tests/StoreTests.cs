/*
 * Drives purchases through PayUtils and the native payment callbacks: spending diamonds, the
 * notice shown when diamonds run short and where its buttons lead, billing calls, and what each
 * paid item ID grants, shows and saves.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

[Collection("Game")]
public class StoreTests
{
	/// <summary>
	/// Sends OnClick to a button under the lack notice, as a tap would.
	/// </summary>
	private static void Click(string button) { Find("PanelManager/Notice_Store_Lack/" + button).SendMessage("OnClick"); }

	[Fact]
	public void TheLackNoticeClosesAndGoesToTheDiamondStoreFromTheCoinStoreOnly()
	{
		foreach (string button in new[] { "Btn_Close", "Btn_Cancel" }) {
			GlobalFunctions.LackDiamond();
			Click(button);
			Assert.False(Open(PanelID.NOTICE_STORE_LACK));
		}

		Base.sumDiamondNum = 0;
		PanelManager.S.Load(PanelID.POPUP_STORE_COIN, 5, false);
		// With 0 diamonds, the 10-diamond coin buy fails and opens the lack notice over the coin
		// store.
		PayUtils.Instance.buyCoin(10, 500);
		// Btn_GoStore then closes both the notice and the coin store and opens the diamond store.
		Click("Btn_GoStore");
		Assert.False(Open(PanelID.NOTICE_STORE_LACK));
		Assert.False(Open(PanelID.POPUP_STORE_COIN));
		Assert.True(Open(PanelID.POPUP_STORE_DIAMOND));

		PayUtils.Instance.buyDiamond(6, 66);
		// A closed payment center also opens the lack notice, but its Btn_GoStore only closes the
		// notice; the diamond store stays open.
		Native("DKOnPaymentCenterClosed", "closed");
		Click("Btn_GoStore");
		Assert.False(Open(PanelID.NOTICE_STORE_LACK));
		Assert.True(Open(PanelID.POPUP_STORE_DIAMOND));
		PanelManager.S.Remove(PanelID.POPUP_STORE_DIAMOND);
	}

	[Fact]
	public void DiamondsBuyCoinsCrayonsAndTicketsAndAreSaved()
	{
		Base.sumDiamondNum = 100;
		int coins = Base.coinNum, crayons = Base.crayonNum, tickets = Base.entrainceNum;
		PayUtils.Instance.buyCoin(10, 500);
		PayUtils.Instance.buyPower(20, 5);
		PayUtils.Instance.buyEntrance(30, 3);
		// 100 - 10 - 20 - 30 = 40, and each buy adds its amount.
		Assert.Equal(40, Base.sumDiamondNum);
		Assert.Equal(new[] { coins + 500, crayons + 5, tickets + 3 }, new[] { Base.coinNum, Base.crayonNum, Base.entrainceNum });
		// The BASE prefs already hold the new totals.
		Assert.Contains("\"sumDiamondNum\":40,\"coinNum\":" + Base.coinNum, PlayerPrefs.GetString("BASE"));
	}

	[Fact]
	public void TooFewDiamondsOpenTheLackNoticeCloseTheStoreAndTakeNothing()
	{
		Base.sumDiamondNum = 5;
		int crayons = Base.crayonNum;
		PanelManager.S.Load(PanelID.POPUP_STORE_POWER, 5, false);
		PayUtils.Instance.buyPower(10, 5);
		// 5 diamonds cannot pay 10, so both counts are unchanged.
		Assert.Equal(new[] { 5, crayons }, new[] { Base.sumDiamondNum, Base.crayonNum });
		Assert.True(Open(PanelID.NOTICE_STORE_LACK));
		Assert.False(Open(PanelID.POPUP_STORE_POWER));
		PanelManager.S.Remove(PanelID.NOTICE_STORE_LACK);
	}

	[Fact]
	public void BuyingDiamondsAsksTheBillingSideWhichAnswersUnpaid()
	{
		using (Printed printed = new Printed()) {
			string call = AndroidCalls(() => PayUtils.Instance.buyDiamond(6, 66)).Single();
			// The billing side gets the item as JSON with its ID, price and name, plus its MM pay
			// code.
			Assert.StartsWith("dkPayClicked({\"itemId\":\"1867\",\"itemPrice\":\"6\",\"itemName\":\"66钻石\"", call);
			Assert.Contains("\"itemMMId\":\"MM_PAYCODE_03\"", call);
			// The call comes back unpaid: an alert is printed and isPaying is false again.
			Assert.Contains("[alert] 支付失败", printed.Text);
		}
		Assert.False(PayUtils.Instance.isPaying);
	}

	[Fact]
	public void APaidDiamondItemAddsItsAmountLogsTheBuyAndClosesTheStore()
	{
		// The pending buy of 220 diamonds for 18 is the one that the success message settles.
		PayUtils.Instance.buyDiamond(18, 220);
		PanelManager.S.Load(PanelID.POPUP_STORE_DIAMOND, 5, false);
		int diamonds = Base.sumDiamondNum = 50;
		Native("DKOnPaymentSuccess", "{\"itemId\":\"1868\",\"orderId\":\"order7\",\"itemPrice\":\"18\"}");
		Assert.Equal(diamonds + 220, Base.sumDiamondNum);
		Assert.False(Open(PanelID.POPUP_STORE_DIAMOND));
		// The buy is logged with its order ID, payway baidu, and the diamonds before and after, 50
		// and 270.
		Assert.Contains("\"orderid\":\"order7\",\"payway\":\"baidu\"},\"a_rst\":[{\"obj\":\"Dmp:Money\",\"before\":\"" + diamonds
			+ "\", \"after\":\"" + (diamonds + 220) + "\"", Logs());
	}

	[Fact]
	public void GiftPacksGrantWhatTheyHold()
	{
		int diamonds = Base.sumDiamondNum, coins = Base.coinNum, tickets = Base.entrainceNum;
		int item508 = UserData.Instance.items.GetValueOrDefault(508);
		// Pack 5078 sets getSuperGift and adds 388 diamonds, 2800 coins and 10 of item 508.
		Native("DKOnPaymentSuccess", "{\"itemId\":\"5078\",\"orderId\":\"o1\",\"itemPrice\":\"30\"}");
		Assert.Equal(1, Base.getSuperGift);
		Assert.Equal(new[] { diamonds + 388, coins + 2800 }, new[] { Base.sumDiamondNum, Base.coinNum });
		Assert.Equal(item508 + 10, UserData.Instance.items[508]);

		Native("DKOnPaymentSuccess", "{\"itemId\":\"5079\",\"orderId\":\"o2\",\"itemPrice\":\"10\"}");
		// Pack 5079 sets getItemGift, adds 8 of item 508 (18 - 10) and removes the BannerItemUI
		// object.
		Assert.Equal(1, Base.getItemGift);
		Assert.Equal(item508 + 18, UserData.Instance.items[508]);
		Assert.Null(Find("BannerItemUI"));

		Native("DKOnPaymentSuccess", "{\"itemId\":\"5089\",\"orderId\":\"o3\",\"itemPrice\":\"20\"}");
		// Pack 5089 makes the user a gold VIP and adds 10 diamonds (398 - 388), 2000 coins (4800 -
		// 2800), 30 tickets and 5 of item 508 (23 - 18). The ITEM prefs save the result.
		Assert.True(UserData.Instance.exData1.isGoldVip);
		Assert.Equal(new[] { diamonds + 398, coins + 4800, tickets + 30 }, new[] { Base.sumDiamondNum, Base.coinNum, Base.entrainceNum });
		Assert.Equal(item508 + 23, UserData.Instance.items[508]);
		Assert.Contains("\"508\":" + (item508 + 23), PlayerPrefs.GetString("ITEM"));
	}

	[Fact]
	public void TheCharacterGiftUnlocksTheLockedOnesAndRefundsAnOwnedOne()
	{
		// Kazama is locked first, so pack 5083 has something to unlock.
		UserData.Instance.FindCharacter(PlayerCharacter.CHR_Kazama).unlockCheck = false;
		GameObject card = Find("Item6_kazama");
		card.SetActive(false);
		Native("DKOnPaymentSuccess", "{\"itemId\":\"5083\",\"orderId\":\"o10\",\"itemPrice\":\"10\"}");
		card.SetActive(true);
		Assert.True(UserData.Instance.FindCharacter(PlayerCharacter.CHR_Kazama).unlockCheck);
		Assert.Equal("风间", Label("PanelManager/" + PanelID.PANEL_LEVEL_RWD));
		int diamonds = Base.sumDiamondNum;
		using (Printed printed = new Printed()) {
			// Kazama is owned by now, so pack 5082 adds 120 diamonds instead and unlocks Nene and
			// Bochan, saving Bochan's flag to its prefs.
			Native("DKOnPaymentSuccess", "{\"itemId\":\"5082\",\"orderId\":\"o4\",\"itemPrice\":\"30\"}");
			Assert.Contains("[alert] 风间已购买, 你将获得120钻石", printed.Text);
		}
		Assert.Equal(diamonds + 120, Base.sumDiamondNum);
		Assert.True(UserData.Instance.FindCharacter(PlayerCharacter.CHR_Nene).unlockCheck);
		Assert.True(UserData.Instance.FindCharacter(PlayerCharacter.CHR_Bochan).unlockCheck);
		// Nene's card is marked as owned, the reward panel's label changes, and the limited-time
		// label drops the character gift.
		Assert.Equal("已拥有", Label("Item2_nene"));
		Assert.Equal("妮妮", Label("PanelManager/" + PanelID.PANEL_LEVEL_RWD));
		Assert.Contains("\"unlockCheck\":true", PlayerPrefs.GetString("CHR_BOCHAN"));
		Assert.DoesNotContain("角色礼包", Label("LimitTimePay_android"));
	}

	[Fact]
	public void TheLimitedAstronautUnlocksWithItsRewardAndTheSilverSlot()
	{
		Native("DKOnPaymentSuccess", "{\"itemId\":\"5088\",\"orderId\":\"o5\",\"itemPrice\":\"12\"}");
		Assert.True(UserData.Instance.FindCharacter(PlayerCharacter.CHR_Shin_Astronaut).unlockCheck);
		Assert.Equal("小新", Label("PanelManager/" + PanelID.PANEL_LEVEL_RWD));
		// Pack 5088 also unlocks slot 1 and removes its entry from the limited-time label.
		Assert.Equal(1, Base.slotUnlock[1]);
		Assert.DoesNotContain("宇航员", Label("LimitTimePay_android"));

		GameObject pay = Find("LimitTimePay_android");
		pay.SetActive(false);
		Base.slotUnlock[1] = 0;
		// Bought again with the offer object inactive and the slot reset, the pack still sets slot
		// 1.
		Native("DKOnPaymentSuccess", "{\"itemId\":\"5088\",\"orderId\":\"o11\",\"itemPrice\":\"12\"}");
		pay.SetActive(true);
		Assert.Equal(1, Base.slotUnlock[1]);
	}

	[Fact]
	public void ThePetPackAddsItsPetsAndShowsThem()
	{
		int pet14 = UserData.Instance.petItems.ContainsKey(14) ? UserData.Instance.petItems[14].count : 0;
		Native("DKOnPaymentSuccess", "{\"itemId\":\"5091\",\"orderId\":\"o6\",\"itemPrice\":\"6\"}");
		// Pack 5091 adds one pet 14 and pet 31, and the pet reward panel lists both IDs.
		Assert.Equal(pet14 + 1, UserData.Instance.petItems[14].count);
		Assert.True(UserData.Instance.petItems.ContainsKey(31));
		Assert.Equal("获得宠物 14,31", Label("PanelManager/" + PanelID.GAME_PETRWD));
	}

	[Fact]
	public void LevelUnlockOpensTheNextLevelAndMaxLevelRaisesTheShownCharacter()
	{
		PanelManager.S.Load(PanelID.PANEL_LEVEL_MAP, 5, false);
		// GoLevel gives the next level, which pack 2167 adds to unlimitedLevels.
		int next = PanelManager.S.Get(PanelID.PANEL_LEVEL_MAP).GetComponent<GameMap>().GoLevel();
		Native("DKOnPaymentSuccess", "{\"itemId\":\"2167\",\"orderId\":\"o8\",\"itemPrice\":\"2\"}");
		Assert.Contains(next, Base.unlimitedLevels);
		PanelManager.S.Remove(PanelID.PANEL_LEVEL_MAP);

		Find("MainMenu").GetComponent<MainMenu>().currChr = PlayerCharacter.CHR_Nene;
		Native("DKOnPaymentSuccess", "{\"itemId\":\"5085\",\"orderId\":\"o9\",\"itemPrice\":\"8\"}");
		// Pack 5085 raises MainMenu's current character, here Nene, to level 20, and the menu
		// label shows it.
		Assert.Equal(20, UserData.Instance.FindCharacter(PlayerCharacter.CHR_Nene).level);
		Assert.Equal("Lv.20", Label("MainMenu"));
	}

	[Fact]
	public void CancelledFailedAndClosedPaymentsEndPayingAndResumeTheGame()
	{
		// Each message ends the payment and restores timeScale from 0 to 1; only the closing of
		// the payment center opens the lack notice.
		foreach (string message in new[] { "DKOnPaymentCanceled", "DKOnPaymentFailed", "DKOnPaymentCenterClosed" }) {
			PayUtils.Instance.isPaying = true;
			Time.timeScale = 0;
			Native(message, "{}");
			Assert.False(PayUtils.Instance.isPaying);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(message == "DKOnPaymentCenterClosed", Open(PanelID.NOTICE_STORE_LACK));
		}
		PanelManager.S.Remove(PanelID.NOTICE_STORE_LACK);
	}

	[Fact]
	public void SdkInfoSetsThePayChannelAndLogsABadBaseFlag()
	{
		// isBase "true" parses to true, while the unparsable "yes" prints an error and leaves
		// isMMBase false.
		Native("sdkInfoRespond", "{\"payChannel\":\"mm\",\"payMode\":\"2\",\"isBase\":\"true\"}");
		Assert.Equal(new object[] { "mm", "2", true }, new object[] { GameApp.payChannel, GameApp.payMode, GameApp.isMMBase });
		using (Printed printed = new Printed()) {
			Native("sdkInfoRespond", "{\"payChannel\":\"dx\",\"payMode\":\"1\",\"isBase\":\"yes\"}");
			Assert.Contains("try parse isBase errorr!", printed.Text);
		}
		Assert.False(GameApp.isMMBase);
	}
}
