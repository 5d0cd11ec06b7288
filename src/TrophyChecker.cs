/*
 * Awards at most one trophy per check from counters in DataManager. TrophyChecking picks a trophy
 * id, and TrophyListCheck marks it earned and, only the first time, passes its reward row from _td
 * to PopRewardManager. Start publishes the instance as ShareInstance.
 */
using UnityEngine;
using table;

public class TrophyChecker : MonoBehaviour {

	public static TrophyChecker ShareInstance;

	public Entity_TrophyData _td;

	void Start () 
	{
		ShareInstance = this;
		DontDestroyOnLoad(this);
	}

	public void TrophyChecking()
	{
		int completeTrophyID = MenuTrophyChecker();

		if(completeTrophyID != -1)
		{
			TrophyListCheck(completeTrophyID);
		}
	}

	/// <summary>
	/// Returns the first match in a fixed order, and counters match only at exact values, so a
	/// purchase count of 100 gives 30 even if another counter also matches; -1 means none.
	/// </summary>
	public int MenuTrophyChecker()
	{
		switch(DataManager.Instance.itemPurchaseCount)
		{
			case 1:
				return 6;
			case 100:
				return 30;
			case 1000:
				return 35;
		}

		switch(DataManager.Instance.useHeartSuperModeCount)
		{
			case 1:
				return 9;
			case 10:
				return 33;
			case 100:
				return 38;
		}

		switch(DataManager.Instance.twitterToGoCount)
		{
			case 1:
				return 5;
			case 100:
				return 31;
			case 1000:
				return 36;
		}

		if(DataManager.Instance.onAd == false)
		{
			return 28;
		}

		return -1;
	}

	public void TrophyListCheck(int id)
	{
		Debug.Log("trophy Checker id = " + id);

		// Ids start at 1 and the saved flags start at 0, so id 6 reads trophyData[5].
		if(DataManager.Instance.trophyData[id-1] == false)
		{
			DataManager.Instance.SaveTrophyData((id-1), true);
			SearchTrophyRewardItem(id);
		}
	}

	public void SearchTrophyRewardItem(int completeId)
	{
		foreach(Entity_TrophyData.Param tp in _td.list)
		{
			if(completeId == tp.id)
			{
				PopRewardManager.ShareInstance.SetPopItems(tp.reward, tp.count, tp.title);
			}
		}
	}

	public string ReturnTropyRewardItem(int completeId)
	{
		string rewardAdd = string.Empty;

		foreach(Entity_TrophyData.Param tp in _td.list)
		{
			if(completeId == tp.id)
			{
				rewardAdd = tp.reward + "_" + tp.count;
				return rewardAdd;
			}
		}

		return rewardAdd;
	}

	public bool TrophyCompleteCheck(int trophyID)
	{
		return DataManager.Instance.trophyData[trophyID-1];
	}
}
