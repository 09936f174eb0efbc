/*
 * On Start, shows the sprite whose language matches the user's. The last match wins, and with no
 * match the Image keeps its current sprite.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class LanguageImageChanger : MonoBehaviour
{
	private UnityEngine.UI.Image _img;	

	[Serializable]
	public class LanguageClass
	{
		public User.Languages Language;
		public Sprite Spr;
	}

	public LanguageClass[] Languages;
	
	// Use this for initialization
	void Start() 
	{
		_img = GetComponent<UnityEngine.UI.Image>();
			
		for(int i= 0; i < Languages.Length; i++)
		{		
			if (User.LanguageEnum == Languages[i].Language)
			{
				_img.sprite = Languages[i].Spr;
			}
		}
	}
}
