/*
 * Moves an object along x in an endless 8-second loop. When Electrify is called, it plays an
 * optional sound and spawns three electric effects jittered by up to 0.5 in x and y, and the
 * object stays in the scene afterward.
 */
using UnityEngine;
using DG.Tweening;

public class Medusa : MonoBehaviour {

    public GameObject pElectric;
    public AudioClip sElectric;
    private GameObject player;
    private bool changed = false;
    private bool dirX = true;

	// Use this for initialization
	void Start () {
	    player = GameObject.FindGameObjectWithTag("Player");

	    Sequence seq = DOTween.Sequence();

        seq.Append(transform.DOMoveX(1, 2, false));
        seq.Append(transform.DOMoveX(0, 2, false));
        seq.Append(transform.DOMoveX(-1, 2, false));
        // The start x is read once when the sequence is built, so each loop returns there.
        seq.Append(transform.DOMoveX(transform.position.x, 2, false));
        seq.SetLoops(-1);
	}
	
	// Update is called once per frame
	void Update () {

	}

    public void Electrify()
    {

        if (User.Sound)
        {
            AudioSource.PlayClipAtPoint(sElectric, Camera.main.transform.position, 1);
        }

        for (int i = 0; i < 3; i++)
        {
            Instantiate(pElectric, transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), 0), transform.rotation);
        }
    }
}
