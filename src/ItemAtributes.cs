/*
 * Serializable description of a shop item: type, value, price, sprite, model, lock and exclusivity
 * flags, training kind, and an unlock code that starts empty.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemAtributes 
{
	public enum TrainTypeEnum
	{
		Abs,
		TreeAbs,
		TreeArms,
		Burpees,
		Squats,
		PushUps1H,
		PushUps2H,
		BreakDance
	}

	/// <summary>
	/// The explicit values 0 to 4 fix the number stored for each type.
	/// </summary>
	public enum ItemTypesEnum
    {		
		Fruits = 0,
		Plants = 1,
		Bugs = 2,
		Energetics = 3,
		Trainings = 4
	}
	
	public string Name;
	public Int32 Value;
	public Int32 Price;
	public Sprite Image;
	public GameObject Model;
	public ItemTypesEnum Type;
	public bool SpecialItem;
	public bool Locked;
	public bool ExclusiveItem;
	public TrainTypeEnum TrainType;
	public string Code = string.Empty;
}
