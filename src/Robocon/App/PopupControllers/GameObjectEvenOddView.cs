/*
 * Tints a graphic by its object's position among its parent's children, so that neighbouring rows
 * alternate colours. The colour is set once on Start and again on each call to UpdateColor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class GameObjectEvenOddView : MonoBehaviour
	{
		[SerializeField]
		private Graphic _graphics;

		[SerializeField]
		private Color _evenColor;

		[SerializeField]
		private Color _oddColor;

		private void Start()
		{
			this.UpdateColor();
		}

		public void UpdateColor()
		{
			if (this._graphics == null)
			{
				return;
			}
			Transform parent = base.gameObject.transform.parent;
			if (parent == null)
			{
				return;
			}
			int siblingIndex = -1;
			for (int i = 0; i < parent.childCount; i++)
			{
				if (parent.GetChild(i) == base.transform)
				{
					siblingIndex = i;
					break;
				}
			}
			if (siblingIndex < 0)
			{
				return;
			}
			// Index 0 counts as even and takes _evenColor; index 3 gives 3 % 2 = 1 and takes
			// _oddColor.
			if (siblingIndex % 2 > 0)
			{
				this._graphics.color = this._oddColor;
			}
			else
			{
				this._graphics.color = this._evenColor;
			}
		}
	}
}
