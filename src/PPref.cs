using UnityEngine;

public class PPref : MonoBehaviour
{
    [System.Serializable]
    public enum Localations
    {
        Spain
    }

    [System.Serializable]
    public enum Languages
    {
        Spanish
    }

    public static bool FirstTime
    {
        get { return PlayerPrefsX.GetBool("FirstTime"); }
        set { PlayerPrefsX.SetBool("FirstTime", value); }
    }
}
