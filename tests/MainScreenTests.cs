/*
 * Tests the main screen through UIMainController and the named UI objects it updates: stat bars
 * and fills, currency, level and name texts, pet switching, zones, shop, scan entry and the test
 * panel. Ready puts the state a test needs in place before Load, and the helpers read objects by
 * name, so each assert sees what the last step drew. Main and Pet are looked up on every use, so
 * after a reload they give the new instances.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainScreenTests : SceneTest
{
    static UIMainController Main
    {
        get { return Find<UIMainController>(); }
    }

    static Character Pet
    {
        get { return Character.Selected; }
    }

    // Tutorial done, first pet unlocked, main screen loaded.
    static void Ready()
    {
        User.TutorialDone = true;
        Character.UnlockCharacter("1", true);
        Load("Main Screen");
    }

    /// <summary>
    /// Holds key for frames steps, then releases and steps once more: Hold(key, 3) takes four
    /// steps.
    /// </summary>
    static void Hold(KeyCode key, int frames = 1)
    {
        Host.Press(key);
        for (int i = 0; i < frames; i++)
            Host.Step();
        Host.Release(key);
        Host.Step();
    }

    static bool On(string name)
    {
        return Named(name).activeInHierarchy;
    }

    static string Text(string name)
    {
        return Named(name).GetComponent<TextMeshProUGUI>().text;
    }

    /// <summary>
    /// Name of the sprite on the stat's bar, which the colour asserts compare with Red, Orange,
    /// Yellow or Green.
    /// </summary>
    static string Bar(string stat)
    {
        return Named(stat + " Bar").GetComponent<Image>().sprite.name;
    }

    static float Fill(string stat)
    {
        return Named(stat + " Fill").GetComponent<Image>().fillAmount;
    }

    [Fact]
    public void MainScreenShowsBarsCurrencyLevelAndNameAndRefreshesOnEvents()
    {
        // Stats set before Ready so the scene starts with them: Hungry 10 shows a fill of 0.1 and
        // a red bar.
        User.Currency = 7;
        Pet.Level = 2;
        Pet.Hungry = 10;
        Ready();
        Assert.Equal(0.1f, Fill("Hungry"), 3);
        Assert.Equal("Red", Bar("Hungry"));
        Assert.Equal("Yellow", Bar("Energy"));
        Assert.Equal(("7", "2/3", "Zoomi"), (Text("Currency"), Text("Level"), Text("Name")));

        // Hungry 10 + 30 = 40 gives fill 0.4 and a yellow bar, money 7 + 5 = 12, and OnLevel(1)
        // takes level 2 to 3/3.
        Main.OnHungry(30);
        Main.GetMoney(5);
        EventManager.OnLevel(1);
        Assert.Equal(0.4f, Fill("Hungry"), 3);
        Assert.Equal("Yellow", Bar("Hungry"));
        Assert.Equal(("12", "3/3"), (Text("Currency"), Text("Level")));
    }

    [Fact]
    public void ChangePetIsRefusedInTrainingIgnoredWhileBusyElseShowsTheNextPet()
    {
        // In training the change is refused with the MustFinishTrain popup.
        Pet.InTrain = true;
        Ready();
        Main.ChangeHanimonz(1);
        Assert.True(On("MustFinishTrain"));
        Find<PopupsController>().ClosePopup();
        Pet.InTrain = false;

        // While going to sleep, eating or waking up, the change is ignored and interaction stays
        // allowed.
        Pet.IsGoingToSleep = true;
        Main.ChangeHanimonz(1);
        Pet.IsGoingToSleep = false;
        Pet.IsEating = true;
        Main.ChangeHanimonz(1);
        Pet.IsEating = false;
        Pet.IsWakingUp = true;
        Main.ChangeHanimonz(1);
        Pet.IsWakingUp = false;
        Assert.Equal("Zoomi", Text("Name"));
        Assert.True(User.CanInteractuate);

        // Otherwise the next pet is shown and interaction is locked.
        Main.ChangeHanimonz(1);
        Assert.Equal("Kika", Text("Name"));
        Assert.False(User.CanInteractuate);
    }

    [Fact]
    public void ActionsMenuOpensAndClosesAndZonesFlashSwitchSleepAndWake()
    {
        Ready();
        // The menu opens over 1.5 of host time and closes again over 1.
        Main.OpenCloseActionsMenu();
        Host.Run(1.5f);
        Assert.True(On("SleepZone Button"));
        Assert.False(On("Train Mask Front"));
        Main.OpenCloseActionsMenu();
        Host.Run(1);
        Assert.False(On("SleepZone Button"));

        // Zone 3 shows a flash that clears within 1, then TrainZone with its background and train
        // mask replaces the eat zone.
        Main.GoToZone(3);
        Assert.True(On("Flash Image"));
        Host.Run(1);
        Assert.False(On("Flash Image"));
        Assert.Equal("TrainZone", Pet.CurrentZone);
        Assert.True(On("TrainZone Background"));
        Assert.True(On("Train Mask Front"));
        Assert.False(On("EatZone Background"));

        // Going to zone 2 and back to zone 0 makes the pet's animator fire GoToSleep then WakeUp,
        // in that order.
        Main.GoToZone(2);
        Host.Run(5);
        Assert.True(On("SleepZone Background"));
        Main.GoToZone(0);
        Host.Run(5);
        Assert.Equal("EatZone", Pet.CurrentZone);
        Assert.Equal(new[] { "GoToSleep", "WakeUp" }, Named("Zoomi").GetComponent<Animator>().Triggers);
    }

    [Fact]
    public void ShopOpensAndClosesBlockingInteractionUnlessAPopupIsOpen()
    {
        Ready();
        // Opening slides the panel to y -190 and locks interaction; closing slides it to -490,
        // hides it and unlocks.
        Main.OpenCloseShop();
        Assert.True(On("Shop Panel"));
        Assert.False(User.CanInteractuate);
        Host.Run(1);
        Assert.Equal(-190f, Main.ShopPanelRectTransform.anchoredPosition.y, 3);
        Main.OpenCloseShop();
        Host.Run(1);
        Assert.Equal(-490f, Main.ShopPanelRectTransform.anchoredPosition.y, 3);
        Assert.False(On("Shop Panel"));
        Assert.True(User.CanInteractuate);

        // With the scan popup open, toggling the shop twice leaves interaction locked until the
        // popup is closed.
        Main.ScanScene();
        Main.OpenCloseShop();
        Main.OpenCloseShop();
        Assert.False(User.CanInteractuate);
        Find<PopupsController>().ClosePopup();
        Assert.True(User.CanInteractuate);

        Main.EnableHideShop();
        Assert.False(On("Shop Container"));
        Main.EnableHideShop();
        Assert.True(On("Shop Container"));

        // BackToShop makes the next load open the shop already in place at -190.
        User.BackToShop = true;
        Load("Main Screen");
        Assert.True(On("Shop Panel"));
        Assert.Equal(-190f, Main.ShopPanelRectTransform.anchoredPosition.y, 3);
        Assert.False(User.CanInteractuate);
    }

    [Fact]
    public void TestPanelKeysAndButtonsDriveTheGame()
    {
        // ExercisesDone starts at 2 so ResetAll has something to clear.
        Pet.ExercisesDone = 2;
        Ready();
        // T toggles the test panel; the up arrow held three steps and the down arrow one leave the
        // minigames fill at 0.52.
        Hold(KeyCode.T);
        Assert.True(On("Test Panel"));
        Hold(KeyCode.T);
        Assert.False(On("Test Panel"));
        Hold(KeyCode.UpArrow, 3);
        Hold(KeyCode.DownArrow);
        Assert.Equal(0.52f, Fill("Minigames"), 3);

        UIMainController main = Main;
        // Each On call moves its stat by the amount given; the tuple holds the resulting fills in
        // the order hungry, energy, train, minigames.
        main.OnHungry(-12);
        main.OnEnergy(8);
        main.OnTrain(-2);
        main.OnMinigame(18);
        Assert.Equal((0.4f, 0.6f, 0.5f, 0.7f), (Fill("Hungry"), Fill("Energy"), Fill("Train"), Fill("Minigames")));
        main.ResetAll();
        Assert.Equal(0, Pet.ExercisesDone);
        main.GetMoney(10);
        Assert.Equal("10", Text("Currency"));
        // ShowHideLevelNoNeeded is a toggle: the first call hides level image 1, the second shows
        // level text 2.
        main.ShowHideLevelNoNeeded();
        Assert.False(Named("Level Image 1").GetComponent<Image>().enabled);
        main.ShowHideLevelNoNeeded();
        Assert.True(Named("Level Text 2").GetComponent<TextMeshProUGUI>().enabled);

        // Unlocking character 2 lets the G key switch to Kika with interaction still allowed, and
        // the L key gives a level-up that shows 2/3 after Host.Run(8).
        main.UnlockCharacter(2);
        Hold(KeyCode.G);
        Assert.Equal("Kika", Text("Name"));
        Assert.True(User.CanInteractuate);
        Hold(KeyCode.L);
        Host.Run(8);
        Assert.Equal("2/3", Text("Level"));

        // UnlockLockAll and TestTutorial each reload the scene within 0.04; the label reads Lock
        // All both before and after that reload, and TestTutorial clears TutorialDone.
        main.UnlockLockAll();
        Assert.Equal("Lock All", Text("Lock Unlock"));
        Host.Run(0.04f);
        Assert.NotSame(main, Main);
        Assert.Equal("Lock All", Text("Lock Unlock"));
        main = Main;
        main.TestTutorial();
        Host.Run(0.04f);
        Assert.False(User.TutorialDone);
        Assert.NotSame(main, Main);
    }

    [Fact]
    public void ScanEntryDependsOnLanguageAndStartsTheQrScanner()
    {
        // In English the scan button toggles the scan options; in German it opens the code entry
        // instead.
        User.Language = "English";
        Ready();
        Main.ScanScene();
        Assert.True(On("Scan Options"));
        Main.ScanScene();
        Assert.False(On("Scan Options"));

        User.Language = "German";
        Load("Main Screen");
        Main.ScanScene();
        Assert.True(On("CodeUnlock"));

        // ScanQRScene reads the scanned text from Console.In, swapped here for one link and
        // restored; a link from another host gives the not-exists QR popup.
        TextReader input = Console.In;
        Console.SetIn(new StringReader("https://elsewhere.example/h/1\n"));
        Main.ScanQRScene();
        Console.SetIn(input);
        Assert.True(On("QR Popup"));
        Assert.Contains("no existe", Text("QR Text"));

        // The cards option loads ScanUnlock on the next step.
        Main.ScanCardsScene();
        Host.Step();
        Assert.Equal("ScanUnlock", Application.loadedLevelName);
    }

    /// <summary>
    /// Energy bar colour by lower bound: below 20 red, from 20 orange, from 40 yellow, from 70
    /// green, so 19.9 is still red.
    /// </summary>
    [Theory]
    [InlineData(19.9f, "Red")]
    [InlineData(20f, "Orange")]
    [InlineData(40f, "Yellow")]
    [InlineData(70f, "Green")]
    public void BarColourChangesAtItsThreshold(float value, string colour)
    {
        Pet.Energy = value;
        Ready();
        Assert.Equal(colour, Bar("Energy"));
    }

    [Fact]
    public void PetSelectionWrapsRoundBothWays()
    {
        // Starting from Characters[3], one step forward wraps to Zoomi and one back returns to
        // Fiuuu.
        Character.Selected = Character.Characters[3];
        Ready();
        Main.ChangeHanimonz(1);
        Assert.Equal("Zoomi", Text("Name"));
        Main.ChangeHanimonz(-1);
        Assert.Equal("Fiuuu", Text("Name"));
    }

    [Fact]
    public void StatsStayBetween0And100()
    {
        // Out-of-range stats are clamped on load, 150 to 100 and -20 to 0; later, 95 + 10 caps at
        // 100 and 5 - 10 stops at 0, with fills 1 and 0.
        Pet.Hungry = 150;
        Pet.Energy = -20;
        Pet.Train = 95;
        Pet.Minigames = 5;
        Ready();
        Assert.Equal((100f, 0f), (Pet.Hungry, Pet.Energy));
        Main.OnTrain(10);
        Main.OnMinigame(-10);
        Assert.Equal((100f, 0f), (Pet.Train, Pet.Minigames));
        Assert.Equal((1f, 0f), (Fill("Train"), Fill("Minigames")));
    }

    [Fact]
    public void OnlyTheArrowKeysCountTowardsTheLevel()
    {
        Ready();
        // OnTrain and OnMinigame calls between the arrow presses leave LevelTrain and
        // LevelMinigame at 2 each, and CountToLevel is off after the down arrow.
        Hold(KeyCode.UpArrow, 3);
        Main.OnTrain(5);
        Main.OnMinigame(5);
        Hold(KeyCode.DownArrow);
        Assert.Equal((2f, 2f), (Pet.LevelTrain, Pet.LevelMinigame));
        Assert.Equal(57f, Pet.Train);
        Assert.False(EventManager.CountToLevel);
    }

    [Fact]
    public void TutorialAllowsOnlyTheSleepThenTheMinigameZone()
    {
        // TutorialDone is left false: zone 2 is the only zone allowed at first, then zone 4 once
        // the actions menu has been toggled; zones 3 and 0 are refused.
        Character.UnlockCharacter("1", true);
        Load("Main Screen");
        Main.GoToZone(3);
        Host.Run(1);
        Assert.Equal("EatZone", Pet.CurrentZone);
        Main.GoToZone(2);
        Host.Run(5);
        Assert.Equal("SleepZone", Pet.CurrentZone);
        Main.OpenCloseActionsMenu();
        Host.Run(1);
        Main.GoToZone(4);
        Host.Run(5);
        Assert.Equal("MinigameZone", Pet.CurrentZone);
        Main.GoToZone(0);
        Host.Run(5);
        Assert.Equal("MinigameZone", Pet.CurrentZone);
    }
}
