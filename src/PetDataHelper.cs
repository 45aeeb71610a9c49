/*
 * Holds the state of the pet merge bar as a lazily created singleton. It keeps five slots of
 * selected pet ids with per-slot counts, plus TmpPetItems, a working copy of the player's pets
 * whose counts shrink as pets are placed in slots. ResetPetSel and RecoverPetSel move a slot's
 * count back into or out of that copy. CheckIsValid gates the merge, and GetMergePet consumes the
 * selected pets from UserData, draws a result by weighted random choice over a rarity score, saves
 * it and clears the slots. The class also orders chip lists by whether they can be combined and
 * records per-category new-pet flags through UserData.exData2.
 */
using System.Collections.Generic;
using UnityEngine;

public class PetDataHelper
{
    /// <summary>
    /// Index of the slot being edited. It starts at -1, so it must be set to 0..4 before calling
    /// ResetPetSel or RecoverPetSel, which index the slot arrays with it.
    /// </summary>
    public int selIndex = -1;
    public int inputCnt = 1;

    public int[] selMergePets = new int[5] { -1, -1, -1, -1, -1 }; //合成栏中卡牌id = -1:空
    public int[] selMergePetsCnt = new int[5]; //记录每个空格选中卡牌数量
    /// <summary>
    /// Per-pet copies of inventory entries used while choosing. UpdateTmpPet fills it, and edits to
    /// it leave UserData.petItems unchanged.
    /// </summary>
    public Dictionary<int, PetData> TmpPetItems = new Dictionary<int, PetData>();
    public PetModel curPet;

    /// <summary>
    /// Five new-pet flags: indexes 0 to 3 are rate classes of pets with collect 0, and index 4
    /// covers all other pets.
    /// </summary>
    public bool[] PetNewAdd;  //宠物猎捕结算new
    private static PetDataHelper instance;
    private static System.Random backRnd = new System.Random();
	
    public static PetDataHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PetDataHelper();
            }
            return instance;
        }
    }
    /// <summary>
    /// Private, so the only instance comes from Instance. On first access it loads the five
    /// persisted flags, which requires UserData.Instance to be available.
    /// </summary>
    private PetDataHelper()
    {
        if(PetNewAdd == null)
        {
            PetNewAdd = new bool[5];
        }

        for(int i = 0; i < 5; i++)
        {
            PetNewAdd[i] = UserData.Instance.exData2.GetPetRedPoint(i);
        }
    }

    public int GetSelectPetCnt(int petId)
    {
        int totalCnt = 0;
        if (TmpPetItems.ContainsKey(petId))
            totalCnt = TmpPetItems[petId].count;
        return totalCnt;
    }

    //清除当前选中栏宠物
    public void ResetPetSel()
    {
        // Returns the slot's pets to the working copy; for example, a slot count of 2 with 3 left
        // in TmpPetItems makes 5.
        if (selMergePets[selIndex]!= -1 )
        {
            int petId = selMergePets[selIndex];
            if (TmpPetItems.ContainsKey(petId))
            {
                TmpPetItems[petId].count += selMergePetsCnt[selIndex];
            }
            else
            {
                // If the pet was fully taken out of the copy, a fresh entry is built from
                // UserData, and its count is then set to the slot count, 2 in the example. petId
                // must still exist in UserData.petItems.
                PetData petdata = new PetData();
                petdata.petid = UserData.Instance.petItems[petId].petid;
                petdata.count = UserData.Instance.petItems[petId].count;
                petdata.level = UserData.Instance.petItems[petId].level;
                TmpPetItems.Add(petId, petdata);
                TmpPetItems[petId].count = selMergePetsCnt[selIndex];
            }
        }
    }

    //恢复上次选中的栏宠物
    public void RecoverPetSel()
    {
        if (selMergePets[selIndex] != -1)
        {
            int petId = selMergePets[selIndex];
            if (TmpPetItems.ContainsKey(petId))
            {
                // Takes the slot's count back out, for example 5 - 2 = 3, and removes the entry
                // once it reaches zero or below.
                TmpPetItems[petId].count -= selMergePetsCnt[selIndex];
                if (TmpPetItems[petId].count <= 0)
                    TmpPetItems.Remove(petId);
            }
        }
    }

    //进行合成检查
    public bool CheckIsValid()
    {
        bool valid = false;
        int Cnt = 0;
        for (int i = 0; i < selMergePets.Length; i++)
        {
            if (selMergePets[i] != -1)
            {
                PetModel pet = PetManager.S.Get(selMergePets[i]);
                // Only pets whose collect is 0 count toward the minimum of two; other filled slots
                // do not.
                if (pet.collect == 0)
                    Cnt++;
            }
        }
        valid = Cnt < 2 ? false : true;
        if (!valid)
        {
            GameAlert.Show("合成至少需要两个宠物");
        }
        return valid;
    }
    
    //计算合成宠物，并返回宠物id
    public int GetMergePet()
    {
        // Rarity score. A collect-0 pet adds basicrare once; any other pet adds basicrare times
        // its slot count, so basicrare 3 with count 4 adds 12.
        int mergePetScore = 0;
        for (int i = 0; i < selMergePets.Length; i++)
        {
            if (selMergePets[i] != -1 )
            {
                PetModel pet = PetManager.S.Get(selMergePets[i]);
                //碎片合成宠物需要删除该碎片
                if (pet.collect == 0)
                {                    
                    // The whole entry is removed whatever its count.
                    UserData.Instance.petItems.Remove(pet.id);
                    mergePetScore += pet.basicrare;
                }
                //宠物合成需要减去相应数量的宠物
                else
                {
                    // Removes the entry when the slot uses all owned copies, otherwise lowers the
                    // count.
                    if (selMergePetsCnt[i] >= UserData.Instance.petItems[pet.id].count)
                    {
                        UserData.Instance.petItems.Remove(pet.id);
                    }
                    else
                    {
                        UserData.Instance.petItems[pet.id].count -= selMergePetsCnt[i];
                    }
                    mergePetScore += pet.basicrare * selMergePetsCnt[i];
                }
                UserData.Instance.RefreshPet();
            }
        }
        Dictionary<int, int> out_pet = new Dictionary<int, int>();
        int SumWeight = 0;

        // Builds a cumulative weight table over pets whose minrare..maxrare range contains the
        // score. For example, weights 3 and 5 give thresholds 3 and 8, with SumWeight 8.
        foreach (PetModel _pet in PetManager.S.dic.Values)
        {
            if (mergePetScore >= _pet.minrare && mergePetScore <= _pet.maxrare)
            {
                SumWeight += _pet.weight;
                out_pet.Add(_pet.id, SumWeight);
            }
        }
        // Rerolls while the result is already owned. If it is still owned after 8 rerolls (9 draws
        // in all), the collectid of the last result is used instead.
        cnt = 0;
        int out_id = RndGenPet(out_pet, SumWeight);
        while (UserData.Instance.petItems.ContainsKey(out_id))
        {
            cnt++;
            if (cnt > 8)
            {
                out_id = PetManager.S.Get(out_id).collectid;
                break;
            }
            out_id = RndGenPet(out_pet, SumWeight);
        }
        GlobalFunctions.SavePetsData (new int[]{out_id, out_id, out_id, out_id, out_id, out_id, out_id, out_id, out_id, out_id});
        // Slots are cleared only after the inventory has changed and the result is saved;
        // TmpPetItems is not rebuilt here.
        Reset();
        return out_id;
    }
    /// <summary>
    /// Reroll counter for GetMergePet, reset before each draw loop.
    /// </summary>
    int cnt = 0;
    //随机宠物池类
    public int RndGenPet(Dictionary<int, int> dic, int sumWeight)
    {
        int PetID = 0;//产出的碎片ID
        // Draws i in 1..sumWeight and returns the first key, in enumeration order, whose threshold
        // is at least i. With thresholds 3 and 8, i of 1..3 picks the first pet and 4..8 the
        // second. With an empty table and sumWeight 0, Next(1, 1) returns 1, no key matches, and 0
        // is returned.
        int i = backRnd.Next(1, sumWeight + 1);
        foreach (int k in dic.Keys)
        {
            if (i <= dic[k])
            {
                PetID = k;
                break;
            }
        }
        return PetID;
    }

    //重置合成列表
    public void Reset()
    {
        for (int i = 0; i < selMergePets.Length; i++)
        {
            selMergePets[i] = -1;
            selMergePetsCnt[i] = 0;
        }
    }

    public void UpdateTmpPet()
    {
        // Replaces the working copy with new PetData objects copied from UserData, so later edits
        // to the copy do not touch the real inventory.
        instance.TmpPetItems.Clear();
        foreach (int key in UserData.Instance.petItems.Keys)
        {
            PetData data = new PetData();
            data.petid = UserData.Instance.petItems[key].petid;
            data.level = UserData.Instance.petItems[key].level;
            data.count = UserData.Instance.petItems[key].count;
            Instance.TmpPetItems.Add(key, data);
        }
    }

    public bool IsChipsMerge(PetModel pet, bool isSelectPanel)
    {
        Dictionary<int, PetData> dic_pet;
        // The selection panel checks the working copy; otherwise the real inventory is used.
        if (isSelectPanel)
        {
            dic_pet = Instance.TmpPetItems;
        }
        else
        {
            dic_pet = UserData.Instance.petItems;
        }
        // pet.collect is the number of copies needed. The method returns true when the dictionary
        // holds at least that many and the pet's collectid is absent from it. For example, needing
        // 10, having 12, with collectid absent gives true.
        int neededChipsCnt = pet.collect;
        int havedChipsCnt = 0;

        if (dic_pet.ContainsKey(pet.id))
        {
            havedChipsCnt = dic_pet[pet.id].count;
        }

        if (!dic_pet.ContainsKey(PetManager.S.Get(pet.id).collectid) && havedChipsCnt >= neededChipsCnt)
        {
            return true;
        }

        return false;
    }

    public List<PetModel> SortChipList(List<PetModel> chipList)
    {
        List<PetModel> sortList = new List<PetModel>();
        List<PetModel> mergeList = new List<PetModel>();
        List<PetModel> unMergeList = new List<PetModel>();

        // Stable split: combinable chips come first, each group keeps its input order, and both
        // are judged against the real inventory.
        foreach (PetModel pet in chipList)
        {
            if (Instance.IsChipsMerge(pet, false))
            {
                mergeList.Add(pet);
            }
            else
            {
                unMergeList.Add(pet);
            }
        }

        sortList.AddRange(mergeList);
        sortList.AddRange(unMergeList);

        return sortList;
    }

    public void SetPetRedPoint(int petId)
    {
        PetModel pet = PetManager.S.Get(petId);
        // Collect-0 pets are flagged by rate: S sets 3, A sets 2, B sets 1, and anything else sets
        // 0. Other pets set 4. Each flag is set in memory and persisted through exData2.
        if(pet.collect == 0)
        {
            if(pet.rate == "S")
            {
                PetNewAdd[3] = true;
                UserData.Instance.exData2.SetPetRedPoint(3, 1);
            }
            else if(pet.rate == "A")
            {
                PetNewAdd[2] = true;
                UserData.Instance.exData2.SetPetRedPoint(2, 1);
            }
            else if(pet.rate == "B")
            {
                PetNewAdd[1] = true;
                UserData.Instance.exData2.SetPetRedPoint(1, 1);
            }
            else
            {
                PetNewAdd[0] = true;
                UserData.Instance.exData2.SetPetRedPoint(0, 1);
            }
        }
        else
        {
            PetNewAdd[4] = true;
            UserData.Instance.exData2.SetPetRedPoint(4, 1);
        }
    }

}
