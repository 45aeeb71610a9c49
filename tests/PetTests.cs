/*
 * Tests the pet helper on the shared UserData: merge selection, moving counts between slots and
 * the temporary list, chip sorting and merge checks, and red-point flags.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Scene;

[Collection("Game")]
public class PetTests
{
	private static PetDataHelper Helper { get { return PetDataHelper.Instance; } }

	[Fact]
	public void AMergeNeedsTwoPetsConsumesThemAndAddsTenOfAPoolPet()
	{
		Helper.Reset();
		Helper.selMergePets[0] = 11;
		Helper.selMergePetsCnt[0] = 1;
		using (Printed printed = new Printed()) {
			// With only one pet selected, the merge is refused with an alert.
			Assert.False(Helper.CheckIsValid());
			Assert.Contains("[alert] 合成至少需要两个宠物", printed.Text);
		}

		UserData.Instance.petItems.Remove(11);
		UserData.Instance.petItems.Remove(12);
		GlobalFunctions.SavePetsData(new[] { 11, 12 });
		Helper.selMergePets[1] = 12;
		Helper.selMergePetsCnt[1] = 1;
		Assert.True(Helper.CheckIsValid());
		int pet = Helper.GetMergePet();
		Assert.Contains(pet, new[] { 11, 12 });
		Assert.Equal(10, UserData.Instance.petItems[pet].count);
		// 11 + 12 = 23, so 23 - pet is the other pet. The returned pet holds 10 and the other one
		// is gone.
		Assert.False(UserData.Instance.petItems.ContainsKey(23 - pet));
		// After the merge every slot is back to -1.
		Assert.Equal(-1, Helper.selMergePets.Max());
	}

	[Fact]
	public void ResetAndRecoverGiveBackAndTakeTheSlotCount()
	{
		Helper.selIndex = 0;
		Helper.selMergePets[0] = 114;
		Helper.selMergePetsCnt[0] = 2;
		Helper.TmpPetItems[114] = new PetData { petid = 114, count = 3 };
		Helper.ResetPetSel();
		// The slot's 2 go back to the temporary list: 3 + 2 = 5.
		Assert.Equal(5, Helper.GetSelectPetCnt(114));
		Helper.RecoverPetSel();
		Helper.RecoverPetSel();
		// Each recover takes the slot's 2 again, giving 5, 3, 1; the third recover removes the
		// entry.
		Assert.Equal(1, Helper.GetSelectPetCnt(114));
		Helper.RecoverPetSel();
		Assert.False(Helper.TmpPetItems.ContainsKey(114));
		Helper.Reset();
	}

	[Fact]
	public void ChipsMergeOnceEnoughAreOwnedAndTheirPetIsNotAndSortFirst()
	{
		UserData.Instance.petItems.Remove(11);
		UserData.Instance.petItems[111] = new PetData { petid = 111, count = 10 };
		UserData.Instance.petItems[112] = new PetData { petid = 112, count = 19 };
		List<PetModel> chips = new[] { 112, 111 }.Select(PetManager.S.Get).ToList();
		Assert.Equal(new[] { 111, 112 }, Helper.SortChipList(chips).Select(chip => chip.id));
		UserData.Instance.petItems[11] = new PetData { petid = 11, count = 1 };
		// Chip 111 still has its count of 10, yet once pet 11 is owned it is no longer reported as
		// mergeable.
		Assert.False(Helper.IsChipsMerge(PetManager.S.Get(111), false));
	}

	[Fact]
	public void RedPointsGoByRateAndChipsToTheLast()
	{
		foreach (int pet in new[] { 31, 14, 12, 11, 111 }) Helper.SetPetRedPoint(pet);
		Assert.Equal(5, Enumerable.Range(0, 5).Count(i => Helper.PetNewAdd[i] && UserData.Instance.exData2.GetPetRedPoint(i)));
		UserData.Instance.exData2.SetPetRedPoint(0, 0);
		Helper.SetPetRedPoint(14);
		// Pet 14 is marked again, but index 0 stays cleared, so pet 14 is not at index 0.
		Assert.False(UserData.Instance.exData2.GetPetRedPoint(0));
	}
}
