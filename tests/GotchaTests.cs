/*
 * Checks the gotcha screens: the item panel that sets the chance and the number of draws, the draw
 * panel that hands out puzzle pieces one click at a time, and two fades and a point counter. Stage
 * gives a fresh DataManager with chosen item counts and a StageManager medal. ItemPanel and Draw
 * build each panel hidden, fill its fields, show it and run one frame so its opening work is done.
 */
using UnityEngine;
using Xunit;

public class GotchaTests
{
	/// <summary>The gotcha item panel with its select and use screens, shown on the first frame.</summary>
	static GotchaItemPanel ItemPanel()
	{
		// Hidden while select and use are filled in, so OnEnable sees them when the panel is
		// shown.
		GotchaItemPanel panel = Host.AddHidden<GotchaItemPanel>("GotchaItemPanel");
		GotchaItemPanel._Select select = panel.select;
		select.gobj = new GameObject("Select");
		select.labelPercent = Host.Add<UILabel>(); select.labelAdd = Host.Add<UILabel>();
		select.spriteMedal = Host.Add<UISprite>();
		select.labelItem1 = Host.Add<UILabel>(); select.labelItem2 = Host.Add<UILabel>();
		select.ok = new GameObject("OK"); select.ok_hide = new GameObject("OKHide");
		GotchaItemPanel._Use use = panel.use;
		use.gobj = new GameObject("Use");
		use.toggleItem7 = Host.Add<Collider2D>().gameObject.AddComponent<UIToggle>();
		use.toggleItem7.eventReceiver = panel.gameObject;
		use.toggleItem7.functionName = "OnCheckItem_7";
		use.buttonItem8 = Host.Add<Collider2D>().gameObject.AddComponent<UIButton>();
		use.labelItem7 = Host.Add<UILabel>(); use.labelItem8 = Host.Add<UILabel>();
		use.objline = new GameObject("Line"); use.spriteNumber = Host.Add<UISprite>();
		use.ok = new GameObject("OK"); use.ok_hide = new GameObject("OKHide");
		panel.gameObject.SetActive(true);
		EngineHost.Frame();
		return panel;
	}

	static DataManager Stage(int medal, int item7, int item8)
	{
		DataManager dm = Host.Start();
		dm.items[7] = item7;
		dm.items[8] = item8;
		Host.Add<StageManager>().medal = medal;
		return dm;
	}

	[Fact]
	public void GotchaItemPanel_ChanceChoicesAndBuy()
	{
		DataManager dm = Stage(2, 2, 5);
		dm.selectStage = 6;
		GotchaItemPanel panel = ItemPanel();
		// Medal 2 on selectStage 6 gives 20%; medal 1 on the fresh stage gives 8% in the next
		// test.
		Assert.Equal(20, StageManager.Instance.gotchaPercent);
		Assert.Equal("20%", panel.select.labelAdd.text);
		Assert.Equal("ic_medal2", panel.select.spriteMedal.spriteName);
		Assert.True(panel.select.ok.activeSelf);

		panel.SendMessage("OK_Select");
		Assert.False(panel.select.gobj.activeSelf);
		panel.use.toggleItem7.isChecked = true;
		// Checking item 7 raises the draws from 1 to 3, and its label shows the 2 - 1 = 1 left.
		Assert.Equal(3, panel.gotchaCount);
		Assert.Equal("X1", panel.use.labelItem7.text);
		panel.OnCheckItem_8();
		panel.OnCheckItem_8();
		Assert.Equal("select_num_02", panel.use.spriteNumber.spriteName);
		// Two item 8 clicks choose 2 of the 5 owned, so the label shows 5 - 2 = 3 left.
		Assert.Equal("X3", panel.use.labelItem8.text);
		Assert.True(panel.use.ok.activeSelf);

		panel.Buy();
		// The purchase is saved: after a restart item 7 holds 1 and item 8 holds 3.
		Assert.Equal(1, Host.Restart().items[7]);
		Assert.Equal(3, DataManager.Instance.items[8]);
	}

	[Fact]
	public void GotchaItemPanel_BaseChanceAndItem8Caps()
	{
		Stage(1, 1, 2);
		GotchaItemPanel panel = ItemPanel();
		Assert.Equal(8, StageManager.Instance.gotchaPercent);
		panel.SendMessage("OK_Select");

		panel.OnCheckItem_8();
		panel.OnCheckItem_8();
		Assert.Equal(0, panel.use.item8count);
		Assert.False(panel.use.objline.activeSelf);

		panel.use.toggleItem7.isChecked = true;
		panel.OnCheckItem_8();
		panel.OnCheckItem_8();
		panel.OnCheckItem_8();
		// With 3 draws and 2 owned, three clicks come back to 0 and two more reach 2, so the
		// choice wraps after the 2 owned.
		Assert.Equal(0, panel.use.item8count);
		panel.OnCheckItem_8();
		panel.OnCheckItem_8();
		Assert.Equal(2, panel.use.item8count);

		panel.use.toggleItem7.isChecked = false;
		// Back to 1 draw, the item 8 choice drops from 2 to 1, and 2 - 1 = 1 is shown left.
		Assert.Equal(1, panel.use.item8count);
		Assert.Equal(1, panel.gotchaCount);
		Assert.Equal("X1", panel.use.labelItem8.text);
	}

	static GameObject Text(string name)
	{
		GameObject obj = Host.Hidden(name);
		Host.Child(obj).AddComponent<UILabel>();
		return obj;
	}

	static UIAtlas Atlas()
	{
		UIAtlas atlas = Host.Add<UIAtlas>();
		for (int row = 1; row < 5; row++)
			for (int id = 1; id < 16; id++)
				atlas.spriteList.Add(new UISpriteData { name = "1_" + row + "_" + id, width = row, height = id });
		return atlas;
	}

	/// <summary>The draw panel, opened for draws draws with item8 new-piece draws.</summary>
	static GotchaPanel Draw(int draws, int item8)
	{
		GotchaItemPanel items = Host.AddHidden<GotchaItemPanel>();
		items.gotchaCount = draws;
		items.use.item8count = item8;
		GotchaPanel panel = Host.AddHidden<GotchaPanel>("GotchaPanel");
		panel.puzzlePieceObj = Host.Add<UISprite>().gameObject;
		panel.newObj = Host.Hidden();
		panel.newTextObj = Text("New");
		panel.completeTextObj = Text("Complete");
		panel.alreadyTextObj = Text("Already");
		panel.rareObj = Host.Hidden();
		panel.effectStar = Host.Hidden();
		panel.result = Host.Hidden();
		panel.atlaPuzzle = Atlas();
		panel.atlaPuzzleGray = Atlas();
		panel.gameObject.SetActive(true);
		EngineHost.Frame();
		return panel;
	}

	[Fact]
	public void GotchaPanel_OnePiecePerClickThenTheResult()
	{
		DataManager dm = Stage(1, 0, 0);
		// With -1 the draws give normal "n_" pieces; 101 further down gives a rare "r_" one.
		StageManager.Instance.gotchaPercent = -1;
		GotchaPanel panel = Draw(2, 0);
		UISprite piece = panel.puzzlePieceObj.GetComponent<UISprite>();
		// The first piece is drawn on the opening frame: its name is recorded as gained and owned,
		// and the gray atlas shows it.
		Assert.Equal("n_" + piece.spriteName, dm.puzzleGainAreaStage);
		Assert.True(dm.puzzlePieceData[dm.puzzleGainAreaStage]);
		Assert.Same(panel.atlaPuzzleGray, piece.atlas);
		Assert.True(panel.newTextObj.activeSelf);
		Assert.False(panel.rareObj.activeSelf);

		EngineHost.ClickMouse();
		EngineHost.Frame();
		Assert.Equal("n_" + piece.spriteName, dm.puzzleGainAreaStage);
		Assert.False(panel.result.activeSelf);
		EngineHost.ClickMouse();
		EngineHost.Frame();
		// Each click draws the next piece; the click after the second of 2 draws shows the result
		// and hides the panel.
		Assert.True(panel.result.activeSelf);
		Assert.False(panel.gameObject.activeSelf);
		Assert.True(Host.Restart().puzzlePieceData[dm.puzzleGainAreaStage]);
	}

	[Fact]
	public void GotchaPanel_Item8CompleteAlreadyAndRare()
	{
		DataManager dm = Stage(1, 0, 0);
		StageManager.Instance.gotchaPercent = -1;
		for (int row = 1; row < 4; row++)
			for (int id = 1; id < 16; id++)
				dm.puzzlePieceData["n_1_" + row + "_" + id] = !(row == 2 && id > 6 && id < 10);
		GotchaPanel panel = Draw(3, 3);
		Assert.True(panel.newTextObj.activeSelf);
		for (int click = 0; click < 2; click++) { EngineHost.ClickMouse(); EngineHost.Frame(); }
		Assert.True(dm.puzzlePieceData["n_1_2_7"] && dm.puzzlePieceData["n_1_2_8"] && dm.puzzlePieceData["n_1_2_9"]);
		// With item 8 on all 3 draws, each draw takes one of the 3 missing pieces, and the last
		// completes the set.
		Assert.True(panel.completeTextObj.activeSelf);
		Assert.False(panel.newTextObj.activeSelf);

		panel = Draw(1, 0);
		Assert.True(panel.alreadyTextObj.activeSelf);
		Assert.False(panel.newObj.activeSelf);

		StageManager.Instance.gotchaPercent = 101;
		panel = Draw(1, 0);
		Assert.True(panel.rareObj.activeSelf);
		Assert.StartsWith("r_1_", dm.puzzleGainAreaStage);
		Assert.Same(panel.atlaPuzzle, panel.puzzlePieceObj.GetComponent<UISprite>().atlas);
	}

	[Fact]
	public void Fades_GotchaTitleFadesInAndBodyAniSendsDizzy()
	{
		Host.Start();
		GotchaAni ani = Host.Add<GotchaAni>();
		tk2dSprite title = Host.Add<tk2dSprite>();
		title.color = new Color(1, 1, 1, 0);
		ani.gotchaTitle = title.gameObject;
		ani.SendMessage("GotchaTitleFadeInAlpha");
		EngineHost.Run(0.1);
		// The fade takes 0.2 s, so alpha is halfway after 0.1 s.
		Assert.Equal(0.5f, title.color.a, 2);
		EngineHost.Run(0.1);
		Assert.Equal(1f, title.color.a);

		PlayMakerFSM fsm = Host.Add<PlayMakerFSM>("StageManager");
		fsm.gameObject.tag = "StageManager";
		ITweenUtil body = Host.Add<tk2dSprite>("BodyAni").gameObject.AddComponent<ITweenUtil>();
		ITweenUtil other = Host.Add<tk2dSprite>("Other").gameObject.AddComponent<ITweenUtil>();
		body.SendMessage("AlphaAni");
		other.SendMessage("AlphaAni");
		EngineHost.Run(0.5);
		Assert.Equal(0.5f, body.GetComponent<tk2dSprite>().color.a, 2);
		Assert.Empty(fsm.events);
		EngineHost.Run(0.5);
		Assert.Equal(0f, other.GetComponent<tk2dSprite>().color.a);
		// Both sprites fade to 0 over 1 s, but only the one on "BodyAni" sends its event to the
		// object tagged StageManager, once, when done.
		Assert.Equal(new[] { "Go Dizzy Complete" }, fsm.events);
	}

	[Fact]
	public void PointCounter_CountsToTheTargetOverTwoSeconds()
	{
		Host.Start();
		UILabel label = Host.Add<UILabel>();
		MyTweenPoint point = label.gameObject.AddComponent<MyTweenPoint>();
		EngineHost.Frame();
		Assert.Equal("0", label.text);
		point.SendMessage("SetPoint", 100);
		EngineHost.Run(1);
		// Counting 0 to 100 over two seconds reaches about half after one; the 0.02 s frames leave
		// it from 48 to 50.
		Assert.InRange(int.Parse(label.text), 48, 50);
		EngineHost.Run(1.1);
		Assert.Equal("100", label.text);
	}
}
