/*
 * Serializable mission data holding a name, a description and its ordered Levels array. GameData
 * selects levels by index into this array.
 */
using System;
using UnityEngine;

namespace lansaLor
{
	[Serializable]
	public class Mission
	{
		public string getName()
		{
			return name;
		}

		public string getDescription()
		{
			return description;
		}

		public string name;

		public string description;

		public Level[] Levels;
	}
}
