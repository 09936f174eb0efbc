using UnityEngine;

public class AutoDestroyObj : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Destroys the object once it falls below world y -5. This is checked every frame.
        if (transform.position.y < -5)
        {
            DestroyObject(gameObject);
        }
	}
}
