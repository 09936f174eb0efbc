/*
 * In any language but Spanish, Awake gives each code-unlockable item its unlock code and frees a
 * fixed set of other items, all matched by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemList : MonoBehaviour 
{	
	[HideInInspector]
	public List<ItemAtributes> Items = new List<ItemAtributes>();

    public void Awake()
    {
        // For Spanish, the list stays exactly as set in the inspector.
        if (User.Language == User.Languages.Spanish.ToString())
        {
            return;
        }

		for(int i = 0; i < Items.Count; ++i)
		{
			// Each code covers two item names, the same pairs CodeUnlockController grants. Names
			// must match exactly, accents included.
			if(Items[i].Name == "Yacar" || Items[i].Name == "Energizer L")
			{
				Items[i].Code = "3858";
			}			
			else if(Items[i].Name == "Kumkot" || Items[i].Name == "Energizer XL")
			{
				Items[i].Code = "8547";
			}			
			else if(Items[i].Name == "Merlaw" || Items[i].Name == "Energizer XXL")
			{
				Items[i].Code = "4434";
			}			
			else if(Items[i].Name == "Jaracanda" || Items[i].Name == "Tree Abdominal")
			{
				Items[i].Code = "2556";
			}			
			else if(Items[i].Name == "Kyrbi" || Items[i].Name == "Burpees")
			{
				Items[i].Code = "6954";
			}			
			else if(Items[i].Name == "Scarabú" || Items[i].Name == "Tree Arms")
			{
				Items[i].Code = "6447";
			}			
			else if(Items[i].Name == "Urucú" || Items[i].Name == "Taraminda" || Items[i].Name == "Gamínia" || Items[i].Name == "Lorey" || Items[i].Name == "Energizer" || Items[i].Name == "Abdominals" || Items[i].Name == "Squats")
			{
				Items[i].Locked = false;
				Items[i].ExclusiveItem = false;
			}
		}

    }

}
