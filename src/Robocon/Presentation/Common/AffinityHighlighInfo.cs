/*
 * Serializable name-and-icon pair whose public fields Unity can show in the inspector.
 */
using System;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
	
	[Serializable]
	public struct AffinityHighlighInfo
	{
		public string	Name;

		public GameObject	Icon;
	}
}
