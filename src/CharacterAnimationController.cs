using UnityEngine;

public class CharacterAnimationController : MonoBehaviour
{
	/// <summary>
	/// One per character, indexed by Character.Selected.Id - 1.
	/// </summary>
	public Animator[] Animators;

	void PlayAnimation(string trigger)
	{
		Animators[Character.Selected.Id - 1].SetTrigger(trigger);
	}

	/// <summary>
	/// Animation event at the end of each exercise clip.
	/// </summary>
	public void ExerciseFinished()
	{
		EventManager.OnFinishTrainExercise();
	}

	void OnEnable()
	{
		EventManager.Anim.Play += PlayAnimation;
	}

	void OnDisable()
	{
		EventManager.Anim.Play -= PlayAnimation;
	}
}
