/*
 * Runs a two-step item panel before a puzzle draw. The select step shows the owned counts of items
 * 7 and 8 and stores the rare chance in StageManager; after OK_Select, the use step lets the
 * player choose how many of each to spend. Awake publishes the instance in _this, so GotchaPanel
 * can read gotchaCount and use.item8count from it. Start hides both steps and sets bstart, so
 * OnEnable shows the select step only after setup and again on each later enable. Buy takes the
 * chosen counts off DataManager.Instance.items and saves them.
 */
using UnityEngine;
using System;

public class GotchaItemPanel : MonoBehaviour {

	public static GotchaItemPanel _this = null;

	public const int GOTCHA_PERCENT = 15;

	bool bstart = false;

	[Serializable]
	public class _Select
	{
		public GameObject gobj;

		public UILabel labelPercent;
		public UILabel labelAdd;

		public UISprite spriteMedal;

		public UILabel labelItem1;
		public UILabel labelItem2;

		public GameObject ok;
		public GameObject ok_hide;

		public void Hide()
		{
			if( gobj.activeInHierarchy )
				gobj.SetActive( false );
		}

		public void Show()
		{
			if( !gobj.activeInHierarchy )
				gobj.SetActive( true );

			int item1 = DataManager.Instance.items[7];
			int item2 = DataManager.Instance.items[8];

			labelItem1.text = "X" + item1.ToString();
			labelItem2.text = "X" + item2.ToString();

			// OK is offered only when at least one of the two items is owned; otherwise ok_hide
			// takes its place.
			bool okactive = ( item1 > 0 || item2 > 0 );

			ok.SetActive( okactive );
			ok_hide.SetActive( !okactive );

			// The base chance is 5 below selectStageNumber 6 and GOTCHA_PERCENT from there on. The
			// medal adds 3 for 0 or 1, 5 for 2 and 10 above that. For example, stage 7 with medal
			// 2 gives 15 + 5 = 20, which GotchaPanel uses for its rare roll.
			int percent = DataManager.Instance.selectStageNumber < 6 ? 5 : GOTCHA_PERCENT;
			int medalpercent = StageManager.Instance.medal <= 1 ? 3 : ( StageManager.Instance.medal == 2 ? 5 : 10 );

			StageManager.Instance.gotchaPercent = percent + medalpercent;

			labelPercent.text = string.Format("基本 {0}%+      {1}% = ", percent, medalpercent );
			labelAdd.text = StageManager.Instance.gotchaPercent.ToString() + "%";

			spriteMedal.spriteName = StageManager.Instance.medalText;
		}
	}

	[Serializable]
	public class _Use
	{
		public GameObject gobj;

		public UIToggle toggleItem7;
		public UIButton buttonItem8;

		public UILabel labelItem7;
		public UILabel labelItem8;

		public GameObject objline;
		public UISprite spriteNumber;

		public GameObject ok;
		public GameObject ok_hide;

		[HideInInspector]
		public int item7count = 0;

		[HideInInspector]
		public int item8count = 0;

		public void Hide()
		{
			if( gobj.activeInHierarchy )
				gobj.SetActive( false );
		}

		public void Show()
		{
			if( !gobj.activeInHierarchy )
				gobj.SetActive( true );

			// The counts reset on each show, so choices from an earlier visit do not carry over.
			item7count = 0;
			item8count = 0;

			int item7 = DataManager.Instance.items[7];
			int item8 = DataManager.Instance.items[8];

			toggleItem7.isChecked = false;
			// An item with a zero count gets its collider disabled, so its control cannot be
			// pressed.
			toggleItem7.GetComponent<Collider2D>().enabled = ( item7 > 0 );
			buttonItem8.GetComponent<Collider2D>().enabled = ( item8 > 0 );

			objline.SetActive( false );

			labelItem7.text = "X" + item7.ToString();
			labelItem8.text = "X" + item8.ToString();
		}

		public void OnCheckItem_7( bool bactive )
		{
			// The toggle spends at most one item 7, and the label shows the owned count minus that
			// choice.
			item7count = ( bactive ? 1 : 0 );

			int item7 = DataManager.Instance.items[7] - item7count;
			labelItem7.text = "X" + item7.ToString();

			// Unchecking item 7 lowers the item 8 cap to 1, so any larger choice is cut back to 1.
			if( item7count == 0 && item8count > 1 )
			{
				item8count = 1;
				UpdateItem8();
			}

			Check();
		}

		public void OnCheckItem_8()
		{
			// Each press steps item8count up to a cap, then wraps to 0. The cap is 3 with item 7
			// chosen and 1 without, and never more than is owned. For example, owning 2 with item
			// 7 chosen cycles 0, 1, 2, 0.
			int item8max = ( item7count > 0 ? Mathf.Min( 3, DataManager.Instance.items[8] ) : Mathf.Min( 1, DataManager.Instance.items[8] ) );

			if( item8count < item8max )
				item8count += 1;
			else
				item8count = 0;

			UpdateItem8();

			Check();
		}

		private void UpdateItem8()
		{
			objline.SetActive( item8count > 0 );

			// The count is padded to two digits, for example select_num_02.
			if( item8count > 0 )
				spriteNumber.spriteName = "select_num_" + item8count.ToString( "D2" );

			int item8 = DataManager.Instance.items[8] - item8count;
			labelItem8.text = "X" + item8.ToString();
		}

		private void Check()
		{
			bool okactive = ( item7count > 0 || item8count > 0 );
			ok.SetActive( okactive );
			ok_hide.SetActive( !okactive );
		}
	}

	public _Select select = new _Select();
	public _Use use = new _Use();

	/// <summary>
	/// Number of draws GotchaPanel runs: 1 by default and 3 while item 7 is checked.
	/// </summary>
	[HideInInspector]
	public int gotchaCount = 1;

	void Awake()
	{
		_this = this;
	}

	// Use this for initialization
	void Start () 
	{
		gotchaCount = 1;

		select.Hide();
		use.Hide();

		bstart = true;

		OnEnable();
	}

	void OnEnable()
	{
		if( !bstart )
			return;

		select.Show();
	}

	/// <summary>
	/// Restores the values GotchaPanel reads to a single draw with no item 8.
	/// </summary>
	void Close()
	{
		gotchaCount = 1;
		use.item8count = 0;
	}

	void OK_Select()
	{
		select.Hide();
		use.Show();
	}

	public void OnCheckItem_7( bool bactive )
	{
		use.OnCheckItem_7( bactive );

		if( use.item7count > 0 )
			gotchaCount = 3;
		else
			gotchaCount = 1;
	}

	public void OnCheckItem_8()
	{
		use.OnCheckItem_8();
	}

	public void Buy()
	{
		int item7 = DataManager.Instance.items[7];
		int item8 = DataManager.Instance.items[8];

		// Only positive choices are subtracted; the counts are written back and saved even when
		// nothing was chosen.
		if( use.item7count > 0 )
			item7 -= use.item7count;

		if( use.item8count > 0 )
			item8 -= use.item8count;

		DataManager.Instance.items[7] = item7;
		DataManager.Instance.items[8] = item8;
		DataManager.Instance.SaveItemData();
	}
}
