// Stand-in for PlayMaker's state machine: it keeps the events it was sent, in order.
using System.Collections.Generic;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	public readonly List<string> events = new List<string>();
	public void SendEvent(string eventName) { events.Add(eventName); }
}
