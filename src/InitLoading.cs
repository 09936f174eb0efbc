/*
 * Waits half a second, then starts loading a scene asynchronously: "Video" when User.FirstTime is
 * false, otherwise "Main Screen".
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class InitLoading : MonoBehaviour 
{	
	void Start()
	{
        StartCoroutine(Load());
	}

    IEnumerator Load()
    {
		yield return new WaitForSeconds(0.5f);

		Debug.Log ("isFirstTime: " + User.FirstTime);
		
		if (!User.FirstTime)
		{
			Application.LoadLevelAsync("Video");
		}
		else
		{
			Application.LoadLevelAsync("Main Screen");
		}       
    }


    void Update()
    {
    }

}
