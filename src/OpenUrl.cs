using UnityEngine;

public class OpenUrl : MonoBehaviour {

    //This opens a specified URL  
    //Used like this:  
    //onClick = OpenUrl.OpenAppUrl  
	public string androidUrl;  
	public string iosUrl;

	public void OpenAppUrl(){
        GoogleAnalytics.Client.SendEventHit("Cards", "visit_link", string.Empty, 1, false);
#if UNITY_IOS
        Application.OpenURL(iosUrl);
#else
        Application.OpenURL(androidUrl);  
#endif
	}
}
