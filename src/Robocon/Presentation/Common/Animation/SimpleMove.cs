/*
 * Moves the object at a constant speed per second along its local axes. When looping, it snaps
 * back to its start once its distance from there reaches _targetDistance.
 */
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common.Animation
{
	public class SimpleMove : MonoBehaviour
	{
		[SerializeField] Vector3 _speed;
		[SerializeField] bool _loop;
		[SerializeField] float _targetDistance;

		Vector3 _startingPosition;

		void Awake()
		{
			// The start position is recorded only when looping, since only the loop check reads
			// it.
			if(_loop)
				_startingPosition=transform.localPosition;
		}

		void Update()
		{
			float delta = Time.deltaTime;

			transform.Translate(_speed * delta);

			if(_loop && Vector3.Distance(_startingPosition,transform.localPosition)>=_targetDistance)
			{
				transform.localPosition=_startingPosition;
			}
		}
	}
}
