/*
 * Holds the player's progress in one component that survives scene loads, and mirrors it to
 * PlayerPrefs as strings. Awake sets Instance, runs table.TableManager.Init and reads every key.
 * Start then loads Menu once the terms are agreed, and Register otherwise. Most public methods
 * change a field and call Save, which rewrites all keys and flushes them, so a field edited
 * directly is stored only when a later call reaches Save. Bools are stored as runs of '1' and '0',
 * one character each.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The player's data, kept across scenes. Awake loads every saved value from PlayerPrefs, and each
/// change is saved at once. Every saved value is a string under one of saveKeys, so a backup copies
/// those strings and a restore writes them back.
/// </summary>
public class DataManager : MonoBehaviour {

	public static DataManager Instance;

	/// <summary>Time.time of the last ad shown after a stage.</summary>
	public static float gameTime;

	/// <summary>
	/// Nine areas of ten stages give stage numbers 1 to 90. Load sizes array_stage by these two,
	/// and GetAreaStageData checks its range by them.
	/// </summary>
	const int AREA_COUNT = 9;
	const int STAGE_COUNT = 10;

	/// <summary>
	/// Must name every key Save writes, because ParseManager backs up and restores only these keys.
	/// </summary>
	public static readonly string[] saveKeys = { "useAgreement", "nickName", "progressStage", "items", "puzzlePieceData",
		"puzzleGainAreaStage", "options", "itemPurchaseCount", "useHeartSuperModeCount", "twitterToGoCount", "onAd",
		"preRegistration", "trophyData", "stageData" };

	public int progressStage;
	/// <summary>
	/// selectArea counts from 1 and selectStage from 0: area 2 with stage index 3 gives
	/// selectStageNumber (2 - 1) * 10 + 3 + 1 = 14.
	/// </summary>
	public int selectArea = 1;
	public int selectStage;

	/// <summary>1-based over all areas.</summary>
	public int selectStageNumber { get { return ( selectArea - 1 ) * STAGE_COUNT + selectStage + 1; } }

	/// <summary>
	/// Counts by slot: slot 5 is hearts and slots 0 to 4 are the game-play items. The length is
	/// whatever the saved string holds.
	/// </summary>
	public int[] items;
	public Dictionary<string, bool> puzzlePieceData;
	public string puzzleGainAreaStage;
	public string nickName;
	public Option options;
	public int itemPurchaseCount;
	public int useHeartSuperModeCount;
	public int twitterToGoCount;
	public bool onAd;
	public bool[] trophyData;
	public StageData[][] array_stage;

	bool useAgreement;
	bool preRegistration;

	void Awake () {
		Instance = this;
		DontDestroyOnLoad( this );
		table.TableManager.Init();
		Load();
	}

	void Start () {
		// Runs after Awake has loaded. On a first run useAgreement reads the default "0", so the
		// player goes to Register.
		Application.LoadLevel( useAgreement ? "Menu" : "Register" );
	}

	void Load () {
		useAgreement = Flags( PlayerPrefs.GetString( "useAgreement", "0" ) )[0];
		nickName = PlayerPrefs.GetString( "nickName", string.Empty );
		progressStage = int.Parse( PlayerPrefs.GetString( "progressStage", "1" ) );
		// Each comma-separated entry must parse as an int, or int.Parse throws and loading stops.
		items = Array.ConvertAll( PlayerPrefs.GetString( "items", "0,0,0,0,0,0,0,0,0" ).Split( ',' ), int.Parse );

		// Every normal piece of rows 1 to 3 has a key, because GotchaPanel reads them without
		// ContainsKey; only the owned pieces are saved.
		puzzlePieceData = new Dictionary<string, bool>();
		// Nine areas by rows 1 to 3 by ids 1 to 15 give 405 keys, from n_1_1_1 to n_9_3_15.
		for( int area = 1; area <= AREA_COUNT; area++ )
			for( int row = 1; row < 4; row++ )
				for( int id = 1; id < 16; id++ )
					puzzlePieceData[ string.Format( "n_{0}_{1}_{2}", area, row, id ) ] = false;
		// An empty saved string yields no keys. A saved key outside the defaults is still added as
		// true.
		foreach( string key in PlayerPrefs.GetString( "puzzlePieceData", string.Empty ).Split( new[] { ',' }, StringSplitOptions.RemoveEmptyEntries ) )
			puzzlePieceData[ key ] = true;
		puzzleGainAreaStage = PlayerPrefs.GetString( "puzzleGainAreaStage", string.Empty );

		// The default "111" turns sound, bgm and vibe on, in the same order Save writes them.
		bool[] option = Flags( PlayerPrefs.GetString( "options", "111" ) );
		options = new Option { sound = option[0], bgm = option[1], vibe = option[2] };

		itemPurchaseCount = int.Parse( PlayerPrefs.GetString( "itemPurchaseCount", "0" ) );
		useHeartSuperModeCount = int.Parse( PlayerPrefs.GetString( "useHeartSuperModeCount", "0" ) );
		twitterToGoCount = int.Parse( PlayerPrefs.GetString( "twitterToGoCount", "0" ) );
		onAd = Flags( PlayerPrefs.GetString( "onAd", "1" ) )[0];
		preRegistration = Flags( PlayerPrefs.GetString( "preRegistration", "0" ) )[0];
		// 44 trophies by default. The array's length follows the saved string, and that length
		// bounds SaveTrophyData's index.
		trophyData = Flags( PlayerPrefs.GetString( "trophyData", new string( '0', 44 ) ) );

		// A stage is "lock,memento,medal,clearPoint,clearCount,clearTime", the stages joined by ';'.
		string[] stages = PlayerPrefs.GetString( "stageData", string.Empty ).Split( ';' );
		array_stage = new StageData[ AREA_COUNT ][];
		for( int a = 0; a < AREA_COUNT; a++ )
		{
			array_stage[ a ] = new StageData[ STAGE_COUNT ];
			for( int s = 0; s < STAGE_COUNT; s++ )
			{
				StageData sd = array_stage[ a ][ s ] = new StageData( a + 1, s + 1 );
				// Stages are stored area by area, so area index 2, stage index 4 reads entry 24. A
				// missing or empty entry keeps the fresh StageData, which is what every stage gets
				// when nothing is saved.
				int n = a * STAGE_COUNT + s;
				if( n >= stages.Length || stages[ n ].Length == 0 )
					continue;
				string[] v = stages[ n ].Split( ',' );
				sd.stageLock = v[0] == "1";
				sd.memento = v[1] == "1";
				sd.medal = int.Parse( v[2] );
				sd.clearPoint = int.Parse( v[3] );
				sd.clearCount = int.Parse( v[4] );
				sd.clearTime = v[5];
			}
		}
	}

	/// <summary>
	/// Rewrites all fourteen keys whatever changed, then PlayerPrefs.Save flushes them to storage.
	/// </summary>
	void Save () {
		PlayerPrefs.SetString( "useAgreement", Flags( useAgreement ) );
		PlayerPrefs.SetString( "nickName", nickName );
		PlayerPrefs.SetString( "progressStage", progressStage.ToString() );
		PlayerPrefs.SetString( "items", string.Join( ",", items ) );

		// Only owned pieces are listed; Load rebuilds the unowned defaults as false.
		List<string> owned = new List<string>();
		foreach( KeyValuePair<string, bool> piece in puzzlePieceData )
			if( piece.Value )
				owned.Add( piece.Key );
		PlayerPrefs.SetString( "puzzlePieceData", string.Join( ",", owned ) );
		PlayerPrefs.SetString( "puzzleGainAreaStage", puzzleGainAreaStage );

		PlayerPrefs.SetString( "options", Flags( options.sound, options.bgm, options.vibe ) );
		PlayerPrefs.SetString( "itemPurchaseCount", itemPurchaseCount.ToString() );
		PlayerPrefs.SetString( "useHeartSuperModeCount", useHeartSuperModeCount.ToString() );
		PlayerPrefs.SetString( "twitterToGoCount", twitterToGoCount.ToString() );
		PlayerPrefs.SetString( "onAd", Flags( onAd ) );
		PlayerPrefs.SetString( "preRegistration", Flags( preRegistration ) );
		PlayerPrefs.SetString( "trophyData", Flags( trophyData ) );

		List<string> stages = new List<string>();
		foreach( StageData[] area in array_stage )
			foreach( StageData sd in area )
				stages.Add( string.Join( ",", Flags( sd.stageLock ), Flags( sd.memento ), sd.medal, sd.clearPoint, sd.clearCount, sd.clearTime ) );
		PlayerPrefs.SetString( "stageData", string.Join( ";", stages ) );

		PlayerPrefs.Save();
	}

	static string Flags( params bool[] flags ) {
		return new string( Array.ConvertAll( flags, f => f ? '1' : '0' ) );
	}

	static bool[] Flags( string text ) {
		return Array.ConvertAll( text.ToCharArray(), c => c == '1' );
	}

	public void SaveItemData () {
		Save();
	}

	/// <summary>
	/// slot must be an index of items; a negative count takes items away.
	/// </summary>
	public void SaveItemData ( int slot, int count ) {
		items[ slot ] += count;
		Save();
	}

	/// <summary>The game-play items are slots 0 to 4.</summary>
	public void SaveItemGamePlaySet ( int count ) {
		for( int i = 0; i < 5; i++ )
			items[ i ] += count;
		Save();
	}

	public void SaveItemAddAll ( int count ) {
		for( int i = 0; i < items.Length; i++ )
			items[ i ] += count;
		Save();
	}

	/// <summary>Hearts (slot 5) spent below zero are settled before a present adds to them.</summary>
	public void CheckPresentHeart () {
		// Does not call Save, so the zeroed count is stored only by the next save.
		if( items[ 5 ] < 0 )
			items[ 5 ] = 0;
	}

	public void SavePuzzlePieceData () {
		Save();
	}

	public void SaveTrophyData ( int index, bool value ) {
		trophyData[ index ] = value;
		Save();
	}

	public void SaveOptions () {
		Save();
	}

	public void ChangeNickname ( string name ) {
		nickName = name;
		Save();
	}

	public void SaveUseAgreement ( bool agree ) {
		useAgreement = agree;
		Save();
	}

	public void ConfirmPreRegistration () {
		preRegistration = true;
		Save();
	}

	public void BuyOffAd () {
		onAd = false;
		Save();
	}

	/// <summary>
	/// Clears storage only. The fields keep their values, and any later Save writes them all back.
	/// </summary>
	public void DeleteData () {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}

	public StageData GetAreaStageData () {
		return GetAreaStageData( selectStageNumber );
	}

	/// <summary>stageNumber is 1-based over all areas; null outside them.</summary>
	public StageData GetAreaStageData ( int stageNumber ) {
		// For example, 14 gives array_stage[1][3], 90 gives [8][9], and 0 or 91 gives null.
		if( stageNumber < 1 || stageNumber > AREA_COUNT * STAGE_COUNT )
			return null;
		return array_stage[ ( stageNumber - 1 ) / STAGE_COUNT ][ ( stageNumber - 1 ) % STAGE_COUNT ];
	}
}
