/*
 * Acts as a static hub between controllers. Each On method first updates the state it owns,
 * through Character.Selected or User, and then raises its event, so handlers already read the new
 * value. Every raise checks for null, so a call with no subscriber only updates state. The
 * controllers shown subscribe in OnEnable and unsubscribe in OnDisable. The nested Anim class
 * turns each call into an animator trigger name sent through its Play event.
 */
using System;
using UnityEngine;

public static class EventManager
{
	/// <summary>
	/// When set, training and minigame gains also add to LevelTrain and LevelMinigame.
	/// </summary>
	public static bool CountToLevel;

	public static event Action<bool> Action;
	public static event Action<int> Currency;
	public static event Action<int, Vector3> WinCurrency;
	public static event Action<float> Hungry;
	public static event Action<float> Energy;
	public static event Action<float> Train;
	public static event Action<float> Minigames;
	public static event Action CheckLimits;
	public static event Action<int> Level;
	public static event Action LevelUp;
	public static event Action EndLevelUp;
	public static event Action<int> CharacterChange;
	public static event Action CharacterChanged;
	public static event Action<int> UnlockCharacter;
	public static event Action<Character.Zone> ZoneChange;
	public static event Action ZoneChanged;
	public static event Action<bool> CanTrain;
	public static event Action StartTrain;
	public static event Action StartTrainReal;
	public static event Action FinishTrainExercise;
	public static event Action FinishTrain;
	public static event Action Flash;
	public static event Action Unflash;
	public static event Action<PopupsController.PopupTypes> Popup;
	public static event Action<SoundController.UI> Sound;
	public static event Action VolumeDown;
	public static event Action VolumeUp;
	public static event Action DebugResetAll;
	public static event Action RefreshAllStates;
	public static event Action RefreshItem;
	public static event Action ShopOpen;
	public static event Action<bool> StarParticles;
	public static event Action TrainingUpdateScale;
	public static event Action UpdateScale;
	public static event Action TutorialChangeScreen;

	// Raised by parts outside this commit.
	public static event Action ChangeOwner;
	public static event Action MuteSound;
	public static event Action ResumeSound;
	public static event Action TimeRefresh;
	public static event Action<float> SecondsElapsed;
	public static event Action CloseMenu;
	public static event Action QRSCan;
	public static event Action ShopClose;

	public static void OnAction(bool b)
	{
		User.OnAction = b;
		if (Action != null) Action(b);
	}

	public static void OnCurrency(int n)
	{
		User.Currency += n;
		if (Currency != null) Currency(n);
	}

	public static void OnWinCurrency(int n, Vector3 point)
	{
		// Goes through OnCurrency, so the balance changes and Currency fires before WinCurrency
		// receives the amount and point.
		OnCurrency(n);
		if (WinCurrency != null) WinCurrency(n, point);
	}

	public static void OnHungry(float n)
	{
		// Clamps the stored value to 0-100 but passes handlers the requested n. With Hungry at 90,
		// OnHungry(20) stores 100 and still reports 20.
		Character.Selected.Hungry = Mathf.Clamp(Character.Selected.Hungry + n, 0f, 100f);
		if (Hungry != null) Hungry(n);
	}

	public static void OnEnergy(float n)
	{
		Character.Selected.Energy = Mathf.Clamp(Character.Selected.Energy + n, 0f, 100f);
		if (Energy != null) Energy(n);
	}

	public static void OnTrain(float n)
	{
		Character.Selected.Train = Mathf.Clamp(Character.Selected.Train + n, 0f, 100f);
		// LevelTrain adds the full n, unclamped, even when Train is already at 100.
		if (CountToLevel)
			Character.Selected.LevelTrain += n;
		if (Train != null) Train(n);
	}

	public static void OnMinigames(float n)
	{
		Character.Selected.Minigames = Mathf.Clamp(Character.Selected.Minigames + n, 0f, 100f);
		if (CountToLevel)
			Character.Selected.LevelMinigame += n;
		if (Minigames != null) Minigames(n);
	}

	/// <summary>
	/// Puts the four stats back in 0-100, since the minigame sets them directly.
	/// </summary>
	public static void OnCheckLimits()
	{
		// Only CheckLimits fires here; the per-stat events are not raised for these corrections.
		Character.Selected.Hungry = Mathf.Clamp(Character.Selected.Hungry, 0f, 100f);
		Character.Selected.Energy = Mathf.Clamp(Character.Selected.Energy, 0f, 100f);
		Character.Selected.Train = Mathf.Clamp(Character.Selected.Train, 0f, 100f);
		Character.Selected.Minigames = Mathf.Clamp(Character.Selected.Minigames, 0f, 100f);
		if (CheckLimits != null) CheckLimits();
	}

	public static void OnLevel(int n)
	{
		Character.Selected.Level += n;
		if (Level != null) Level(n);
	}

	public static void OnLevelUp()
	{
		if (LevelUp != null) LevelUp();
	}

	public static void OnChangeCharacterLevelUp()
	{
		// Level stops at 3. From 1 or 2 it rises by one and raises Level; at 3 it stays.
		// EndLevelUp fires either way.
		if (Character.Selected.Level < 3)
			OnLevel(1);
		if (EndLevelUp != null) EndLevelUp();
	}

	/// <summary>
	/// Moves the selection n places round the four characters: 1 is the next, -1 the previous.
	/// </summary>
	public static void OnCharacterChange(int n)
	{
		// C#'s % keeps the sign, so the added 4 and the second % 4 keep the index in 0-3. From Id
		// 1 with n = -1, (0 - 1) % 4 is -1, then (-1 + 4) % 4 is 3, which selects Id 4.
		Character.Selected = Character.Characters[((Character.Selected.Id - 1 + n) % 4 + 4) % 4];
		// Handlers receive n, not the new Id, and CharacterChange runs before CharacterChanged.
		if (CharacterChange != null) CharacterChange(n);
		if (CharacterChanged != null) CharacterChanged();
	}

	public static void OnUnlockCharacter(int n)
	{
		if (UnlockCharacter != null) UnlockCharacter(n);
	}

	public static void OnZoneChange(Character.Zone z)
	{
		if (ZoneChange != null) ZoneChange(z);
	}

	public static void OnZoneChangedReal()
	{
		if (ZoneChanged != null) ZoneChanged();
	}

	public static void LoadLevel(string level)
	{
		// Inside EventManager the simple name LoadLevel means this method, so global:: is needed
		// to reach the LoadLevel class.
		global::LoadLevel.Load(level);
	}

	public static void OnCanTrain(bool b)
	{
		if (CanTrain != null) CanTrain(b);
	}

	public static void OnStartTrain()
	{
		if (StartTrain != null) StartTrain();
	}

	public static void OnFinishTrainExercise()
	{
		// The count rises before handlers run, so they already see this exercise counted.
		Character.Selected.ExercisesDone += 1;
		if (FinishTrainExercise != null) FinishTrainExercise();
	}

	public static void OnFinishTrain()
	{
		if (FinishTrain != null) FinishTrain();
	}

	public static void OnFlash()
	{
		if (Flash != null) Flash();
	}

	public static void OnUnflash()
	{
		if (Unflash != null) Unflash();
	}

	public static void OnPopup(PopupsController.PopupTypes type)
	{
		if (Popup != null) Popup(type);
	}

	public static void OnSound(SoundController.UI sound)
	{
		if (Sound != null) Sound(sound);
	}

	public static void OnVolumeDown()
	{
		if (VolumeDown != null) VolumeDown();
	}

	public static void OnVolumeUp()
	{
		if (VolumeUp != null) VolumeUp();
	}

	public static void OnDebugResetAll()
	{
		if (DebugResetAll != null) DebugResetAll();
	}

	public static void OnRefreshAllStates()
	{
		if (RefreshAllStates != null) RefreshAllStates();
	}

	public static void OnRefreshItem()
	{
		if (RefreshItem != null) RefreshItem();
	}

	public static void OnShopOpen()
	{
		if (ShopOpen != null) ShopOpen();
	}

	public static void OnStarParticles(bool b)
	{
		if (StarParticles != null) StarParticles(b);
	}

	public static void OnTrainingUpdateScale()
	{
		if (TrainingUpdateScale != null) TrainingUpdateScale();
	}

	public static void OnUpdateScale()
	{
		if (UpdateScale != null) UpdateScale();
	}

	public static void OnTutorialChangeScreen()
	{
		if (TutorialChangeScreen != null) TutorialChangeScreen();
	}

	/// <summary>
	/// Each call sends a trigger name through Play; CharacterAnimationController passes it to the
	/// selected pet's Animator.
	/// </summary>
	public static class Anim
	{
		public static event Action<string> Play;

		public static void OnCaressHead()
		{
			if (Play != null) Play("CaressHead");
		}

		public static void OnCaressFaceLeft()
		{
			if (Play != null) Play("CaressFaceLeft");
		}

		public static void OnCaressFaceRight()
		{
			if (Play != null) Play("CaressFaceRight");
		}

		public static void OnCaressBelly()
		{
			if (Play != null) Play("CaressBelly");
		}

		public static void OnCaressFoot()
		{
			if (Play != null) Play("CaressFoot");
		}

		public static void OnYawn()
		{
			if (Play != null) Play("Yawn");
		}

		public static void OnAskForFood()
		{
			if (Play != null) Play("AskForFood");
		}

		public static void OnWakeUp()
		{
			if (Play != null) Play("WakeUp");
		}

		public static void OnGoToSleep()
		{
			if (Play != null) Play("GoToSleep");
		}

		public static void OnTrainFinish()
		{
			if (Play != null) Play("TrainFinish");
		}

		public static void OnTrainCorrectAnimation(ItemAtributes.TrainTypeEnum t)
		{
			// The trigger is Train plus the enum name, so TrainTypeEnum.Squats gives TrainSquats,
			// the same form UseTraining saves as TrainSelectedName.
			if (Play != null) Play("Train" + t);
			// As a nested class, Anim can raise the outer StartTrainReal event, and it does so
			// after the trigger has been sent.
			if (StartTrainReal != null) StartTrainReal();
		}
	}
}
