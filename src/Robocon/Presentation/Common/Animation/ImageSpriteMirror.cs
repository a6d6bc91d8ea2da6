/*
 * Copies a source Image's sprite onto several target Images, checking each frame and reapplying
 * only when the source's sprite reference changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common.Animation
{
	public class ImageSpriteMirror : MonoBehaviour
	{
		[SerializeField] Image _source;
		[SerializeField] Image[] _targets;

		Sprite _spriteReference;

		void Update()
		{
			if (_source == null)
				return;
			
			if (_spriteReference == _source.sprite)
			{
				return;
			}

			_spriteReference = _source.sprite;

			ApplySprite(_spriteReference);
		}

		public void ApplySprite(Sprite sprite)
		{
			for (int i = 0; i < _targets.Length; i++)
			{
				Image target = _targets[i];

				// Null entries in the target array are skipped.
				if (target == null)
				{
					continue;
				}

				target.sprite = sprite;
			}
		}
	}
}
