using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The dialogue table: sheet 0 Tutorial, 1 Main, 2 Shop, in the spreadsheet importer's shape. A
/// row's Method is sent to Common before its text shows; an empty Text closes the dialogue.
/// </summary>
public class Entity_Tutorial : ScriptableObject {
	public List<Sheet> sheets = new List<Sheet> ();

	[System.SerializableAttribute]
	public class Sheet {
		public string name = string.Empty;
		public List<Param> list = new List<Param>();
	}

	[System.SerializableAttribute]
	public class Param {
		public string Name = string.Empty;
		public string Text = string.Empty;
		public string Method = string.Empty;
	}
}
