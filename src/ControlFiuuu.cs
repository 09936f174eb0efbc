/*
 * Steers the player sideways by tilt, counts fixed steps as distance and loses a life on every
 * trigger contact, telling objects tagged Mina or Medusa to react. At zero lives it shows a final
 * popup after a second, turns distance into a capped score, pays that score into user and
 * character stats and freezes time until the scene is left or reloaded.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class ControlFiuuu : MonoBehaviour {

	private Rigidbody rigid;
	private Vector3 dir;
	private bool simulateAccelerometer = false;
	public GameObject[] model;
	private Vector3 _initScale;
	private int distance;

	private float TimeEffect = 0.1f;
	private float XForce = 0.1f;
	private float YForce = 0.05f;

	public float force = 1;

	public TextMeshProUGUI textLives;
	public TextMeshProUGUI textActios;
	public TextMeshProUGUI textMeters;
	public GameObject popupFinish;

	public AudioClip sLostLive;

	[HideInInspector]
	public int lives = 3;


	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		_initScale = transform.localScale;
		rigid = GetComponent<Rigidbody>();
		// Character.Selected.Level picks the model, so it must lie between 1 and model.Length.
		model[Character.Selected.Level - 1].SetActive(true);

		AudioSource audio = GetComponent<AudioSource>();
		if(!User.Sound){
			audio.Stop();
		}
		
	}

	// The final popup stops time; leaving the run by any button starts it again.
	void OnDestroy () {
		Time.timeScale = 1;
	}

	float rotY = 0;

	void FixedUpdate () {
		distance++;
		if(simulateAccelerometer){
			dir = new Vector3(Input.GetAxis("Horizontal") * 2, 0, 0);
		}else{
			// Tilt is scaled by 3 and clamped to length 1: acceleration.x 0.2 gives 0.6, while 0.5
			// gives 1.5 and is normalized to 1.
			dir = new Vector3(Input.acceleration.x * 3, 0, 0);
			if(dir.sqrMagnitude > 1){
				dir.Normalize();
			}
		}

		Vector3 rot = new Vector3(0, 0, 0);
		// rotY cycles 0, 0.5, 1, so the turn per step is 0, -4, -8 degrees and then repeats.
		rot.y = -rotY * 8;
		transform.Rotate(rot);
		rotY += 0.5f;
		if(rotY > 1){
			rotY = 0;
		}

		rigid.AddForce(dir * force);
		// Integer division: 2500 steps show as 100 meters.
		textMeters.text = "" + distance / 25;
	}


	void ControlLifes(){
		lives--;
		if(User.Sound){
			AudioSource.PlayClipAtPoint(sLostLive, Camera.main.transform.position, 0.7f);
		}
		Shake();
		if(lives <= 0){
			lives = 0;
			if(!popupFinish.activeInHierarchy){
				// Further hits during the one-second delay can queue more invokes; ShowPopupFinal
				// cancels the pending ones when it runs.
				Invoke("ShowPopupFinal", 1);
			}
		}
		textLives.text = "" + lives;
	}

	public void Shake(){
		Sequence seq = DOTween.Sequence();
		// Five 0.1 s steps overshoot and undershoot the initial scale, with random jitter
		// shrinking by factors 0.75, 0.5 and 0.25, then settle back.
		seq.Append(transform.DOScaleX(_initScale.x + XForce + Random.Range(-XForce * 0.5f, XForce * 0.5f), TimeEffect))
			.Join(transform.DOScaleY(_initScale.y + YForce + Random.Range(-YForce * 0.5f, YForce * 0.5f), TimeEffect))
			.Append(transform.DOScaleX(_initScale.x - XForce - Random.Range(-XForce * 0.5f, XForce * 0.5f) * 0.75f, TimeEffect))
			.Join(transform.DOScaleY(_initScale.y - YForce - Random.Range(-YForce * 0.5f, YForce * 0.5f) * 0.75f, TimeEffect))
			.Append(transform.DOScaleX(_initScale.x + XForce + Random.Range(-XForce * 0.5f, XForce * 0.5f)*0.5f, TimeEffect))
			.Join(transform.DOScaleY(_initScale.y + YForce + Random.Range(-YForce * 0.5f, YForce * 0.5f)*0.5f, TimeEffect))
			.Append(transform.DOScaleX(_initScale.x - XForce - Random.Range(-XForce * 0.5f, XForce * 0.5f)*0.25f, TimeEffect))
			.Join(transform.DOScaleY(_initScale.y - YForce - Random.Range(-YForce * 0.5f, YForce * 0.5f)*0.25f, TimeEffect))
			.Append(transform.DOScaleX(_initScale.x, TimeEffect))
			.Join(transform.DOScaleY(_initScale.y, TimeEffect));
	}

	

	public void OnCollisionEnter(Collision other){
	}

	public void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Mina"){
			other.SendMessage("Explode");
		}
		else if(other.gameObject.tag == "Medusa"){
			other.SendMessage("Electrify");
		}
		// Every trigger contact costs a life, whatever its tag.
		ControlLifes();
	}

	void ShowPopupFinal(){
		CancelInvoke("ShowPopupFinal");
		int score = 0;
		if(User.Localation == "Spain")
		{
			// Integer division, capped at 150 below: 2500 steps give 33 points for that location
			// and 55 otherwise.
			score = distance / 75;
		} else {
			score = distance / 45;
		}

		if(score > 150) score = 150;
		textActios.text = "" + score;
		popupFinish.SetActive(true);
		UpdateStats(score);
		Time.timeScale = 0;
	}

	public void ChangeLevel1(){
		Character.Selected.Level = 1;
		// Reloads the current scene, where Start activates the model for the new level.
		Application.LoadLevel(Application.loadedLevelName);
	}
	public void ChangeLevel2(){
		Character.Selected.Level = 2;
		Application.LoadLevel(Application.loadedLevelName);
	}
	public void ChangeLevel3(){
		Character.Selected.Level = 3;
		Application.LoadLevel(Application.loadedLevelName);
	}

	private void UpdateStats(int score)
	{
		User.Currency += score;
		Character.Selected.LevelMinigame += 20;
        Character.Selected.Minigames += 20;
		Character.Selected.Energy -= 5f;
        Character.Selected.Hungry -= 5f;
	    Character.Selected.Train -= 2f;
	}
}
