using UnityEngine;

/// <summary>
/// The stage scene's results, which the stage play sets; the play itself is not in these scripts.
/// </summary>
public class StageManager : MonoBehaviour {

	public static StageManager Instance;

	public static int s_medal;
	public static bool s_fail;
	public static int s_stageclearcount;
	public static int s_clearpoint;

	public int medal;
	public int gotchaPercent;
	public int leftWolfs;
	public int leftWolfsPoint;
	public float second;
	public int timePoint;
	public int stagePoint;
	public int starPoint;
	public bool memento;
	public int boxPoint;
	public int clearPoint;
	public bool best;

	/// <summary>The medal's sprite name.</summary>
	public string medalText { get { return "ic_medal" + medal; } }

	void Awake () {
		Instance = this;
	}
}
