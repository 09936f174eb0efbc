using UnityEngine;

/// <summary>
/// Records on start that the selected character is in the eat zone, stored as the enum's name.
/// </summary>
public class BackToEatZone : MonoBehaviour 
{
	// Use this for initialization
	void Start() 
	{		
		Character.Selected.CurrentZone = Character.Zone.EatZone.ToString();
	}
}
