using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The character table, one row a number (row 0 unused), in the spreadsheet importer's shape.
/// </summary>
public class Entity_Pockle : ScriptableObject {
	public List<Sheet> sheets = new List<Sheet> ();

	[System.SerializableAttribute]
	public class Sheet {
		public string name = string.Empty;
		public List<Param> list = new List<Param>();
	}

	[System.SerializableAttribute]
	public class Param {
		public string Name = string.Empty;
		public int Heart;
		public int Love;
		public string Caption = string.Empty;
	}
}
