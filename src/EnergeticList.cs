/*
 * Holds EnergeticAtributes entries in a list that starts empty and is hidden from the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnergeticList : MonoBehaviour 
{
	[HideInInspector]
	public List<EnergeticAtributes> Energetics = new List<EnergeticAtributes>();
}
