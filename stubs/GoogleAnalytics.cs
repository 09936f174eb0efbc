// Stand-in for the Google Analytics plug-in (analytics service): logs each hit instead of sending it.
using UnityEngine;

public class GoogleAnalytics
{
    public static readonly GoogleAnalytics Client = new GoogleAnalytics();

    public void SendEventHit(string category, string action, string label, int value, bool nonInteraction)
    {
        Debug.Log("[GoogleAnalytics] event " + category + " / " + action + " / " + label + " / " + value + (nonInteraction ? " (non-interaction)" : ""));
    }

    public void SendScreenHit(string screenName)
    {
        Debug.Log("[GoogleAnalytics] screen " + screenName);
    }
}
