/*
 * Tests training sessions, the minigames panel and the swimming minigame, driving Main Screen or
 * MinigameFiuuu through the host's simulated frames and clock. Train prepares zone, coins and one
 * item, starts a training and waits out its flash. Exercise runs one exercise and ends it at once.
 * Hit sends an obstacle's collider to the turtle and runs one frame, and Score plays a timed run
 * that ends by losing every life. Stat checks rely on the selected pet's values starting at 50.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrainingMinigameTests : SceneTest
{
    // Starts training id in the train zone with one such item and 10 coins, past the 0.5 s flash.
    static UITrainingController Train(int id)
    {
        Character.Selected.CurrentZone = "TrainZone";
        User.Currency = 10;
        Load("Main Screen");
        UIItemsController items = Find<UIItemsController>();
        // Exactly one item is given, so the finished training can be seen to use it up (count 0).
        User.Item.SetItem(items.TrainingList[id].Name, 1);
        items.UseTraining(id);
        Host.Run(0.6f);
        return Find<UITrainingController>();
    }

    static void Exercise()
    {
        Find<UITrainingController>().DoExercise();
        // ExerciseFinished is called directly, so each call counts as one whole exercise without
        // waiting on the animation.
        Find<CharacterAnimationController>().ExerciseFinished();
    }

    static Animator Pet()
    {
        // Animators are indexed by pet Id minus one: Id 1 uses element 0.
        return Find<CharacterAnimationController>().Animators[Character.Selected.Id - 1];
    }

    [Fact]
    public void ATrainingRunsItsExercisesThenEndsWithItsCostAndPopup()
    {
        UITrainingController training = Train(1);
        Assert.True(training.TrainExerciseGo.activeSelf);
        Assert.False(training.TrainItemSetupGo.activeSelf);
        Assert.Equal(new Vector3(0, -1.2f, 75), Find<ShadowController>().T.position);
        for (int i = 1; i <= 5; i++)
        {
            Exercise();
            Assert.Equal(i, training.ExercicesToDo.Count(m => m.sprite == training.ExerciceDone));
            Assert.Equal(i / 5f, training.SliderTrain.value, 4);
            // Each exercise adds 6 training and takes 0.6 from hunger and energy, all starting at
            // 50. After five exercises: Train 80, Hungry and Energy 47, slider full.
            Assert.Equal(50 + 6 * i, Character.Selected.Train, 3);
            Assert.Equal(50 - 0.6f * i, Character.Selected.Hungry, 3);
            Assert.Equal(50 - 0.6f * i, Character.Selected.Energy, 3);
        }
        Assert.Contains("TrainTreeAbs", Pet().Triggers);
        Host.Run(0.6f);
        Assert.Equal(0, PlayerPrefs.GetInt("ItemTree Abdominal"));
        // Ten coins minus this training's cost leaves 5.
        Assert.Equal(5, User.Currency);
        Assert.True(Named("TrainFinish").activeSelf);
        Assert.True(training.TrainItemSetupGo.activeSelf);
        Assert.False(training.TrainExerciseGo.activeSelf);
    }

    [Fact]
    public void BreakDanceHasThreeExercisesAndTheShadowTakesItsTransform()
    {
        UITrainingController training = Train(6);
        // Training 6 sets the shadow to 1.3 while it runs and back to 0.9 when it ends. The fourth
        // exercise marker is transparent because this training has three.
        Assert.Equal(Vector3.one * 1.3f, Find<ShadowController>().T.localScale);
        Assert.Equal(0f, training.ExercicesToDo[3].color.a);
        for (int i = 1; i <= 3; i++)
        {
            Exercise();
            Assert.Equal(i / 3f, training.SliderTrain.value, 4);
        }
        // Three exercises reach the same 80 as five, so each adds 10 here.
        Assert.Equal(80f, Character.Selected.Train, 3);
        Host.Run(0.6f);
        Assert.True(Named("TrainFinish").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("ItemBreak Dance"));
        Assert.Equal(Vector3.one * 0.9f, Find<ShadowController>().T.localScale);
    }

    [Fact]
    public void KeyTReappliesTheTreeExerciseOffsets()
    {
        Character.Selected.Level = 2;
        Train(2);
        Transform pet = Named("Zoomi").transform, mask = Named("Mask Zoomi").transform;
        // Both are zeroed first, so the values checked below come from the T press.
        pet.localPosition = mask.localPosition = Vector3.zero;
        Host.Press(KeyCode.T);
        Host.Step();
        Assert.Equal(new Vector3(540, 1060, 0), pet.localPosition);
        Assert.Equal(new Vector3(0, 150, 0), mask.localPosition);
    }

    [Fact]
    public void TrainingIsRefusedWithoutFoodOrEnergy()
    {
        // Hunger 19 is refused and 50 is accepted. The same split holds for energy below.
        Character.Selected.Hungry = 19;
        UITrainingController training = Train(1);
        Assert.Contains("AskForFood", Pet().Triggers);
        Assert.False(training.TrainExerciseGo.activeSelf);
        Assert.False(Character.Selected.DoingTrain);
        Assert.False(User.OnAction);

        Character.Selected.Hungry = 50;
        Character.Selected.Energy = 19;
        training = Train(1);
        Assert.True(Named("TrainNeedEnergy").activeInHierarchy);
        Assert.Contains("Yawn", Pet().Triggers);
        Assert.False(training.TrainExerciseGo.activeSelf);
        Assert.False(User.OnAction);
    }

    [Fact]
    public void TheMinigamesPanelDescribesAndLoadsThePetsMinigame()
    {
        Load("Main Screen");
        UIMinigamesController minigames = Find<UIMinigamesController>();
        Assert.Equal("Roll through the forest!", minigames.MinigameText.text);
        // Switching the pet with ChangeHanimonz changes the minigame text to match.
        Find<UIMainController>().ChangeHanimonz(1);
        Assert.Equal("Jump as high as you can!", minigames.MinigameText.text);
        Find<UIMainController>().ChangeHanimonz(2);
        Assert.Equal("Tilt to swim and dodge the mines!", minigames.MinigameText.text);

        UIMainController main = Find<UIMainController>();
        // Each MinigamePopup call toggles the panel. The icon shows MenuSpr while it is open and
        // MinigameSpr while it is closed.
        main.MinigamePopup();
        Assert.True(main.MinigamePanel.activeSelf);
        Assert.Same(main.MenuSpr, main.MinigameImage.sprite);
        main.MinigamePopup();
        Assert.False(main.MinigamePanel.activeSelf);
        Assert.Same(main.MinigameSpr, main.MinigameImage.sprite);

        minigames.PlayMinigame();
        Host.Step();
        Assert.Equal("MinigameFiuuu", Application.loadedLevelName);
        // The pet chosen earlier opened MinigameFiuuu. Character 0 opens MinigameZoomi.
        Character.Selected = Character.Characters[0];
        Load("Main Screen");
        Find<UIMinigamesController>().PlayMinigame();
        Host.Step();
        Assert.Equal("MinigameZoomi", Application.loadedLevelName);
    }

    static ControlFiuuu Hit(Component obstacle)
    {
        ControlFiuuu turtle = Find<ControlFiuuu>();
        // The trigger handler is called directly with the obstacle's BoxCollider. The frame that
        // follows lets destroyed objects and spawned effects appear.
        turtle.OnTriggerEnter(obstacle.GetComponent<BoxCollider>());
        Host.Step();
        return turtle;
    }

    static int Copies(string name)
    {
        // Unity names instantiated copies with a "(Clone)" suffix.
        return Host.FindAll<Transform>().Count(t => t.name == name + "(Clone)");
    }

    [Fact]
    public void SwimmingCountsMetersSteersByTiltAndEndsWhenTheLivesRunOut()
    {
        Load("MinigameFiuuu");
        ControlFiuuu turtle = Find<ControlFiuuu>();
        Assert.True(Named("Fiuuu Level 1").activeSelf);
        // A tilt of 0.5 on x for one second gives 2 meters and moves the turtle right past 0.2.
        Host.Acceleration = new Vector3(0.5f, 0, 0);
        Host.Run(1);
        Assert.Equal("2", turtle.textMeters.text);
        Assert.True(turtle.transform.position.x > 0.2f);

        // The mine is destroyed and leaves three explosions. The jellyfish stays, so it can be hit
        // again until lives reach 0.
        Hit(Find<BombMine>());
        Assert.Empty(Host.FindAll<BombMine>());
        Assert.Equal(3, Copies("Explosion"));
        Assert.Equal("2", turtle.textLives.text);
        Medusa jelly = Find<Medusa>();
        Hit(jelly);
        Assert.NotNull(Find<Medusa>());
        Assert.Equal(3, Copies("Electric"));
        Assert.Equal("1", turtle.textLives.text);
        Hit(jelly);
        Assert.Equal("0", turtle.textLives.text);
        // The finish popup waits for time to pass after the last life is lost.
        Assert.False(turtle.popupFinish.activeSelf);

        // One second later the run has ended. Energy and hunger fell from 50 to 45, Train to 48,
        // and time is paused (timeScale 0).
        Host.Run(1);
        Assert.True(turtle.popupFinish.activeSelf);
        Assert.Equal(User.Currency.ToString(), turtle.textActios.text);
        Assert.Equal(70f, Character.Selected.Minigames);
        Assert.Equal(20f, Character.Selected.LevelMinigame);
        Assert.Equal(45f, Character.Selected.Energy);
        Assert.Equal(45f, Character.Selected.Hungry);
        Assert.Equal(48f, Character.Selected.Train);
        Assert.Equal(0f, Time.timeScale);
        // After the pause, reloading with ChangeLevel2 lets meters count again.
        turtle.ChangeLevel2();
        Host.Run(1.02f);
        Assert.Equal("2", Find<ControlFiuuu>().textMeters.text);
    }

    [Fact]
    public void LevelButtonsReloadWithTheirModelAndFallenObjectsGo()
    {
        Load("MinigameFiuuu");
        Action<ControlFiuuu>[] buttons = { c => c.ChangeLevel1(), c => c.ChangeLevel2(), c => c.ChangeLevel3() };
        // Levels go from 3 down to 1, and each time only the matching Fiuuu model is active.
        for (int level = 3; level >= 1; level--)
        {
            buttons[level - 1](Find<ControlFiuuu>());
            Host.Step();
            Host.Step();
            Assert.Equal(level, Character.Selected.Level);
            for (int m = 1; m <= 3; m++)
                Assert.Equal(m == level, Named("Fiuuu Level " + m).activeSelf);
        }

        // A mine at y -5.1 is removed and a jellyfish at -4.9 is kept, so the cutoff lies between
        // them.
        Named("Mine").transform.position = new Vector3(0, -5.1f, 0);
        Named("Jellyfish").transform.position = new Vector3(0, -4.9f, 0);
        Host.Step();
        Assert.Empty(Host.FindAll<BombMine>());
        Assert.NotNull(Find<Medusa>());
    }

    static int Score(string localation, float seconds)
    {
        // Localation is set before loading so the run uses that country's divisor.
        User.Localation = localation;
        Load("MinigameFiuuu");
        Host.Run(seconds);
        for (int i = 0; i < 3; i++)
            Hit(Find<Medusa>());
        // Three jellyfish hits use up all lives, and 1.1 s passes the end delay so the coins are
        // paid.
        Host.Run(1.1f);
        return User.Currency;
    }

    [Fact]
    public void TheScoreIsDistanceOver75InSpainOver45ElsewhereCappedAt150()
    {
        // The same 30 s gives fewer coins in Spain (20) than in Germany (34) because of the larger
        // divisor. 200 s reaches the 150 cap.
        Assert.Equal(20, Score("Spain", 30));
        Host.Clear();
        Assert.Equal(34, Score("Germany", 30));
        Host.Clear();
        Assert.Equal(150, Score("Germany", 200));
    }
}
