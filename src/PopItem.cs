using UnityEngine;

/// <summary>
/// One reward in the reward popup: its icon, name, count and trophy title. What a form lacks is
/// hidden.
/// </summary>
public class PopItem : MonoBehaviour {

	public UISprite spriteIcon;
	public UILabel labelName;
	public UILabel labelCount;
	public UILabel labelTitle;

	public void SetPopItemOne( int id, string name ) {
		SetPopItem( id, name, null, null );
	}

	public void SetPopItemOne( int id, string name, int count ) {
		SetPopItem( id, name, "X" + count, null );
	}

	public void SetPopItemOne( int id, string name, int count, string trophyTitle ) {
		SetPopItem( id, name, "X" + count, trophyTitle );
	}

	void SetPopItem( int id, string name, string count, string trophyTitle ) {
		spriteIcon.spriteName = "item_" + id;
		labelName.text = name;

		labelCount.gameObject.SetActive( count != null );
		if( count != null )
			labelCount.text = count;

		labelTitle.gameObject.SetActive( trophyTitle != null );
		if( trophyTitle != null )
			labelTitle.text = trophyTitle;
	}
}
