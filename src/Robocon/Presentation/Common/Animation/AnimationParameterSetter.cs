/*
 * Sets one named bool on an Animator, either to the inspector default or to a given value, and
 * does nothing without an Animator.
 */
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common.Animation
{
	public class AnimationParameterSetter:MonoBehaviour
	{
		[SerializeField] Animator _animator;
		[SerializeField] string _name;
		[SerializeField] bool _value;

		public void SetDefaultBoolParameter()
		{
			SetBoolParameter(_value);
		}

		public void SetBoolParameter(bool param)
		{
			if(_animator==null)
				return;
			_animator.SetBool(_name,param);
		}
	}
}
