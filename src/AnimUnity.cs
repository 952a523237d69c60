using UnityEngine;

namespace SOLVITIX
{
	/// <summary>
	/// Plays the states of the Animator under it.
	/// </summary>
	public class AnimUnity : OBJ
	{
		[SerializeField] Animator mAnimator;

		public float Speed
		{
			get { return mAnimator.speed; }
			set { mAnimator.speed = value; }
		}

		public void SetInteger(string _name, int _value)
		{
			mAnimator.SetInteger(_name, _value);
		}

		public void Play(string _state, Vector3 _pos)
		{
			SELF.localPosition = _pos;
			mAnimator.Play(_state);
		}
	}
}
