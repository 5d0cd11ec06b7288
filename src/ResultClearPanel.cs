/*
 * Fills the stage clear result panel each time it is enabled. Scores come from StageManager and
 * the star count from the StarData table. Any label or object left unset is skipped.
 */
using UnityEngine;

public class ResultClearPanel : MonoBehaviour {

	public UISprite[] spriteSstar;

	public UILabel labelWolfs;
	public UILabel labelWolfPoint;

	public UILabel labelTime;
	public UILabel labelTimePoint;

	public UILabel labelPoint;

	public UILabel labelBoxPoint;

	public UILabel labelTotalPoint;

	public GameObject objBast;
	public GameObject objBox;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable()
	{
		table.StarData.Data stardata = table.StarData.GetData( DataManager.Instance.selectStageNumber );
		// A stage missing from the table shows zero stars.
		int star = ( stardata == null ? 0 : stardata.star );

		for( int a =0; a < spriteSstar.Length; a++ )
		{
			// The first star sprites are lit. With 2 stars and 3 sprites, the first two show
			// ic_star1 and the third shows ic_star0.
			spriteSstar[a].spriteName = ( a < star ? "ic_star1" : "ic_star0" );
		}

		if( labelWolfs != null )
			labelWolfs.text = StageManager.Instance.leftWolfs.ToString();

		if( labelWolfPoint != null )
			labelWolfPoint.text = StageManager.Instance.leftWolfsPoint.ToString();

		// Seconds are truncated and shown as mm:ss, so 125.7 gives 02:05.
		int sec = (int)StageManager.Instance.second;
		if( labelTime != null )
			labelTime.text = string.Format("{0:D2}:{1:D2}", sec / 60, sec % 60 );

		if( labelTimePoint != null )
			labelTimePoint.text = StageManager.Instance.timePoint.ToString();

		// This row adds stage and star points; the total label shows clearPoint exactly as
		// StageManager holds it.
		int point = StageManager.Instance.stagePoint + StageManager.Instance.starPoint;
		if( labelPoint != null )
			labelPoint.text = point.ToString();

		// Box points count only when a memento was found; otherwise this shows 0 and the box row
		// is hidden.
		if( labelBoxPoint != null )
			labelBoxPoint.text = ( StageManager.Instance.memento ? StageManager.Instance.boxPoint.ToString() : "0" );

		if( objBox != null )
			objBox.SetActive( StageManager.Instance.memento );

		if( labelTotalPoint != null )
			labelTotalPoint.text = StageManager.Instance.clearPoint.ToString();

		if( objBast != null )
		{
			objBast.SetActive( StageManager.Instance.best );
			// With the box row shown, the best marker moves to the left of the total label's
			// printed text, with a gap of 20 units. The label's units are scaled to world space.
			if( StageManager.Instance.memento && labelTotalPoint != null )
			{
				Vector3 vec = labelTotalPoint.transform.position;
				// With the box row shown, the best marker sits 20 label units left of the total's
				// printed text, scaled into world units by lossyScale.
				vec.x -= ( labelTotalPoint.printedSize.x + 20 ) * labelTotalPoint.transform.lossyScale.x ;
				objBast.transform.position = vec;
			}
		}
	}
}
