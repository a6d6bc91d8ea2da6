/*
 * Reorders a parent's children by name, on Awake, on enable or from the context menu, using this
 * object's transform when no parent is set. The names are put into a SortedDictionary, and sibling
 * indices are then assigned in key order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.Robocon.Presentation
{
	public class GameObjectSort : MonoBehaviour
	{
		[SerializeField]
		private Transform _parent;

		[SerializeField]
		private bool _sorOnAwake;

		[SerializeField]
		private bool _sorOnEnable;

		private void Awake()
		{
			if (this._parent == null)
			{
				this._parent = base.transform;
			}
			if (this._sorOnAwake)
			{
				this.Sort();
			}
		}

		private void OnEnable()
		{
			if (this._sorOnEnable)
			{
				this.Sort();
			}
		}

		[ContextMenu("Sort")]
		public void Sort()
		{
			int childCount = this._parent.childCount;
			// A parent with no children is left as it is.
			if (childCount <= 0)
			{
				return;
			}
			SortedDictionary<string, Transform> sortedDictionary = new SortedDictionary<string, Transform>();
			for (int i = 0; i < childCount; i++)
			{
				Transform child = this._parent.GetChild(i);
				if (sortedDictionary.ContainsKey(child.name))
				{
					// A repeated name gets its child index appended to make a unique key. Two
					// children named "Slot" at indices 2 and 5 become "Slot" and "Slot5", so the
					// later one sorts after the first.
					sortedDictionary.Add(string.Format("{0}{1}", child.name, i), child);
				}
				else
				{
					sortedDictionary.Add(child.name, child);
				}
			}
			int num = 0;
			foreach (string key in sortedDictionary.Keys)
			{
				Transform transform = sortedDictionary[key];
				// Indices start at 0, so the first key in sorted order becomes the first child.
				transform.SetSiblingIndex(num++);
			}
		}
	}
}
