/*
 * Checks single stage behaviours one by one: the area map, scene loads, stage pictures, the
 * memento box, the clear result panel, throws and their trajectory, rotation, timed destruction,
 * object toggles and the block editor. Each test starts a fresh install with Host.Start, adds the
 * components under test and either calls their methods directly or runs frames so that Start,
 * Update and coroutines act.
 */
using UnityEngine;
using Xunit;

public class StageTests
{
	[Fact]
	public void AreaMap_WolfIconAtProgressStage_EscapeGoesBackUnlessAnAdShows()
	{
		// With progressStage 2 the wolf icon takes the position of tr_pos[1], whose y is 6.
		Host.Start().progressStage = 2;
		Host.Add<PluginManager>();
		AreaSelectManager map = Host.AddHidden<AreaSelectManager>();
		map.WolfIconObj = new GameObject("Wolf");
		map.tr_pos = new[] { Host.Add<Transform>(), Host.Add<Transform>() };
		map.tr_pos[1].localPosition = new Vector3(5, 6, 0);
		map.gameObject.SetActive(true);
		EngineHost.Frame();
		Assert.Equal(6, map.WolfIconObj.transform.localPosition.y);

		GoodAD.Show();
		EngineHost.PressKey(KeyCode.Escape);
		// While the ad shows, Escape loads nothing, so the last level is still the Data scene's
		// "Register".
		EngineHost.Frame();
		Assert.Equal("Register", Host.Last);

		GoodAD.Close();
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frame();
		Assert.Equal("Menu", Host.Last);
	}

	[Fact]
	public void SceneLoads_StageThenTheAreaScene()
	{
		DataManager dm = Host.Start();
		dm.selectArea = 2;
		Host.Add<StageLoad>().SendMessage("LoadScene");
		// Area 2 loads "Stage" and then "Area2" after the start's "Register"; area 1 ends at
		// "Stage".
		Assert.Equal(new[] { "Register", "Stage", "Area2" }, EngineHost.loadedLevels);

		dm.selectArea = 1;
		Host.Add<StageLoad>().SendMessage("LoadScene");
		Assert.Equal("Stage", Host.Last);

		Host.Add<UILoadLevel>().LoadLevel();
		// Area 1 with the fresh install's stage gives "Stage1_1".
		Assert.Equal("Stage1_1", Host.Last);
	}

	[Fact]
	public void StagePictures_SetWhenFoundElseLeft()
	{
		DataManager dm = Host.Start();
		UITexture intro = Host.Add<UITexture>();
		intro.gameObject.AddComponent<GetIntroEndTexture>();
		UI2DSprite shot = Host.Add<UI2DSprite>();
		shot.gameObject.AddComponent<GetStageScreenShotTexture>();
		EngineHost.Frame();
		Assert.Equal("end_1_1", intro.mainTexture.name);
		// A fresh install's selection finds the picture "end_1_1" and the shot "s1_1".
		Assert.Equal("s1_1", shot.sprite2D.name);

		dm.selectArea = 2;
		UITexture none = Host.Add<UITexture>();
		none.gameObject.AddComponent<GetIntroEndTexture>();
		GetStageScreenShotTexture missing = Host.Add<GetStageScreenShotTexture>();
		UI2DSprite kept = missing.gameObject.AddComponent<UI2DSprite>();
		kept.sprite2D = shot.sprite2D;
		EngineHost.Frame();
		Assert.Same(shot.sprite2D, kept.sprite2D);
		// With area 2 nothing is found: the texture stays null and the sprite set beforehand is
		// left as it was.
		Assert.Null(none.mainTexture);
	}

	[Fact]
	public void MementoBox_CoinWhenTakenElseBox()
	{
		MementoBox Box()
		{
			MementoBox box = Host.Add<MementoBox>();
			box.objBox = new GameObject("Box");
			box.objCoin = new GameObject("Coin");
			EngineHost.Frame();
			return box;
		}

		DataManager dm = Host.Start();
		// The memento is marked on the stage selected now, so the box shows as a coin; selectStage
		// 1 points at a stage without it.
		dm.GetAreaStageData().memento = true;
		MementoBox box = Box();
		Assert.True(box.objCoin.activeSelf);
		Assert.False(box.objBox.activeSelf);

		dm.selectStage = 1;
		box = Box();
		Assert.False(box.objCoin.activeSelf);
		Assert.True(box.objBox.activeSelf);
	}

	[Fact]
	public void StageClear_ResultPanelShowsStarsTimePointsAndBest()
	{
		Host.Start().selectStage = 2;
		StageManager sm = Host.Add<StageManager>();
		sm.leftWolfs = 3; sm.leftWolfsPoint = 300; sm.second = 125.7f; sm.timePoint = 40;
		sm.stagePoint = 1000; sm.starPoint = 200; sm.memento = true; sm.boxPoint = 500; sm.clearPoint = 2040; sm.best = true;
		ResultClearPanel panel = Host.AddHidden<ResultClearPanel>();
		panel.spriteSstar = new[] { Host.Add<UISprite>(), Host.Add<UISprite>(), Host.Add<UISprite>(), Host.Add<UISprite>() };
		panel.labelWolfs = Host.Add<UILabel>(); panel.labelWolfPoint = Host.Add<UILabel>();
		panel.labelTime = Host.Add<UILabel>(); panel.labelTimePoint = Host.Add<UILabel>();
		panel.labelPoint = Host.Add<UILabel>(); panel.labelBoxPoint = Host.Add<UILabel>();
		panel.labelTotalPoint = Host.Add<UILabel>();
		Transform uiRoot = new GameObject("UI Root").transform;
		uiRoot.localScale = new Vector3(0.01f, 0.01f, 1);
		panel.labelTotalPoint.transform.parent = uiRoot;
		panel.labelTotalPoint.transform.localPosition = new Vector3(300, 10, 0);
		panel.objBast = new GameObject("Best");
		panel.objBast.transform.parent = uiRoot;
		panel.objBox = Host.Hidden("Box");
		panel.gameObject.SetActive(true);

		Assert.Equal(new[] { "ic_star1", "ic_star1", "ic_star1", "ic_star0" }, System.Array.ConvertAll(panel.spriteSstar, s => s.spriteName));
		Assert.Equal("3", panel.labelWolfs.text);
		// 125.7 s shows as 02:05: 2 minutes and 5 seconds, the fraction dropped.
		Assert.Equal("02:05", panel.labelTime.text);
		// 1200 is stagePoint 1000 plus starPoint 200.
		Assert.Equal("1200", panel.labelPoint.text);
		Assert.Equal("500", panel.labelBoxPoint.text);
		Assert.True(panel.objBox.activeSelf);
		Assert.Equal("2040", panel.labelTotalPoint.text);
		Assert.True(panel.objBast.activeSelf);
		// Best is placed at 300 - 4 × 20 - 20 = 200, left of the total label's x of 300.
		Assert.Equal(300 - 4 * 20 - 20, panel.objBast.transform.localPosition.x, 3);

		sm.memento = false;
		panel.gameObject.SetActive(false);
		// Hiding and showing the panel fills it again from the StageManager, now without the
		// memento.
		panel.gameObject.SetActive(true);
		Assert.Equal("0", panel.labelBoxPoint.text);
		Assert.False(panel.objBox.activeSelf);
	}

	[Fact]
	public void Throws_VelocityFromThePointsAndPower_GrandPaFalls()
	{
		Host.Start();
		BulletMove bullet = Host.Add<Rigidbody2D>().gameObject.AddComponent<BulletMove>();
		bullet.EndPos = new Vector3(1, 2, 0);
		bullet.ThrowBullet();
		// EndPos (1, 2) gives 20 times it, (20, 40).
		Assert.Equal(new Vector2(20, 40), bullet.GetComponent<Rigidbody2D>().velocity);

		RooBulletMove roo = Host.Add<Rigidbody2D>().gameObject.AddComponent<RooBulletMove>();
		roo.StartPos = new Vector3(1, 1, 0);
		roo.EndPos = new Vector3(3, 2, 0);
		roo.power = 0.5f;
		roo.ThrowBullet();
		// From (1, 1) to (3, 2) is (2, 1); times 20 and power 0.5 that is (20, 10).
		Assert.Equal(new Vector2(20, 10), roo.GetComponent<Rigidbody2D>().velocity);

		GrandPaBulletMove grandpa = Host.Add<Rigidbody2D>().gameObject.AddComponent<GrandPaBulletMove>();
		grandpa.EndPos = new Vector3(-1, 1, 0);
		grandpa.ThrowBullet();
		Rigidbody2D body = grandpa.GetComponent<Rigidbody2D>();
		Assert.Equal(new Vector2(-20, 20), body.velocity);
		grandpa.FallBullet();
		Assert.Equal(Vector2.zero, body.velocity);
		// Falling stops the throw and hands the body to gravity at scale 15.
		Assert.Equal(15, body.gravityScale);
	}

	[Fact]
	public void Trajectory_ThirtyPointsAlongTheThrow()
	{
		Host.Start();
		TrajectoryRenderer trajectory = Host.Add<TrajectoryRenderer>();
		trajectory.TrajectoryLineRenderer = Host.Add<LineRenderer>();
		trajectory.TrajectoryLineRenderer.enabled = false;
		trajectory.v1 = new Vector3(1, 0, 5);
		trajectory.v2 = new Vector3(2, 1, 5);
		trajectory.power = 1;
		trajectory.DisplayTrajectoryLineRenderer();

		Vector3[] p = trajectory.TrajectoryLineRenderer.positions;
		Assert.True(trajectory.TrajectoryLineRenderer.enabled);
		Assert.Equal(30, p.Length);
		// The first point is the start with z set to 1.
		Assert.Equal(new Vector3(1, 0, 1), p[0]);
		Assert.Equal(1 + 20 * 2.9f, p[29].x, 3);
		// Points are 0.1 s apart, so the 30th is at 2.9 s; v2 - v1 = (1, 1) times 20 and power 1
		// gives the velocity (20, 20), and the fall term is 9.81 t².
		Assert.Equal(20 * 2.9f - 9.81f * 2.9f * 2.9f, p[29].y, 3);
		Assert.Equal(1, p[29].z);
	}

	[Fact]
	public void CharacterUtil_RotatesAboutRotateObj()
	{
		Host.Start();
		CharacterUtil util = Host.Add<CharacterUtil>();
		util.transform.position = new Vector3(3, 1, 0);
		util.rotateObj = new GameObject("Pivot");
		util.rotateObj.transform.position = new Vector3(1, 1, 0);
		util.SendMessage("RotateAround", 90f);
		Assert.Equal(1, util.transform.position.x, 5);
		// Turning (3, 1) by 90 degrees about (1, 1) lands on (1, 3), so positive angles turn
		// counterclockwise.
		Assert.Equal(3, util.transform.position.y, 5);
	}

	[Fact]
	public void ObjectDestory_AfterDelayParticlesOrSound()
	{
		Host.Start();
		ObjectDestory timed = Host.Add<ObjectDestory>();
		timed.delay = 0.5f;
		EngineHost.Run(0.4);
		Assert.True(timed.gameObject != null);
		EngineHost.Run(0.2);
		// A destroyed object equals null, so this shows the delay of 0.5 s has passed.
		Assert.True(timed.gameObject == null);

		ObjectDestory particles = Host.Add<ObjectDestory>();
		particles.type = ObjectDestory.DESTORY_TYPE._PARTICLE;
		ParticleSystem ps = Host.Child(particles.gameObject).AddComponent<ParticleSystem>();
		ps.Play();
		EngineHost.Run(1);
		// SetLoop(false) turns off looping on the child particle system; the object waits until it
		// stops playing.
		particles.SetLoop(false);
		Assert.False(ps.loop);
		Assert.True(particles.gameObject != null);
		ps.Stop();
		EngineHost.Frame();
		Assert.True(particles.gameObject == null);

		ObjectDestory sound = Host.Add<ObjectDestory>();
		sound.type = ObjectDestory.DESTORY_TYPE._SOUND;
		AudioSource audio = Host.Child(sound.gameObject).AddComponent<AudioSource>();
		audio.Play();
		EngineHost.Run(1);
		Assert.True(sound.gameObject != null);
		audio.Stop();
		// As with particles, the object goes one frame after the child sound stops.
		EngineHost.Frame();
		Assert.True(sound.gameObject == null);
	}

	[Fact]
	public void ObjectActiveSortingLayerAndScreenResolution()
	{
		Host.Start();
		ObjectActive active = Host.AddHidden<ObjectActive>();
		active.objActive = new GameObject("Target");
		active.bactive = false;
		active.gameObject.SetActive(true);
		// With bactive false, showing the ObjectActive object hides its target.
		Assert.False(active.objActive.activeSelf);

		SetParticleSortingLayer layer = Host.Add<SetParticleSortingLayer>();
		layer.sortingLayerName = "Effect";
		layer.sortingOrder = 4;
		GameObject child = Host.Child(layer.gameObject);
		child.AddComponent<ParticleSystem>();
		Renderer renderer = child.AddComponent<Renderer>();

		Screen.width = 1280;
		Screen.height = 720;
		Screen.resolutions = new[] { new Resolution { width = 960, height = 576 }, new Resolution { width = 1280, height = 720 } };
		Host.Add<UIScreenResolution>();
		EngineHost.Frame();
		// The layer and order go to the renderer on the child that holds the particle system.
		Assert.Equal("Effect", renderer.sortingLayerName);
		Assert.Equal(4, renderer.sortingOrder);
		// Of the listed resolutions the first, 960 × 576, is set.
		Assert.Equal(960, Screen.width);
		Assert.Equal(576, Screen.height);
	}

	[Fact]
	public void BlockEditor_AddAndRemoveRecords()
	{
		Host.Start();
		BlockEditor editor = Host.Add<BlockEditor>();
		BlockData rock = new BlockData { selectedBlockType = BlockEditor.BLOCK_TYPE.ROCK };
		editor.AddBlockData(new BlockData());
		editor.AddBlockData(rock);
		editor.RemoveBlockData(0);
		Assert.Same(rock, Assert.Single(editor.listBlockData));
		// Removing a record leaves blockCount at the 2 added.
		Assert.Equal(2, editor.blockCount);
	}
}
