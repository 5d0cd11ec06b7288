/*
 * Shows newly earned trophies one at a time and grants their rewards. After Start has run, each
 * enable loads the tab-separated title and text lines into static arrays shared by every instance.
 * It then reads reward data from a TrophyChecker object in the scene and queues each index 0–39
 * not yet set in DataManager.trophyData whose condition GetCheckTrophyID passes. UpdateUI takes
 * one index off the queue, fills the labels and icon, and TrophyItemSave records the trophy and
 * grants its reward. ClickOK shows the next queued trophy, and the panel deactivates itself once
 * the queue is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrophyPanel : MonoBehaviour {
	public UILabel			labelTitle;
	public UILabel			labelText;
	public UISprite			spriteIcon;
	public UILabel			labelCount;
	
	public TextAsset		text;				
    public GameObject       objBox;

	/// <summary>
	/// Filled once and kept across instances, indexed by the file's 1-based id minus one.
	/// </summary>
	static string[]			strTitle = null;
	static string[]			strText = null;
	Entity_TrophyData.Param[]	param;

	[HideInInspector]
	public  bool usetime;
	[HideInInspector]
	public  int wolfcount;
	
	/// <summary>
	/// 0-based trophy indexes waiting to be shown.
	/// </summary>
	Queue<int>				list = new Queue<int>();

    /// <summary>
    /// Unity calls OnEnable before Start on the first activation, so that call returns early and
    /// Start calls OnEnable itself; later enables run it directly.
    /// </summary>
    bool bstart;
    void Start()
    {
        bstart = true;
        OnEnable();
    }
	void OnEnable () 
	{
        if (!bstart)
            return;
		// 아이템 텍스트
		if( (strTitle == null) || (strTitle.Length == 0))
		{
			// Each line is "id<TAB>title<TAB>text" with a 1-based id, so "3\tA\tB" fills slot 2.
			// Lines with fewer than three columns, such as an empty last line, are skipped. The
			// arrays are sized by line count, so ids must not exceed it. int.Parse throws on a
			// non-numeric id.
			string[] line = text.text.Split('\n');
			strTitle = new string[line.Length];
			strText = new string[line.Length];
			foreach( string s in line)
			{
				string[] column = s.Split('\t');
				if( (column != null) && (column.Length >= 3))
				{
					int id = int.Parse( column[0]);
					strTitle[id-1] = column[1];
					strText[id-1] = column[2];
				}
			}
		}
		
		// 리워드 정보
		GameObject go = GameObject.Find( "TrophyChecker");
		// If the object or its _td is missing, param and the queue are not rebuilt and keep their
		// previous contents.
		TrophyChecker tc = (go == null) ? null : go.GetComponent<TrophyChecker>();
		Entity_TrophyData td = (tc == null) ? null : tc._td;
		
		if( td != null)
		{
			// The param index must match the trophy index, since UpdateUI reads param[id] for the
			// same id used for strTitle.
			param = td.list.ToArray();
		
			CheckTrophy();
		}
		
		// 보일지 판단
		if( list.Count > 0)
		{
            // The box is switched on only when there is something to show.
            if (objBox != null) objBox.SetActive(true);
			UpdateUI();
		}
		else
			gameObject.SetActive( false);
	}
	
    void OnDisable()
    {
        // With ads on and a stage number above 5, an ad shows at most once per ten minutes:
        // gameTime holds the Time.time of the last ad, so an ad at 100 s allows the next only
        // after 700 s.
        if (DataManager.Instance.onAd && DataManager.Instance.selectStageNumber > 5)
        {
            if( DataManager.gameTime + 10 *60 < Time.time)
            {
                DataManager.gameTime = Time.time;
                GoodADManager.Instance.ShowGoodAD();
            }
            else
                gameObject.SetActive(false);
        }
    }

	
	void UpdateUI()
	{
		// Callers check that the queue is not empty first, since Dequeue throws on an empty queue.
		int id = list.Dequeue();

		string title		= strTitle[id];
		string text			= strText[id];
		
		if( labelTitle != null)
			labelTitle.text = title;
		
		if( labelText != null)
			labelText.text = text;

		// A reward code of 7 gives the sprite name "item_7".
		string icon			= "item_" + param[id].reward;
		string count		= param[id].count.ToString();

		spriteIcon.spriteName 	= icon;
		labelCount.text 		= count;
		
		// The trophy is saved and rewarded when it is shown, not when OK is pressed.
		TrophyItemSave( id);
	}
	
	void ClickOK()
	{
		if( list.Count > 0)
			UpdateUI();
		else	
			gameObject.SetActive( false);
	}
	
	void CheckTrophy()
	{
		// A fresh queue drops any trophies from an earlier pass that were not yet shown.
		list = new Queue<int>();
		
		for( int i = 0; i < 40; i++)
		{
			if( DataManager.Instance.trophyData[i])
				continue;

			if( GetCheckTrophyID( i))
				list.Enqueue( i);
		}
	}
	
	void TrophyItemSave( int id)
	{
		// Indexes of 40 and above are neither recorded nor rewarded.
		if( id >= 40)
			return;
		
		DataManager.Instance.trophyData[id] = true;
		DataManager.Instance.SaveTrophyData( id, DataManager.Instance.trophyData[id]);
		
		int ID 		= param[id].reward;
		int count 	= param[id].count;
		
		// Codes 1–9 save count into item slot code − 1, so code 4 saves into slot 3. Code 6 also
		// calls CheckPresentHeart first. Code 11 adds count to all items. Code 0, code 10 and
		// unknown codes grant nothing.
		switch( ID)
		{
		case 0: 	/* 우쭈쭈 */ 		break;						//  NOT USED
		case 1: 	/* 물총 */ 			DataManager.Instance.SaveItemData( 0, count); break;
		case 2: 	/* 팩션 */ 			DataManager.Instance.SaveItemData( 1, count); break;
		case 3: 	/* 헤어드라이 */ 	   	DataManager.Instance.SaveItemData( 2, count); break;
		case 4: 	/* 피넛버터 */ 	   	DataManager.Instance.SaveItemData( 3, count); break;
		case 5: 	/* 다이빙 */ 		   	DataManager.Instance.SaveItemData( 4, 	count); break;
		case 6: 	/* 하트 */ 			DataManager.Instance.CheckPresentHeart(); 
											DataManager.Instance.SaveItemData( 5, 	count); break;
		case 7: 	/* 코인 */ 			DataManager.Instance.SaveItemData( 6, count); break;
		case 8: 	/* 별 */ 			DataManager.Instance.SaveItemData( 7, count); break;
		case 9: 	/* 코인업그레이드 */ 	DataManager.Instance.SaveItemData( 8, count); break;
		case 10: 	/* 못먹는회초리 */	return;						//  NOT USED
		case 11: 	/* 모든아이템 */		DataManager.Instance.SaveItemAddAll( count);	break;
		default: break;
		}
	}
	
	// 메달 번호와 클리어 조건이 다르다.
	bool GetCheckTrophyID( int id)
	{
		// id is 0-based and ID is the 1-based trophy number. Numbers with no case, or with an
		// empty case, return false.
		bool	rt = false;
		
		int ID = id + 1;
		
		switch( ID)
		{
		case 1: 	/* 첫 클리어 */
			StageData sd = DataManager.Instance.GetAreaStageData( 1);
			if( (sd != null) && (sd.clearCount > 0)) rt = true;
			break;
		case 2: 	/* 놀라울만큼 빨라! */
			if( usetime) rt = true;
			break;								
		case 7: 	/* 목숨 끝까지 사수! */
			if( StageManager.s_medal == 3) rt = true;
			break;								
		case 9: 	/* 모든 트로피 획득 */
            // Passes the 1-based number on to TrophyChecker.
            if (TrophyChecker.ShareInstance.TrophyCompleteCheck(id + 1))
                rt = true;
            break;
		case 10: 	/* 전멸 당하다! */
			if( StageManager.s_fail) rt = true;
			break;								
		case 12: 	/* 다같이 돌자 늑대야! */
			if( wolfcount == 1) rt = true;
			break;								
		case 13: 	/* 나는야 메달왕! */
			StageData[][]					stage = DataManager.Instance.array_stage;
			int cnt = 0;
			// Counts 3-medal stages over all areas. The outer loop stops after the first area that
			// brings the total to 5.
			for( int i = 0; i < stage.Length; i++)
			{
				for( int j = 0; j < stage[i].Length; j++)
				{
					if( stage[i][j].medal == 3)
						cnt++;				
				}
				if( cnt >= 5)
					break;
			}
			if( cnt >= 5)	rt = true;
			break;								
		case 14: 	/* 점수의 신 */
			if(StageManager.s_stageclearcount >= 5)
				rt = true;
			break;								
		case 15: 	/* 후텁지근 사막엔 내가 없는 곳이 없다! */
			// Needs a memento in every stage of area 0. Cases 16 and 17 do the same for areas 2
			// and 1. An area with no stages passes, since 0 >= 0.
			StageData[][]					stage15 = DataManager.Instance.array_stage;
			cnt = 0;
			for( int j = 0; j < stage15[0].Length; j++)
			{
				if( stage15[0][j].memento)
					cnt++;				
			}
			if( cnt >= stage15[0].Length)
				rt = true;									
			break;								
		case 16: 	/* 보스 초대장 - 동안 */
			StageData[][]					stage16 = DataManager.Instance.array_stage;
			cnt = 0;
			for( int j = 0; j < stage16[2].Length; j++)
			{
				if( stage16[2][j].memento)
					cnt++;				
			}
			if( cnt >= stage16[2].Length)
				rt = true;									
			break;								
		case 17: 	/* 보스 초대장 - 초원 */
			StageData[][]					stage17 = DataManager.Instance.array_stage;
			cnt = 0;
			for( int j = 0; j < stage17[1].Length; j++)
			{
				if( stage17[1][j].memento)
					cnt++;				
			}
			if( cnt >= stage17[1].Length)
				rt = true;									
			break;								
		case 18: 	/* 별의 순수한 마음 - 사막 */
			// Cases 18–20 need a 3-medal result on every stage of areas 0, 2 and 1.
			StageData[][]					stage18 = DataManager.Instance.array_stage;
			cnt = 0;
			for( int j = 0; j < stage18[0].Length; j++)
			{
				if( stage18[0][j].medal == 3)
					cnt++;				
			}
			if( cnt >= stage18[0].Length)
				rt = true;									
			break;								
		case 19: 	/* 별의 순수한 마음 - 동안 */
			StageData[][]					stage19 = DataManager.Instance.array_stage;
			cnt = 0;
			for( int j = 0; j < stage19[2].Length; j++)
			{
				if( stage19[2][j].medal == 3)
					cnt++;				
			}
			if( cnt >= stage19[2].Length)
				rt = true;									
			break;								
		case 20: 	/* 별의 순수한 마음 - 초원  */
			StageData[][]					stage20 = DataManager.Instance.array_stage;
			cnt = 0;
			for( int j = 0; j < stage20[1].Length; j++)
			{
				if( stage20[1][j].medal == 3)
					cnt++;				
			}
			if( cnt >= stage20[1].Length)
				rt = true;									
			break;								
		case 21: 	/* 별의 순수한 마음 - 십중대 */
			StageData[][]					stage21 = DataManager.Instance.array_stage;
			cnt = 0;
			// Cases 21–23 use the same count across all areas, with thresholds of 10, 20 and 30.
			for( int i = 0; i < stage21.Length; i++)
			{
				for( int j = 0; j < stage21[i].Length; j++)
				{
					if( stage21[i][j].medal == 3)
						cnt++;				
				}
				if( cnt >= 10)
					break;
			}
			if( cnt >= 10)	rt = true;
			break;								
		case 22: 	/* 별의 순수한 마음 - 스무중대 */
			StageData[][]					stage22 = DataManager.Instance.array_stage;
			cnt = 0;
			for( int i = 0; i < stage22.Length; i++)
			{
				for( int j = 0; j < stage22[i].Length; j++)
				{
					if( stage22[i][j].medal == 3)
						cnt++;				
				}
				if( cnt >= 20)
					break;
			}
			if( cnt >= 20)	rt = true;
			break;								
		case 23: 	/* 별의 순수한 마음 - 30중대 */
			StageData[][]					stage23 = DataManager.Instance.array_stage;
			cnt = 0;
			for( int i = 0; i < stage23.Length; i++)
			{
				for( int j = 0; j < stage23[i].Length; j++)
				{
					if( stage23[i][j].medal == 3)
						cnt++;				
				}
				if( cnt >= 30)
					break;
			}
			if( cnt >= 30)	rt = true;
			break;								
		case 24: 	/* 만점의 행운 */
			// Only an exact score of 77770 counts.
			if( StageManager.s_clearpoint == 77770)	rt = true;
			break;								
		case 25: 	/* 늑대님 들이시오 */
			StageData[][]					stage25 = DataManager.Instance.array_stage;
			int cnt25 = 0;
			// The sum is reset for each area, so the check needs one area whose summed clearCount
			// is in [100, 500). Areas summing to 120 and 40 pass. One area at 600 fails here but
			// passes case 26.
			for( int i = 0; i < stage25.Length; i++)
			{
				cnt25 = 0;
				for( int j = 0; j < stage25[i].Length; j++)
				{
					cnt25 += stage25[i][j].clearCount;				
				}
				if( cnt25 >= 100 && cnt25 < 500)
					break;
			}
			if( cnt25 >= 100 && cnt25 < 500)	rt = true;
			break;								
		case 26: 	/* 충분합니다 리미트브레이커 */
			StageData[][]					stage26 = DataManager.Instance.array_stage;
			int cnt26 = 0;
			for( int i = 0; i < stage26.Length; i++)
			{
				cnt26 = 0;
				for( int j = 0; j < stage26[i].Length; j++)
				{
					cnt26 += stage26[i][j].clearCount;				
				}
				if( cnt26 >= 500)
					break;
			}
			if( cnt26 >= 500)	rt = true;
			break;								
		case 27: 	/* 늑대 100늑대 100 */
			// Needs exactly 100 clears, not 100 or more.
			StageData	sd27 = DataManager.Instance.GetAreaStageData();
			if( (sd27 != null) && (sd27.clearCount == 100)) rt = true;
			break;
		case 28: 	/* 나는야 넓은 하늘의 별 */
            if (TrophyChecker.ShareInstance.TrophyCompleteCheck(id + 1))
                rt = true;
            break;
		case 29: 	
			
			break;								
		case 32: 	
			
			break;								
		case 34: 	
			
			break;								
		case 37: 	
			
			break;								
		
		case 30: 	/* 바닷가 해변가 사레에 밀려온 조각 */
		case 31: 	/* 설원을 헤매던 7도, 11도의 추위*/
		case 33: 	/* 고산 지대에서 발견된 조각 */
		case 35: 	/* 드래곤에 의해 보호되는 옛 서부 도시에서의 조각 */
		case 36: 	/* 젤리강 근처에 있는 젤리왕국에서 발견*/
		case 38: 	/* 아무도 없는 무인도에 있는 떨군 조각, 얘는 발견*/
			
			break;								
		case 39: 	/* 한개의 조각 풀세트 완성 */
			// Keys are "n_{area}_{set}_{piece}" for sets 1–3 and pieces 1–15 of the selected area.
			// A key that is missing counts as a piece not owned. This case passes when any one set
			// is complete.
			string temp = string.Empty;
			int wID = DataManager.Instance.selectArea;
			for( int j = 1; j < 4; j++)
			{
				cnt = 0;
				for( int i = 1; i < 16; i++)
				{
					temp =  string.Format( "n_{0}_{1}_{2}", wID, j, i);
					if( DataManager.Instance.puzzlePieceData.ContainsKey( temp) && DataManager.Instance.puzzlePieceData[temp])
						cnt++;				
				}
				if( cnt == 15)
				{
					rt = true;
					break;
				}
			}
			break;								
		case 40: 	/* 모든 퍼즐 조각 풀세트 완성 */
			string key = string.Empty;
			cnt = 0;
			// Unlike case 39, all three sets of the selected area must be complete.
			int area = DataManager.Instance.selectArea;
			int row = 1;
			// A set stops the loop when fewer than its 15 pieces are owned, as in case 39.
			for( ; row < 4; row++)
			{
				cnt = 0;
				for( int j = 1; j < 16; j++)
				{
					key =  string.Format( "n_{0}_{1}_{2}", area, row, j);
					if( DataManager.Instance.puzzlePieceData.ContainsKey( key) && DataManager.Instance.puzzlePieceData[key])
						cnt++;				
				}
				if( cnt < 15)
					break;
			}
			// row can only be 4 if no set broke the loop.
			if( row == 4 && cnt == 15)
				rt = true;
			break;								
		case 41: 	/* 최초의 사파이어 획득*/				
			
			break;								
		case 42: 	/* 최초의 루비 획득*/				
			
			break;								
		case 43: 	/* 최초의 에메랄드 획득*/				
			
			break;								
		case 44: 	/* 최초의 다이아몬드 획득*/				
			
			break;								
		}
		
		return rt;
	}
}
