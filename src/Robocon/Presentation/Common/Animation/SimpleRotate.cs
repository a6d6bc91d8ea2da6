using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common.Animation
{
	/// <summary>
	/// Turns at a constant speed (degrees per second on each local axis) while Rotating is set;
	/// turning it off puts the object back at the rotation it started with.
	/// </summary>
	public class SimpleRotate : MonoBehaviour
	{
		[SerializeField] Vector3 _speed = new Vector3(0f, 0f, -90f);
		[SerializeField] bool _rotating = true;

		Quaternion _startingRotation;

		public bool Rotating
		{
			get { return _rotating; }
			set
			{
				if (_rotating && !value)
				{
					transform.localRotation = _startingRotation;
				}
				_rotating = value;
			}
		}

		void Awake()
		{
			_startingRotation = transform.localRotation;
		}

		void Update()
		{
			if (!_rotating)
			{
				return;
			}
			transform.Rotate(_speed * Time.deltaTime);
		}
	}
}
