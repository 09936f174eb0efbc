using UnityEngine;

public class BackButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // On Android, the hardware back key arrives as Escape, so it also returns to the main
        // screen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Back();
        }
	}

    public void Back()
    {
        LoadLevel.Load("Main Screen");
    }
}
