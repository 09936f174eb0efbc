/*
 * Serializable record for an energetic entry: name, stats value, price, sprite and lock flag.
 */
using System;
using UnityEngine;

[Serializable]
public class EnergeticAtributes 
{
	public string Name;
	public Int32 StatesValue;
	public Int32 Price;
	public Sprite Image;	
	public bool Locked;
}
