/*
 * Plays a second level-up transformation for the selected character when LevelUp fires.
 * StartEffect places this object relative to the character's foot collider, enables particles and
 * optionally plays the sound. It spins the character 20 turns plus 210 degrees over half the clip
 * length. One second in, ChangeModel scatters five random particles above this object, raises
 * OnChangeCharacterLevelUp and spawns a final particle. FinishFX turns the particles off when the
 * spin ends.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class TransformationFX2 : MonoBehaviour 
{
	public Transform[] Characters;
	/// <summary>
	/// Indexed like Characters, by Character.Selected.Id - 1.
	/// </summary>
	public Transform[] FootCollider;

	public AudioClip SoundEffect;
	public GameObject[] pTransParticles;
	public GameObject[] ParticleEffects;
	public GameObject finalParticle;

	private Transform _correctCharacter;
	private Transform _correctFootCollider;

	private float boxSize = 0.5f;

	void Start()
	{
		SelectCorrectCharacter();
	}

	void SelectCorrectCharacter()
	{
		_correctCharacter = Characters[Character.Selected.Id -1];
		_correctFootCollider = FootCollider[Character.Selected.Id -1];
	}

	void StartEffect()
	{
		// Places this object 1 unit below the foot collider and 30 units toward negative z.
		transform.position = _correctFootCollider.position - new Vector3(0,1,30);
		
		if (User.Sound)
			AudioSource.PlayClipAtPoint(SoundEffect, Camera.main.transform.position);

		for(int i = 0; i < ParticleEffects.Length; i++ )
		{
			ParticleEffects[i].SetActive(true);
		}

		int _numberOfRotations = 20;
		float _seconds = SoundEffect.length * 0.5f;
		
		_correctCharacter.DOBlendableRotateBy(new Vector3(0, _numberOfRotations * 360 + 210, 0), _seconds, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).OnComplete(FinishFX);

		Invoke ("ChangeModel", 1f);

	}


	void ChangeModel()
	{
		CancelInvoke ("ChangeModel");

		for(int i = 0; i < 5; i++ )
		{
			// x is offset within ±boxSize and y by boxSize to twice that; with 0.5, each particle
			// lands 0.5 to 1 above and within 0.5 to either side.
			GameObject _magicAura = (GameObject)Instantiate (
				pTransParticles[UnityEngine.Random.Range(0, pTransParticles.Length)], 
				transform.position + new Vector3(UnityEngine.Random.Range(-boxSize, boxSize),UnityEngine.Random.Range(boxSize,boxSize*2),0), 
				transform.rotation
				);
			_magicAura.transform.parent = this.gameObject.transform;
		}

		EventManager.OnChangeCharacterLevelUp();

		GameObject finalParticl = (GameObject)Instantiate (
			finalParticle, 
			transform.position, 
			transform.rotation
			);
		finalParticl.transform.parent = this.gameObject.transform;

	}

	void FinishFX()
	{
		for(int i = 0; i < ParticleEffects.Length; i++ )
		{
			ParticleEffects[i].SetActive(false);
		}
	}

	void OnEnable()
	{
		EventManager.LevelUp += StartEffect;
		EventManager.CharacterChanged += SelectCorrectCharacter;
	}
	
	void OnDisable()
	{
		EventManager.LevelUp -= StartEffect;
		EventManager.CharacterChanged -= SelectCorrectCharacter;
	}
}
