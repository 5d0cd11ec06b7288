/*
 * Checks when trophies are met, what they pay, and how rewards are queued and shown. Rewards and
 * Met build their UI by hand, and Stage clears static stage results first; trophies are then met
 * by setting data fields directly. Trophy numbers are 1-based while trophyData counts from 0, so
 * trophy 28 is trophyData[27].
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TrophyTests
{
	/// <summary>The Menu scene's reward popup and shop.</summary>
	static PopRewardManager Rewards()
	{
		PopRewardManager rewards = Host.Add<PopRewardManager>("PopRewardManager");
		rewards._item = Resources.Load<Entity_Item>("Data/Entity_Item");
		rewards._popRewardObj = Host.Hidden("PopReward");
		PopItem item = Host.Add<PopItem>();
		item.spriteIcon = Host.Add<UISprite>();
		item.labelName = Host.Add<UILabel>();
		item.labelCount = Host.Add<UILabel>();
		item.labelTitle = Host.Add<UILabel>();
		rewards._popItem = item;
		rewards._sm = Host.Add<ShopManager>();
		rewards._sm.adOffItem = new GameObject("AdOff");
		return rewards;
	}

	[Fact]
	public void MenuTrophies_CounterOrAdsOffGivesTheTrophyOnce()
	{
		DataManager dm = Host.Start();
		PopRewardManager rewards = Rewards();
		TrophyChecker checker = TrophyChecker.ShareInstance;
		// One purchase meets trophy 6. Checking twice still pays its "7_2" reward once, leaving
		// items[6] at 2, not 4.
		dm.itemPurchaseCount = 1;
		checker.TrophyChecking();
		checker.TrophyChecking();
		Assert.True(Host.Restart().trophyData[5]);
		Assert.Equal(2, DataManager.Instance.items[6]);
		Assert.Equal("First Purchase", rewards._popItem.labelTitle.text);
		Assert.True(rewards._popRewardObj.activeSelf);

		dm = DataManager.Instance;
		rewards = Rewards();
		dm.itemPurchaseCount = 2;
		// Two purchases with ads off meet trophy 28, which is shown in the new popup. An
		// out-of-range trophy gives an empty reward string.
		dm.onAd = false;
		TrophyChecker.ShareInstance.TrophyChecking();
		Assert.True(dm.trophyData[27]);
		Assert.Equal("Star of the Wide Sky", rewards._popItem.labelTitle.text);

		Assert.Equal("7_2", TrophyChecker.ShareInstance.ReturnTropyRewardItem(6));
		Assert.Equal("", TrophyChecker.ShareInstance.ReturnTropyRewardItem(45));
		Assert.True(TrophyChecker.ShareInstance.TrophyCompleteCheck(28));
		Assert.False(TrophyChecker.ShareInstance.TrophyCompleteCheck(9));
	}

	[Fact]
	public void Rewards_SavedAsQueuedShownOneAtATime()
	{
		DataManager dm = Host.Start();
		PopRewardManager rewards = Rewards();
		PopItem item = rewards._popItem;
		// Item numbers are 1-based. Item 3 adds 5 to items[2], and item 11, the game-play set,
		// adds 2 to slots 0–4, so items[2] is 5 + 2 = 7.
		rewards.SetPopItems(3, 5);
		rewards.SetPopItems(11, 2, "Trophy");
		Assert.Equal(new[] { 2, 2, 7, 2, 2, 0, 0, 0, 0 }, Host.Restart().items);
		Assert.Equal("item_3", item.spriteIcon.spriteName);
		Assert.Equal("X5", item.labelCount.text);
		Assert.False(item.labelTitle.gameObject.activeSelf);

		// Both rewards were saved at once but show one per close, in order. Closing the last one
		// hides the popup and empties the queue.
		rewards.PopRewardClose();
		Assert.Equal("Game-play Set", item.labelName.text);
		Assert.Equal("Trophy", item.labelTitle.text);
		rewards.PopRewardClose();
		Assert.False(rewards._popRewardObj.activeSelf);
		Assert.Empty(rewards._itemBundleList);

		// Item 0 shows no count label. Item 10 turns ads off, hides the shop's ad-off entry, and
		// is saved.
		rewards.SetPopItems(0, 1);
		Assert.True(rewards._popRewardObj.activeSelf);
		Assert.False(item.labelCount.gameObject.activeSelf);
		rewards.PopRewardClose();
		rewards.SetPopItems(10, 1);
		Assert.False(DataManager.Instance.onAd);
		Assert.False(rewards._sm.adOffItem.activeSelf);
		Assert.Equal("item_10", item.spriteIcon.spriteName);
		Assert.False(Host.Restart().onAd);
	}

	TrophyPanel panel;

	/// <summary>Opens the stage's trophy panel, then OK until it closes; the trophies it showed.</summary>
	List<int> Met()
	{
		// The copy taken first lets only newly met trophies count, and adding 1 turns an index
		// into a trophy number.
		bool[] before = (bool[])DataManager.Instance.trophyData.Clone();
		panel = Host.AddHidden<TrophyPanel>("TrophyPanel");
		panel.labelTitle = Host.Add<UILabel>();
		panel.labelText = Host.Add<UILabel>();
		panel.spriteIcon = Host.Add<UISprite>();
		panel.labelCount = Host.Add<UILabel>();
		panel.text = Resources.Load<TextAsset>("Table/trophymsg");
		panel.gameObject.SetActive(true);
		EngineHost.Frame();
		while (panel.gameObject.activeSelf) panel.SendMessage("ClickOK");
		List<int> met = new List<int>();
		for (int i = 0; i < 44; i++)
			if (DataManager.Instance.trophyData[i] && !before[i]) met.Add(i + 1);
		return met;
	}

	static DataManager Stage()
	{
		DataManager dm = Host.Start();
		// These statics outlive a test, so each stage test starts from no medal, no failure and
		// zero counts.
		StageManager.s_medal = 0;
		StageManager.s_fail = false;
		StageManager.s_stageclearcount = 0;
		StageManager.s_clearpoint = 0;
		Host.Add<GoodADManager>();
		return dm;
	}

	[Fact]
	public void StageTrophies_ShownOnePerOkWithRewardAndAdOnClose()
	{
		DataManager dm = Stage();
		// Stage 1 cleared with 3 medals meets trophies 1 and 7. The panel ends on trophy 7, whose
		// item_8 icon matches the 3 added to items[7].
		dm.GetAreaStageData(1).clearCount = 1;
		StageManager.s_medal = 3;
		Assert.Equal(new[] { 1, 7 }, Met());
		Assert.Equal("Every Life Kept", panel.labelTitle.text);
		Assert.Equal("item_8", panel.spriteIcon.spriteName);
		Assert.Equal(2, Host.Restart().items[1]);
		Assert.Equal(3, DataManager.Instance.items[7]);
		Assert.True(DataManager.Instance.trophyData[6]);

		dm = Stage();
		dm.selectStage = 5;
		// With stage 5 selected, an ad shows after the panel closes only once more than 600 frames
		// have passed. None shows right after one closes, at stage 4 after 700 more frames, or
		// with ads off.
		DataManager.gameTime = 1;
		EngineHost.Frame(600);
		Assert.Empty(Met());
		Assert.False(GoodAD.isShowing);
		EngineHost.Frame(1);
		Met();
		Assert.True(GoodAD.isShowing);
		GoodAD.Close();
		Met();
		Assert.False(GoodAD.isShowing);
		dm.selectStage = 4;
		EngineHost.Frame(700);
		Met();
		Assert.False(GoodAD.isShowing);
		dm.selectStage = 5;
		dm.onAd = false;
		Met();
		Assert.False(GoodAD.isShowing);
	}

	[Fact]
	public void StageTrophies_MedalsMementosAndPuzzleSets()
	{
		DataManager dm = Stage();
		// Every memento in array_stage[0], plus medal 3 on the first five stages of
		// array_stage[2], meets trophies 13 and 15.
		foreach (StageData sd in dm.array_stage[0]) sd.memento = true;
		for (int i = 0; i < 5; i++) dm.array_stage[2][i].medal = 3;
		Assert.Equal(new[] { 13, 15 }, Met());

		dm.array_stage[1][0].memento = true;
		// row > 1 || id > 1 is false only at row 1, id 1, so 44 of 45 pieces are set. With the
		// memento above, that meets trophy 39, and the last piece meets trophy 40.
		for (int row = 1; row < 4; row++)
			for (int id = 1; id < 16; id++)
				dm.puzzlePieceData["n_1_" + row + "_" + id] = row > 1 || id > 1;
		Assert.Equal(new[] { 39 }, Met());
		dm.puzzlePieceData["n_1_1_1"] = true;
		Assert.Equal(new[] { 40 }, Met());
		// Nothing has changed since the last check, so no trophy is met twice.
		Assert.Empty(Met());
	}
}
