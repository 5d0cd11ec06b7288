using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The trophy table; list[i] is trophy i + 1, with its reward item and count.
/// </summary>
public class Entity_TrophyData : ScriptableObject {

	public List<Param> list = new List<Param>();

	[Serializable]
	public class Param
	{
		public int id;
		public string title;
		public int reward;
		public int count;
	}
}
