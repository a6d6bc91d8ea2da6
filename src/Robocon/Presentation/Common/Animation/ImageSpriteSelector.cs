/*
 * Cycles an Image through a sprite array. _currentIndex starts at -1, so the first SelectNext
 * shows index 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common.Animation
{
	public class ImageSpriteSelector : MonoBehaviour
	{
		[SerializeField] Image _target;
		[SerializeField] Sprite[] _sprites;

		int _currentIndex = -1;

		public void ResetIndex()
		{
			_currentIndex = -1;
		}

		public void Select(int index)
		{
			// Indices outside the array are ignored and the current index is kept.
			if (0 > index || index >= _sprites.Length)
				return;

			_currentIndex = index;
			_target.sprite = _sprites[index];
		}

		public void SelectNext()
		{
			_currentIndex = (_currentIndex + 1) % _sprites.Length;
			Select(_currentIndex);
		}

		public void SelectPrevious()
		{
			// C# remainder keeps the sign, so from 0 or -1 with 3 sprites the result is negative
			// and wraps to index 2.
			_currentIndex = (_currentIndex - 1) % _sprites.Length;

			if (_currentIndex < 0)
				_currentIndex = _sprites.Length - 1;

			Select(_currentIndex);
		}
	}
}
