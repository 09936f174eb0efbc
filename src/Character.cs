/*
 * Keeps each pet's state in PlayerPrefs under a key made of the stat name plus the pet's Id, so
 * the four static Character objects read and write saved values, not fields. Selected stores only
 * the chosen Id and maps it back to Characters[Id - 1]. Unset keys fall back to level 1, the eat
 * zone and 50 for each stat. The zone is saved as text and parsed into Zone on every read.
 */
using System;
using UnityEngine;

public class Character
{
	/// <summary>
	/// Zones in GoToZone's order, 0 to 4.
	/// </summary>
	public enum Zone
	{
		EatZone,
		EnergizerZone,
		SleepZone,
		TrainZone,
		MinigameZone
	}

	public enum Names
	{
		Zoomi = 1,
		Kika,
		Oalatu,
		Fiuuu
	}

	/// <summary>
	/// Ids 1 to 4 give array index Id - 1, which Selected relies on.
	/// </summary>
	public static Character[] Characters = { new Character(1), new Character(2), new Character(3), new Character(4) };

	public int Id;
	public string Name;

	/// <summary>
	/// These are plain fields, unlike the properties below, so they are not saved and start false
	/// on each run.
	/// </summary>
	public bool IsGoingToSleep;
	public bool IsEating;
	public bool IsWakingUp;

	private Character(int id)
	{
		Id = id;
		Name = ((Names)id).ToString();
	}

	public static Character Selected
	{
		// With nothing saved, the default 1 selects Characters[0], Zoomi.
		get { return Characters[PlayerPrefs.GetInt("Selected", 1) - 1]; }
		set { PlayerPrefs.SetInt("Selected", value.Id); }
	}

	public int Level
	{
		get { return PlayerPrefs.GetInt("Level" + Id, 1); }
		set { PlayerPrefs.SetInt("Level" + Id, value); }
	}

	public string CurrentZone
	{
		get { return PlayerPrefs.GetString("CurrentZone" + Id, "EatZone"); }
		set { PlayerPrefs.SetString("CurrentZone" + Id, value); }
	}

	public float Hungry
	{
		get { return PlayerPrefs.GetFloat("Hungry" + Id, 50); }
		set { PlayerPrefs.SetFloat("Hungry" + Id, value); }
	}

	public float Energy
	{
		get { return PlayerPrefs.GetFloat("Energy" + Id, 50); }
		set { PlayerPrefs.SetFloat("Energy" + Id, value); }
	}

	public float Train
	{
		get { return PlayerPrefs.GetFloat("Train" + Id, 50); }
		set { PlayerPrefs.SetFloat("Train" + Id, value); }
	}

	public float Minigames
	{
		get { return PlayerPrefs.GetFloat("Minigames" + Id, 50); }
		set { PlayerPrefs.SetFloat("Minigames" + Id, value); }
	}

	public float LevelTrain
	{
		get { return PlayerPrefs.GetFloat("LevelTrain" + Id); }
		set { PlayerPrefs.SetFloat("LevelTrain" + Id, value); }
	}

	public float LevelMinigame
	{
		get { return PlayerPrefs.GetFloat("LevelMinigame" + Id); }
		set { PlayerPrefs.SetFloat("LevelMinigame" + Id, value); }
	}

	public bool DoingTrain
	{
		get { return PlayerPrefsX.GetBool("DoingTrain" + Id); }
		set { PlayerPrefsX.SetBool("DoingTrain" + Id, value); }
	}

	public bool InTrain
	{
		get { return PlayerPrefsX.GetBool("InTrain" + Id); }
		set { PlayerPrefsX.SetBool("InTrain" + Id, value); }
	}

	public int TrainID
	{
		get { return PlayerPrefs.GetInt("TrainID" + Id); }
		set { PlayerPrefs.SetInt("TrainID" + Id, value); }
	}

	public string TrainSelectedName
	{
		get { return PlayerPrefs.GetString("TrainSelectedName" + Id); }
		set { PlayerPrefs.SetString("TrainSelectedName" + Id, value); }
	}

	public int ExercisesDone
	{
		get { return PlayerPrefs.GetInt("ExercisesDone" + Id); }
		set { PlayerPrefs.SetInt("ExercisesDone" + Id, value); }
	}

	public Zone CurrentZoneEnum
	{
		// Enum.Parse throws if the saved text is not a Zone name.
		get { return (Zone)Enum.Parse(typeof(Zone), CurrentZone); }
	}

	public int CurrentZoneID
	{
		get { return (int)CurrentZoneEnum; }
	}

	public bool IsSleeping
	{
		get { return CurrentZoneEnum == Zone.SleepZone; }
	}

	public string TraducedName
	{
		get { return LanguageManager.GetText(Name); }
	}

	public bool Unlocked
	{
		// Every pet counts as unlocked while VuforiaUser.UnlockAll is set.
		get { return VuforiaUser.UnlockAll || IsThisCharacterUnlocked(Id.ToString()); }
	}

	public bool TrainEnergyEnough()
	{
		// Training needs Energy of 20 or more; the default of 50 passes.
		return Energy >= 20;
	}

	public static void UnlockCharacter(string id, bool v)
	{
		PlayerPrefsX.SetBool("Unlocked" + id, v);
	}

	public static bool IsThisCharacterUnlocked(string id)
	{
		return PlayerPrefsX.GetBool("Unlocked" + id);
	}
}
