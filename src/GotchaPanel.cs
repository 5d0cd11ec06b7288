/*
 * Shows the puzzle pieces won from a draw, one per click, and records them in
 * DataManager.Instance.puzzlePieceData. On each enable it reads the draw count and item 8 count
 * from GotchaItemPanel._this. While item 8 is used, it lists the area's unowned normal and rare
 * pieces so those draws give new pieces. Click runs once on enable and on each mouse release; it
 * calls Init for each remaining draw, then hides this panel and shows result. Init rolls a normal
 * or rare piece, updates the sprite and message, marks the piece owned and saves.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GotchaPanel : MonoBehaviour {

	public GameObject puzzlePieceObj;
	public GameObject newObj;
	public GameObject newTextObj;
	public GameObject completeTextObj;
	public GameObject alreadyTextObj;
	public GameObject rareObj;
	public GameObject newpuzzleSound;
	public GameObject doublepuzzleSound;

	public GameObject effectStar;
	public GameObject result;

	public UIAtlas atlaPuzzle;
	public UIAtlas atlaPuzzleGray;

	int gotchaCount;
	
	int item8count;
	List< string > listNew = new List< string >();
	List< string > listNewR = new List< string >();
	
	bool start = false;

	// Use this for initialization
	void Start () 
	{
		start = true;

		OnEnable();
	}

	void OnEnable()
	{
		if( !start )
			return;

		// Draws are capped at 3, the largest gotchaCount the item panel sets.
		gotchaCount = Mathf.Min( 3, GotchaItemPanel._this.gotchaCount );
		item8count = GotchaItemPanel._this.use.item8count;

		effectStar.SetActive( gotchaCount > 0 || item8count > 0 );

		int area = DataManager.Instance.selectArea;

		listNew.Clear();
		listNewR.Clear();

		// Candidate lists are filled only when item 8 is used. Normal pieces cover rows 1 to 3 and
		// rare pieces rows 1 to 4, each with ids 1 to 15, keyed as area_row_id.
		if( item8count > 0 )
		{
			string sel = string.Empty;
			string sel2 = string.Empty;
			
			for( int a = 1; a < 4; a++ )
			{
				for( int b = 1; b < 16; b++ )
				{
					sel = string.Format("{0}_{1}_{2}", area, a, b);
					// Unlike the rare loop below, this read does not add a missing key first.
					if( !DataManager.Instance.puzzlePieceData[ "n_" + sel ] )
					{
						listNew.Add( sel );
					}
				}
			}
			
			for( int a = 1; a < 5; a++ )
			{
				for( int b = 1; b < 16; b++ )
				{
					sel = string.Format("{0}_{1}_{2}", area, a, b);
					sel2 = "r_" + sel;
					// A missing rare key is added as not owned and counts as a new piece.
					if( !DataManager.Instance.puzzlePieceData.ContainsKey( sel2 ) )
					{
						DataManager.Instance.puzzlePieceData.Add( sel2, false );
						listNewR.Add( sel );
					}
					else if( !DataManager.Instance.puzzlePieceData[ sel2 ] )
					{
						listNewR.Add( sel );
					}
				}
			}
		}

		Click();
	}

	// Update is called once per frame
	void Update () 
	{
		if( Input.GetMouseButtonUp(0) )
		{
			Click();
		}
	}

	void Click()
	{
		// Each click while draws remain uses one up. The sounds are switched off first so Init can
		// switch them on again for this draw.
		if( gotchaCount > 0 )
		{
			gotchaCount--;

			if( newpuzzleSound != null && newpuzzleSound.activeInHierarchy )
				newpuzzleSound.SetActive( false );

			if( doublepuzzleSound != null && doublepuzzleSound.activeInHierarchy )
				doublepuzzleSound.SetActive( false );
			
			Init();
		}
		else
		{
			// With no draws left, the panel closes itself and the result object is shown.
			this.gameObject.SetActive(false);
			result.SetActive(true);
		}
	}

	void Init()
	{
		string[] areaname = { "そよそよ草原",
		"つるつる雪原",
		"さらさら砂漠",
		"ごつごつ岩場",
		"きらきら海岸",
		"ゆるゆる湿地",
		"どろどろ沼地",
		"ぷんぷん火山",
		"からから高原" };

		// The area is clamped to 1 to 9, so areaname[area - 1] stays in range.
		int area = Mathf.Min( 9, Mathf.Max( 1, DataManager.Instance.selectArea ) );

		int row = 0;
		int id = 0;

		// Integer Random.Range excludes its upper bound, so row is 1 to 3 and id is 1 to 15.
		row = UnityEngine.Random.Range( 1, 4 );
		id = UnityEngine.Random.Range( 1, 16 );

		string kind = "n_";

		// The roll is 0 to 100 inclusive. At gotchaPercent 20 it is rare for 0 to 20, which is 21
		// of 101 outcomes. Rare pieces also allow row 4.
		if( StageManager.Instance.gotchaPercent >= UnityEngine.Random.Range( 0, 100 + 1 ) )
		{
			row = UnityEngine.Random.Range( 1, 5 );
			kind = "r_";
			rareObj.SetActive( true );

			if( newpuzzleSound!= null && !newpuzzleSound.activeInHierarchy )
				newpuzzleSound.SetActive( true );

		}
		else
		{
			rareObj.SetActive( false );
		}

		string obj = string.Format("{0}_{1}_{2}", area, row, id);

		// If the matching list is empty, the random row and id drawn above are used unchanged.
		// A picked piece leaves its list, so a later draw cannot pick it again.
		if( item8count > 0 )
		{
			if( kind.Equals("r_") )
			{
				if( listNewR.Count > 0 )
					obj = listNewR[ UnityEngine.Random.Range(0, listNewR.Count) ];
				listNewR.Remove( obj );
			}
			else
			{
				if(listNew.Count > 0)
					obj = listNew[ UnityEngine.Random.Range(0, listNew.Count) ];
				listNew.Remove( obj );
			}

			// Row and id are read back from the picked key so the message names the piece actually
			// given.
			string[] temp = obj.Split('_');
			if( temp.Length == 3 )
			{
				row = int.Parse( temp[1] );
				id = int.Parse( temp[2] );
			}
			item8count--;
		}

		UISprite uiSpr = puzzlePieceObj.GetComponent< UISprite >();
		// Rare pieces use atlaPuzzle and normal ones atlaPuzzleGray; the sprite then takes the
		// size of its atlas entry.
		uiSpr.atlas = kind.Equals("r_") ? atlaPuzzle : atlaPuzzleGray;
		uiSpr.spriteName = obj;
		UISpriteData data = uiSpr.atlas.GetSprite( obj );
		uiSpr.width = data.width;
		uiSpr.height = data.height;

		string sel = kind + obj;

		bool isAlready = false;

		if( !DataManager.Instance.puzzlePieceData.ContainsKey( sel ) )
		{
			DataManager.Instance.puzzlePieceData.Add( sel, false );
		}

		isAlready = DataManager.Instance.puzzlePieceData[ sel ];

		// An owned piece only shows the "already have" message, and no owned flag changes.
		if( isAlready )
		{
			newObj.SetActive( false );
			newTextObj.SetActive( false );
			completeTextObj.SetActive( false );

			alreadyTextObj.SetActive( true );
			
			alreadyTextObj.GetComponentInChildren<UILabel>().text = string.Format("残念...\n『{2}{0}』ピース{1}はもう持っているよ...\nまたチャレンジしてね！", row, id, areaname[ area - 1 ]);

			if( doublepuzzleSound != null )
				doublepuzzleSound.SetActive( true );
		}
		else
		{
			alreadyTextObj.SetActive( false );

			newObj.SetActive( true );

			if( newpuzzleSound!= null && !newpuzzleSound.activeInHierarchy )
				newpuzzleSound.SetActive( true );

			// Counts the owned pieces in the drawn row, including the new one. When all 15 are
			// owned, the complete message is shown instead of the new one.
			int count = 0;
			for( int a = 1; a < 16; a++ )
			{
				sel = kind + string.Format("{0}_{1}_{2}", area, row, a);
				if( !DataManager.Instance.puzzlePieceData.ContainsKey( sel ) )
				{
						DataManager.Instance.puzzlePieceData.Add( sel, false );
				}

				if( a == id )
				{
					DataManager.Instance.puzzlePieceData[ sel ] = true;
					count++;
				}
				else
				{
					bool isHave = DataManager.Instance.puzzlePieceData[ sel ];
					if( isHave )
					   count++;
				}
			}

			if( count < 15 )
			{
				completeTextObj.SetActive( false );
				newTextObj.SetActive( true );
				
				newTextObj.GetComponentInChildren<UILabel>().text = string.Format("NEW『{2}{0}』ピース{1}をGet！\n『おもいで』の『思い出パズル』で確認しよう！", row, id, areaname[ area - 1 ]);
			}
			else
			{
				newTextObj.SetActive( false );
				completeTextObj.SetActive( true );
				
				completeTextObj.GetComponentInChildren<UILabel>().text = string.Format("NEW『{2}{0}』ピース{1}をGet！\n{2}{0}』コンプリート！\n『おもいで』の『思い出パズル』で確認しよう！!", row, id, areaname[ area - 1 ]);
			}
		}

		// The loop above reuses sel, so the drawn piece's key is built again.
		DataManager.Instance.puzzleGainAreaStage = kind + obj;
		DataManager.Instance.SavePuzzlePieceData();
	}
}
