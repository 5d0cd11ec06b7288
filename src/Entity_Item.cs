using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The item table; list[id] is item id.
/// </summary>
public class Entity_Item : ScriptableObject {

	public List<Param> list = new List<Param>();

	[Serializable]
	public class Param
	{
		public string name;
	}
}
