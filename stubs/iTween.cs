// Stand-in for iTween, the tweening plug-in: ValueTo moves a Color from "from" to "to" over "time"
// seconds with its ease, sends "onupdate" with the value to "onupdatetarget" each frame and
// "oncomplete" to the target at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutQuad }

	Hashtable args;
	double start;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.start = EngineHost.now;
	}

	void Update()
	{
		float t = Math.Min(1f, (float)(EngineHost.now - start) / (float)args["time"]);
		float e = (EaseType)args["easetype"] == EaseType.linear ? t : t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		Color from = (Color)args["from"], to = (Color)args["to"];
		Color value = new Color(from.r + (to.r - from.r) * e, from.g + (to.g - from.g) * e, from.b + (to.b - from.b) * e, from.a + (to.a - from.a) * e);
		((GameObject)args["onupdatetarget"]).SendMessage((string)args["onupdate"], value);
		if (t < 1) return;
		gameObject.SendMessage((string)args["oncomplete"]);
		Destroy(this);
	}
}
