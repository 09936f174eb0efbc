/*
 * Drives scene behaviours through the test host: each test loads a scene or builds GameObjects by
 * hand, feeds input with Host.Press, Host.MousePosition and Host.Step or Host.Run, then asserts on
 * components, User and Character state and what the stubs recorded, such as animator triggers,
 * played clips, drawn gizmos and GUI texts. The static helpers work on the host's shared mouse and
 * key state, so their order of press, step and release decides what the scene sees. Scene objects
 * are fetched with Find or Named only after Load has built them.
 */
using System;
using System.IO;
using Area730.Notifications;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BehaviourTests : SceneTest
{
    /// <summary>
    /// Marks the tutorial done, unlocks the character with id "1" and sets the selected character's
    /// level; the tests call it before Load so the scene starts from this state.
    /// </summary>
    static void ReadyPet(int level)
    {
        User.TutorialDone = true;
        Character.UnlockCharacter("1", true);
        Character.Selected.Level = level;
    }

    /// <summary>
    /// Presses the left button at (x, y), moves the pointer 8 units right or left on each of frames
    /// steps, then releases, taking frames + 2 steps in all. The moves alternate, so an odd count
    /// ends 8 right of x and an even one back on x: 25 frames gives 13 moves right and 12 left.
    /// </summary>
    static void Stroke(float x, float y, int frames)
    {
        Host.MousePosition = new Vector3(x, y, 0);
        Host.Press(KeyCode.Mouse0);
        Host.Step();
        for (int i = 0; i < frames; i++)
        {
            Host.MousePosition += new Vector3(i % 2 == 0 ? 8 : -8, 0, 0);
            Host.Step();
        }
        Host.Release(KeyCode.Mouse0);
        Host.Step();
    }

    /// <summary>
    /// Captures what act prints, for calls that report by writing a line; the finally puts the old
    /// writer back even if act throws, so later output is not swallowed.
    /// </summary>
    static string Output(Action act)
    {
        TextWriter old = Console.Out;
        StringWriter sw = new StringWriter();
        Console.SetOut(sw);
        try { act(); } finally { Console.SetOut(old); }
        return sw.ToString();
    }

    /// <summary>
    /// Takes a point in GUI coordinates, whose y counts down from the top, and flips it into screen
    /// space with Screen.height - guiY. It steps once with the button down and returns right after
    /// the release without stepping again.
    /// </summary>
    static void Click(float x, float guiY)
    {
        Host.MousePosition = new Vector3(x, Screen.height - guiY, 0);
        Host.Press(KeyCode.Mouse0);
        Host.Step();
        Host.Release(KeyCode.Mouse0);
    }

    [Fact]
    public void CharacterPanelShowsTheParagraphsAndNarratesWithTheMusicLowered()
    {
        Load("Main Screen");
        CharacterPanelController panel = Find<CharacterPanelController>();
        AudioSource music = Find<SoundController>().Music;
        // The panel text must hold four paragraphs split by blank lines and begin with the
        // localised first paragraph.
        Assert.Equal(4, panel.Text.text.Split("\n\n").Length);
        Assert.StartsWith(LanguageManager.GetText("zoomi1"), panel.Text.text);
        Assert.Equal("Zoomi", panel.Img.sprite.name);

        // Narration is a toggle: the first call plays the clip and lowers the music to 0.2, the
        // second stops it and puts the music back to 1.
        panel.PlayStopLocution();
        Assert.True(panel.Locutions.AS.isPlaying);
        Assert.Equal("Zoomi es", panel.Locutions.AS.clip.name);
        Assert.Equal(0.2f, music.volume);
        panel.PlayStopLocution();
        Assert.False(panel.Locutions.AS.isPlaying);
        Assert.Equal(1, music.volume);
        // Closing the panel mid-narration must stop it and reset the sound icon to the activated
        // sprite.
        panel.PlayStopLocution();
        panel.ClosePopup();
        Assert.False(panel.Locutions.AS.isPlaying);
        Assert.Same(panel.Locutions.SoundActivated, panel.Locutions.SoundImg.sprite);
        // Left to play through with no second call, the narration must still give the music its
        // full volume back and reset the icon once Host.Run(21) has gone by.
        panel.PlayStopLocution();
        Host.Run(21);
        Assert.Equal(1, music.volume);
        Assert.Same(panel.Locutions.SoundActivated, panel.Locutions.SoundImg.sprite);

        // Switching to character 1 rewrites the text for that pet; with German set, the reloaded
        // scene hides the sound button.
        EventManager.OnCharacterChange(1);
        Assert.StartsWith(LanguageManager.GetText("kika1"), panel.Text.text);
        Assert.True(Named("Sound Button").activeSelf);
        User.Language = "German";
        Load("Main Screen");
        Assert.False(Named("Sound Button").activeSelf);
    }

    [Fact]
    public void HeadStrokesAboveLevelOneWinACoinWhileThePoolLastsAndOtherPartsAnimate()
    {
        ReadyPet(2);
        User.CoinsCaress = 1;
        Load("Main Screen");
        // Set after Load, since the controller comes from the scene; a count of 10 lets the
        // 25-frame head stroke below earn a coin.
        Find<CaressController>().CaressTimesToWinCoin = 10;
        Animator animator = Find<CharacterAnimationController>().Animators[0];

        // y 1200 strokes the head and y 850 the belly; the head stroke takes the only coin in the
        // pool, leaving it at 0.
        Stroke(540, 1200, 25);
        Assert.Equal(1, User.Currency);
        Assert.Equal(0, User.CoinsCaress);
        Assert.Contains("CaressHead", animator.Triggers);
        Stroke(540, 850, 3);
        Assert.Contains("CaressBelly", animator.Triggers);

        // The pool refills with time: after Host.Run(15) it holds 1 again.
        Host.Run(15);
        Assert.Equal(1, User.CoinsCaress);
        animator.Triggers.Clear();
        // While a zone change is under way, a stroke fires no trigger and pays nothing, even with
        // a coin back in the pool.
        User.ZoneChanging = true;
        Stroke(540, 1200, 20);
        Assert.Empty(animator.Triggers);
        Assert.Equal(1, User.Currency);
    }

    [Fact]
    public void CaressPaysNothingAtLevelOneNorFromAnEmptyPoolAndRefillsUpToMaxCoins()
    {
        ReadyPet(1);
        User.CoinsCaress = 3;
        Load("Main Screen");
        CaressController caress = Find<CaressController>();
        // At level 1 a 10-frame stroke over a count of 5 still pays nothing and leaves the pool of
        // 3 untouched.
        caress.CaressTimesToWinCoin = 5;
        Stroke(540, 1200, 10);
        Assert.Equal(0, User.Currency);
        Assert.Equal(3, User.CoinsCaress);

        // Waiting refills the pool up to MaxCoins and no further.
        Host.Run(60);
        Assert.Equal(caress.MaxCoins, User.CoinsCaress);
        Character.Selected.Level = 2;
        // At level 2 an empty pool pays nothing, and with one coin back a 4-frame stroke against a
        // count of 5 pays nothing either, so currency stays 0.
        User.CoinsCaress = 0;
        Stroke(540, 1200, 10);
        User.CoinsCaress = 1;
        Stroke(540, 1200, 4);
        Assert.Equal(0, User.Currency);
    }

    [Fact]
    public void LevelUpLocksInputRunsTheEffectRaisesTheLevelAndUnlocks()
    {
        ReadyPet(1);
        Load("Main Screen");
        TransformationFX fx = Find<TransformationFX>();
        // The L key starts a level-up: while it runs, OnAction is set, interaction and the
        // freeze-listed buttons are locked, and the first particle effect shows.
        Host.Press(KeyCode.L);
        Host.Step();
        Assert.True(User.OnAction);
        Assert.False(User.CanInteractuate);
        Assert.False(Find<UIMainController>().ButtonToFreezeWhenLevelUp[0].interactable);
        Assert.True(fx.ParticleEffects[0].activeSelf);
        // After Host.Run(5.6f) the level is 2, the label reads 2/3 and everything is unlocked;
        // three more hide the particles and leave the first character at y rotation 210, compared
        // to one decimal place.
        Host.Run(5.6f);
        Assert.Equal(2, Character.Selected.Level);
        Assert.Equal("2/3", Find<UIMainController>().LevelText.text);
        Assert.False(User.OnAction);
        Assert.True(User.CanInteractuate);
        Assert.True(Find<UIMainController>().ButtonToFreezeWhenLevelUp[0].interactable);
        Host.Run(3);
        Assert.False(fx.ParticleEffects[0].activeSelf);
        Assert.Equal(210, fx.Characters[0].eulerAngles.y, 1);

        // Disables the first effect so only a TransformationFX2 wired to the same characters,
        // sound and particle effects answers the next OnLevelUp; it also gets its own
        // pTransParticles and finalParticle objects.
        fx.enabled = false;
        TransformationFX2 fx2 = new GameObject("FX2").AddComponent<TransformationFX2>();
        fx2.Characters = fx.Characters;
        fx2.FootCollider = fx.Characters;
        fx2.SoundEffect = fx.SoundEffect;
        fx2.pTransParticles = new[] { new GameObject("Particle") };
        fx2.ParticleEffects = fx.ParticleEffects;
        fx2.finalParticle = new GameObject("Final");
        // Steps once so the new component has run a frame before the event is raised.
        Host.Step();
        EventManager.OnLevelUp();
        Host.Run(1.1f);
        Assert.Equal(3, Character.Selected.Level);
        Assert.True(User.CanInteractuate);
        // Five copies of the particle object, named with Unity's (Clone) suffix, must exist after
        // 1.1 of host time.
        Assert.Equal(5, Host.FindAll<Transform>().FindAll(t => t.name == "Particle(Clone)").Count);
    }

    [Fact]
    public void PauseInSpanishSchedulesTomorrowsReminderAndResumeClears()
    {
        // Pausing, resuming and pausing again must leave exactly one reminder, so a resume cancels
        // what the pause before it scheduled.
        new GameObject("Notifications").AddComponent<LocalNotifications>();
        Host.Step();
        Host.Pause(true);
        Host.Pause(false);
        Host.Pause(true);
        Notification reminder = Assert.Single(AndroidNotifications.Scheduled);
        // The delay is in milliseconds from now; it must land tomorrow between 17:00 and 20:59, as
        // InRange includes both hour bounds.
        DateTime at = DateTime.Now.AddMilliseconds(reminder.delay);
        Assert.Equal(DateTime.Now.AddDays(1).Date, at.Date);
        Assert.InRange(at.Hour, 17, 20);
        Host.Pause(false);
        Assert.Empty(AndroidNotifications.Scheduled);

        // With English set, pausing schedules nothing.
        User.Language = "English";
        Host.Pause(true);
        Assert.Empty(AndroidNotifications.Scheduled);
    }

    [Fact]
    public void SmallBehavioursDoTheirOneThing()
    {
        Load("Main Screen");
        // Starting in SleepZone lets BackToEatZone show its effect; a single Host.Step then runs
        // every component built here before the asserts.
        Character.Selected.CurrentZone = "SleepZone";
        new GameObject("Back To Eat").AddComponent<BackToEatZone>();
        GameObject buttonGo = new GameObject("Sound Button");
        Button button = buttonGo.AddComponent<Button>();
        buttonGo.AddComponent<PlaySoundOnClick>();
        OpenUrl url = new GameObject("Url").AddComponent<OpenUrl>();
        url.androidUrl = "https://cards.example/android";
        Transform target = new GameObject("Target").transform;
        RotateAround rotate = new GameObject("Rotating").AddComponent<RotateAround>();
        rotate.Target = target;
        rotate.Speed = 90;
        rotate.transform.position = new Vector3(1, 0, 0);
        GameObject size = new GameObject("Size");
        TextMeshProUGUI sizeText = size.AddComponent<TextMeshProUGUI>();
        size.AddComponent<SizeScreen>();
        GameObject code = new GameObject("Action Code");
        Image codeImage = code.AddComponent<Image>();
        code.AddComponent<OnActionCode>().OnAction = true;
        GameObject flag = new GameObject("Flag");
        Image flagImage = flag.AddComponent<Image>();
        LanguageImageChanger changer = flag.AddComponent<LanguageImageChanger>();
        // Only Spanish gets a sprite, so the changer must pick it for the language in effect.
        Sprite spanish = new Sprite();
        changer.Languages = new[] { new LanguageImageChanger.LanguageClass { Language = User.Languages.Spanish, Spr = spanish } };
        // OnAction is set both globally and on the OnActionCode component, which must tint its
        // image green.
        User.OnAction = true;
        Host.Step();

        Assert.Equal("EatZone", Character.Selected.CurrentZone);
        // Invokes onClick directly, since nothing else raises it here; PlaySoundOnClick must have
        // hooked it to play the first UI clip.
        button.onClick.Invoke();
        Assert.Contains(Find<SoundController>().UIClips[0], AudioSource.Played);
        Assert.Contains("OpenURL: https://cards.example/android", Output(url.OpenAppUrl));
        // Starting at (1,0,0) around a target at the origin, one step at Speed 90 must end at
        // (0,0,-1), checked to three decimals.
        Assert.Equal(0, rotate.transform.position.x, 3);
        Assert.Equal(-1, rotate.transform.position.z, 3);
        Assert.Equal("6.000", sizeText.text);
        Assert.Equal(Color.green, codeImage.color);
        Assert.Same(spanish, flagImage.sprite);

        // Gizmos.Drawn collects one string per drawn box; with Hide set, a second OnDrawGizmos
        // must add nothing.
        DrawBoxCollider draw = new GameObject("Gizmo").AddComponent<DrawBoxCollider>();
        draw.Box = draw.gameObject.AddComponent<BoxCollider>();
        draw.transform.position = new Vector3(1, 2, 3);
        draw.SendMessage("OnDrawGizmos");
        Assert.Equal(Color.yellow + " (0.0, 0.0, 0.0) (1.0, 1.0, 1.0) at (1.0, 2.0, 3.0)", Assert.Single(Gizmos.Drawn));
        draw.Hide = true;
        draw.SendMessage("OnDrawGizmos");
        Assert.Single(Gizmos.Drawn);

        // A click at the screen point of a 50-by-50 collider at (100,100) must push its object to
        // z 90; the extra step runs a frame before the press.
        GameObject clickable = new GameObject("Clickable");
        clickable.AddComponent<BoxCollider>().size = new Vector3(50, 50, 1);
        clickable.transform.position = new Vector3(100, 100, 0);
        clickable.AddComponent<ColliderTest>();
        Host.Step();
        Host.MousePosition = new Vector3(100, 100, 0);
        Host.Press(KeyCode.Mouse0);
        Host.Step();
        Assert.Equal(new Vector3(100, 100, 90), clickable.transform.position);

        // Escape in the minigame scene returns to the main screen, loaded on the next step.
        Load("MinigameFiuuu");
        Host.Press(KeyCode.Escape);
        Host.Step();
        Assert.Equal("Main Screen", Application.loadedLevelName);
    }

    [Fact]
    public void ScreenshotKeysChangeResolutionPauseAndWriteThePng()
    {
        // Points Application.dataPath at a fresh temp folder with a screenshots subfolder, so
        // written files land where the test can read and delete them.
        string dir = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(dir, "screenshots"));
        Application.dataPath = dir;
        GameObject cam = new GameObject("Shot Camera");
        cam.AddComponent<Camera>();
        Screenshot shot = cam.AddComponent<Screenshot>();
        Host.Step();
        // W and S each switch the resolution, Z pauses by setting timeScale to 0, and Space writes
        // the shot under the name ScreenShotName gives for 640 by 960; only the file's first four
        // bytes are checked.
        Host.Press(KeyCode.W);
        Host.Step();
        Assert.Equal(Screenshot.ResolutionsEnum.Iphone5, shot.Resoluion);
        Host.Press(KeyCode.S);
        Host.Step();
        Assert.Equal(Screenshot.ResolutionsEnum.Iphone4, shot.Resoluion);
        Host.Press(KeyCode.Z);
        Host.Step();
        Assert.Equal(0, Time.timeScale);
        Host.Press(KeyCode.Space);
        Host.Step();
        byte[] png = File.ReadAllBytes(shot.ScreenShotName(640, 960));
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[..4]);

        // Switches to Render_axel in video mode: Space held for 0.06 of host time must write
        // frames up to 002 but not 003, named from Name and the resolution.
        shot.enabled = false;
        Render_axel video = cam.AddComponent<Render_axel>();
        video.Video = true;
        video.Path = dir;
        video.UseName = true;
        video.Name = "clip";
        Host.Step();
        Host.Press(KeyCode.Space);
        Host.Run(0.06f);
        Assert.True(File.Exists(Path.Combine(dir, "clip-Iphone4-002.png")));
        Assert.False(File.Exists(Path.Combine(dir, "clip-Iphone4-003.png")));
        // Every texture made along the way must be destroyed; Unity's == reports a destroyed
        // object as null.
        Assert.All(Texture2D.Made, t => Assert.True(t == null));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void QrDemoScenesShowTheScanAndLoadTheScannedScene()
    {
        // The scan reads its text from Console.In, so scene2 is fed in before the click at GUI
        // point (20, 80) on the QR Start! button.
        new GameObject("QR").AddComponent<QRGUI>();
        new GameObject("Game").AddComponent<GameManager>();
        Host.Step();
        Assert.Equal(new[] { "", "QR Start!" }, GUI.Texts);
        Console.SetIn(new StringReader("scene2"));
        Click(20, 80);
        Assert.Equal("scene2", MessageReceiver.Instance().QRInfo);
        // On the next step GameManager must load the scene at build index 2 for the scanned text.
        Host.Step();
        Assert.Equal(Host.BuildIndex[2], Application.loadedLevelName);

        // After Host.Clear, the scene-one GUI's button at the same point loads InitLoading, and
        // the scene-two GUI draws its greeting.
        Host.Clear();
        new GameObject("S1").AddComponent<S1GUI>();
        Host.Step();
        Assert.Contains("hallo, hier ist scene1!!!", GUI.Texts);
        Click(20, 80);
        Assert.Equal("InitLoading", Application.loadedLevelName);
        new GameObject("S2").AddComponent<S2GUI>();
        Host.Step();
        Assert.Contains("hello world!!!", GUI.Texts);
    }
}
