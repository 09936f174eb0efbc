/*
 * Plays a level-up transformation on the selected character when LevelUp fires: particles on,
 * optional sound, a fast spin and a magic aura. After 1.5 s, StartScale shrinks the character to
 * zero over 4 s. ChangeModel then raises OnChangeCharacterLevelUp while the model is hidden, spins
 * it again, spawns another aura and scales it back to its saved size over 3 s. EndRotation turns
 * the particles off and rotates the character to 210 degrees.
 */
using UnityEngine;
using DG.Tweening;

public class TransformationFX : MonoBehaviour 
{
	public Transform[] Characters;

	public AudioClip SoundEffect;
	public GameObject[] ParticleEffects;
	public GameObject pMagicAura;

	/// <summary>
	/// Scale saved before shrinking, so ChangeModel can restore it after the scale reaches zero.
	/// </summary>
	private Vector3 initScale;

	private Transform _correctCharacter;

	void Start()
	{
		SelectCorrectCharacter();
	}

	void SelectCorrectCharacter()
	{
		_correctCharacter = Characters[Character.Selected.Id -1];
	}

	void StartEffect()
	{
		for(int i = 0; i < ParticleEffects.Length; i++ )
		{
			ParticleEffects[i].SetActive(true);
		}

		initScale = _correctCharacter.localScale;

		if (User.Sound)
			AudioSource.PlayClipAtPoint(SoundEffect, Camera.main.transform.position);

		int _numberOfRotations = 20;
		// The spin lasts half the clip length, so SoundEffect must be assigned even when sound is
		// off.
		float _seconds = SoundEffect.length * 0.5f;
		
		_correctCharacter.DOBlendableRotateBy(new Vector3(0, _numberOfRotations * 360, 0), _seconds, RotateMode.FastBeyond360).SetEase(Ease.InSine);
		
		Invoke("StartScale", 1.5f);
		
		
		GameObject _magicAura = (GameObject)Instantiate (pMagicAura, transform.position - new Vector3(0,2,0), transform.rotation);
		_magicAura.transform.parent = this.gameObject.transform;
	}

	void StartScale()
	{
		CancelInvoke ("StartScale");
		_correctCharacter.DOScale(new Vector3(0, 0, 0), 4f).OnComplete(ChangeModel);
	}

	void ChangeModel()
	{
		EventManager.OnChangeCharacterLevelUp();
		
		int _secondRotations = 20;
		float _seconds = SoundEffect.length * 0.5f;

		// The extra 180 degrees leaves the character half a turn from where this spin began.
		_correctCharacter.DOBlendableLocalRotateBy(new Vector3(0, _secondRotations * 360 + 180, 0), _seconds, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).OnComplete(EndRotation);
		
		Instantiate (pMagicAura, transform.position - new Vector3(0,2,0), transform.rotation);
		
		_correctCharacter.DOScale(initScale, 3f);
	}

	void EndRotation()
	{
		for(int i = 0; i < ParticleEffects.Length; i++ )
		{
			ParticleEffects[i].SetActive(false);
		}

		_correctCharacter.DORotate(new Vector3(0,210,0), 1f);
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
