/*
 * Shows the screen height in inches on this object's text, e.g. 1920 px at 480 dpi shows 4.000.
 */
using UnityEngine;
using TMPro;

public class SizeScreen : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        TextMeshProUGUI tmp = GetComponent<TextMeshProUGUI>();
        // If the dpi is reported as 0, the float division gives infinity rather than an exception.
        float x = Screen.height / Screen.dpi;

        Debug.Log("[[[[[[[[[[[[[[ SIZE ]]]]]]]]]]]]]: " + x);
        tmp.text = x.ToString("0.000");
    }

}
