/*
 * Gives a mine a random look and an endless rocking tween, then on Explode plays an optional
 * sound, spawns three jittered explosion effects and removes itself.
 */
using UnityEngine;
using DG.Tweening;

public class BombMine : MonoBehaviour {

	public Material[] materials;
	public GameObject pExplosion;
	public AudioClip sExplosion;

	// Use this for initialization
	void Start () {

		Renderer r = GetComponent<Renderer>();
		// Random.Range with int bounds excludes the upper one, so indices 0 to 2 are picked and
		// materials needs at least three entries.
		r.material = materials[Random.Range(0, 3)];

		Sequence seq = DOTween.Sequence();

		seq.Append(transform.DORotate(new Vector3(10,0,10), 2));
		seq.Append(transform.DORotate(new Vector3(0,0,0), 1));
		seq.Append(transform.DORotate(new Vector3(-10,0,-10), 2));
		seq.Append(transform.DORotate(new Vector3(0,0,0), 1));
		seq.SetLoops(-1);
	}
	
	// Update is called once per frame
	void Update () {
			
	}

	public void Explode(){

		if(User.Sound){
			AudioSource.PlayClipAtPoint(sExplosion, Camera.main.transform.position, 1);
		}

		for(int i = 0; i < 3; i++){
			Instantiate(pExplosion, transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), 0), transform.rotation);
		}
		DestroyObject(gameObject);
	}
}
