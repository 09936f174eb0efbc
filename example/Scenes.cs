/*
 * Builds each scene in code as a tree of GameObjects. Register passes Host one build method per
 * scene name. Each build method creates objects through the Go and Add helpers, then fills the
 * components' public fields with the objects, sprites, clips and arrays they read at run time.
 * Objects made earlier are handed to later components, so several controllers share one instance,
 * such as the CodeUnlock popup or the character transforms. Arrays are filled in enum order, so an
 * enum value cast to int indexes the matching element.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes of this commit, built as the editor's scene files would join them: the real classes,
/// their references to each other, and plain new objects for everything else.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Once Host holds any scene, the method returns without calling AddScene again, so a
        // second call adds nothing.
        if (Host.Scenes.Count > 0)
            return;
        Host.AddScene("InitLoading", BuildInitLoading);
        Host.AddScene("Main Screen", BuildMainScreen);
        Host.AddScene("MinigameFiuuu", BuildMinigameFiuuu);
    }

    /// <summary>
    /// Parenting comes before SetActive, so an object set active under an inactive parent is still
    /// not active in hierarchy. A null parent leaves the object at the root.
    /// </summary>
    static GameObject Go(string name, bool active = true, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each call makes a new GameObject for the component; code that needs another component on an
    /// existing object calls AddComponent on it directly.
    /// </summary>
    static T Add<T>(string name, bool active = true, Transform parent = null) where T : Component, new()
    {
        return Go(name, active, parent).AddComponent<T>();
    }

    static TextMeshProUGUI Text(string name, Transform parent = null)
    {
        return Add<TextMeshProUGUI>(name, true, parent);
    }

    static RectTransform Rect(string name, bool active = true)
    {
        return Add<RectTransform>(name, active);
    }

    static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }

    static AudioClip Clip(string name, float length)
    {
        return new AudioClip { name = name, length = length };
    }

    /// <summary>
    /// Tags the camera MainCamera, the tag Camera.main looks up, and places it 10 units back on z.
    /// </summary>
    static void Camera(Vector3 position)
    {
        GameObject cam = Go("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = position;
        cam.AddComponent<Camera>();
    }

    static void BuildInitLoading()
    {
        LanguageController language = Add<LanguageController>("Language");
        language.ChangeIt = true;
        language.Language = User.Languages.Spanish;
        language.Localation = User.Localations.Spain;
        Add<InitLoading>("Init Loading");
    }

    static void BuildMainScreen()
    {
        Camera(new Vector3(0, 0, -10));
        Add<LanguageController>("Language");

        // The four pets stand at the middle of the screen, one model each, with their caress colliders.
        Transform[] characters = new Transform[4];
        Transform[] feet = new Transform[4];
        Animator[] animators = new Animator[4];
        CaressController.CaressClass[] colliders = new CaressController.CaressClass[4];
        // Names starts at 1, so i + 1 gives Zoomi for i = 0 up to Fiuuu for i = 3. Index i
        // therefore equals Character Id - 1, the index CharacterAnimationController uses on
        // Animators.
        for (int i = 0; i < 4; i++)
        {
            GameObject model = Go(((Character.Names)(i + 1)).ToString());
            model.transform.position = new Vector3(540, 900, 0);
            characters[i] = model.transform;
            animators[i] = model.AddComponent<Animator>();
            // Box sets each collider's world position after parenting, so the boxes keep these
            // positions whatever the model's position is. They span from the foot at y 600 up to
            // the head at y 1200, and the two face boxes sit 200 to each side of x 540.
            colliders[i] = new CaressController.CaressClass
            {
                Head = Box("Head", model.transform, new Vector3(540, 1200, 0), new Vector3(300, 200, 10)),
                FaceLeft = Box("FaceLeft", model.transform, new Vector3(340, 1050, 0), new Vector3(100, 100, 10)),
                FaceRight = Box("FaceRight", model.transform, new Vector3(740, 1050, 0), new Vector3(100, 100, 10)),
                Belly = Box("Belly", model.transform, new Vector3(540, 850, 0), new Vector3(300, 300, 10)),
                Foot = Box("Foot", model.transform, new Vector3(540, 600, 0), new Vector3(300, 100, 10))
            };
            feet[i] = colliders[i].Foot.transform;
        }

        ManagerQR qr = Add<ManagerQR>("QR");
        qr.frase = Text("QR Text");
        qr.popup = Go("QR Popup", false);

        PopupsController popups = Add<PopupsController>("Popups");
        popups.Parent = Go("Popups Parent", false);
        popups.Popups = new GameObject[4];
        // PopupTypes runs 0 to 3, so popup i is named after type i, and Popups[(int)type] in
        // ShowPopup finds the matching object. All four start inactive under the inactive parent.
        for (int i = 0; i < 4; i++)
            popups.Popups[i] = Go(((PopupsController.PopupTypes)i).ToString(), false, popups.Parent.transform);

        // The flash image starts hidden; Flash only switches it on and off on the Flash and
        // Unflash events.
        Add<Flash>("Flash").FlashGo = Go("Flash Image", false);

        SoundController sound = Add<SoundController>("Sound");
        // Effects is on the SoundController's own object and Music on a separate one, so
        // VolumeDown and VolumeUp change only the music source.
        sound.Effects = sound.gameObject.AddComponent<AudioSource>();
        sound.Music = Add<AudioSource>("Music");
        // UI.Click is 0, so the single clip at index 0 is the one PlaySound plays for a click.
        sound.UIClips = new[] { Clip("Click", 0.1f) };

        UIItemsController items = Add<UIItemsController>("Items");
        // List order sets the id that UseTraining receives: id 0 is Abdominals and id 6 is Break
        // Dance. Every item costs 5, so TrainConsumePerMoney passes -5 to OnCurrency.
        items.TrainingList = new List<ItemAtributes>
        {
            Training("Abdominals", ItemAtributes.TrainTypeEnum.Abs),
            Training("Tree Abdominal", ItemAtributes.TrainTypeEnum.TreeAbs),
            Training("Tree Arms", ItemAtributes.TrainTypeEnum.TreeArms),
            Training("Burpees", ItemAtributes.TrainTypeEnum.Burpees),
            Training("Squats", ItemAtributes.TrainTypeEnum.Squats),
            Training("Push Ups", ItemAtributes.TrainTypeEnum.PushUps2H),
            Training("Break Dance", ItemAtributes.TrainTypeEnum.BreakDance)
        };

        // The same animators array built with the models, indexed by character Id - 1, so triggers
        // reach only the selected pet's Animator.
        Add<CharacterAnimationController>("Animations").Animators = animators;

        UIMainController main = Add<UIMainController>("UI Main");
        main.QuestionMarkGo = Go("Question Mark");
        main.FinalMenuAnimPosition = new Vector2(0, 200);
        main.ScanOptionsPanel = Go("Scan Options", false);
        main.QR = qr;
        main.MenuButtonRT = Rect("Menu Button Icon");
        main.MenuButton = Go("Menu Button");
        main.MinigamePanel = Go("Minigame Panel", false);
        main.MinigameButton = Go("Minigame Button");
        main.MinigameSpr = Sprite("Minigame");
        main.MenuSpr = Sprite("Menu");
        main.MinigameImage = Add<Image>("Minigame Image");
        main.EatMenu = Go("Eat Menu");
        main.EnergizerMenu = Go("Energizer Menu");
        main.TrainingMenu = Go("Training Menu");
        main.NoItemsImage = Go("No Items");
        main.CurrencyText = Text("Currency");
        main.LevelText = Text("Level");
        main.NameText = Text("Name");
        main.HungryImage = Add<Image>("Hungry Fill");
        main.EnergyImage = Add<Image>("Energy Fill");
        main.TrainImage = Add<Image>("Train Fill");
        main.MinigamesImage = Add<Image>("Minigames Fill");
        main.ShopPanelRectTransform = Rect("Shop Panel", false);
        main.LimitBotRectTransform = Rect("Limit Bottom");
        // Limit Bottom gets a fixed 1080 by 300 rect starting at the origin.
        main.LimitBotRectTransform.rect = new Rect(0, 0, 1080, 300);
        main.ShopContainer = Go("Shop Container");
        main.LockUnlockText = Text("Lock Unlock");
        main.MenuButtons.Pivot = Rect("Menu Pivot");
        main.MenuButtons.Pivot.anchoredPosition = new Vector2(-400, -800);
        main.MenuButtons.AngleBetween = 0.25f;
        main.MenuButtons.Distance = 250;
        main.MenuButtons.MenuButtons = new RectTransform[5];
        // Zone runs 0 to 4, so button i is named after zone i, from EatZone Button to MinigameZone
        // Button, and all five start inactive.
        for (int i = 0; i < 5; i++)
            main.MenuButtons.MenuButtons[i] = Rect(((Character.Zone)i).ToString() + " Button", false);
        main.StatusBars.Images.Hungry = Add<Image>("Hungry Bar");
        main.StatusBars.Images.Energy = Add<Image>("Energy Bar");
        main.StatusBars.Images.Train = Add<Image>("Train Bar");
        main.StatusBars.Images.Minigames = Add<Image>("Minigames Bar");
        main.StatusBars.Sprites.Green = Sprite("Green");
        main.StatusBars.Sprites.Yellow = Sprite("Yellow");
        main.StatusBars.Sprites.Orange = Sprite("Orange");
        main.StatusBars.Sprites.Red = Sprite("Red");
        main.ButtonToFreezeWhenLevelUp = new[] { Add<Button>("Shop Button"), Add<Button>("Change Button") };
        main.NoLevelNeededSetup.Img1 = Add<Image>("Level Image 1");
        main.NoLevelNeededSetup.Img2 = Add<Image>("Level Image 2");
        main.NoLevelNeededSetup.Text1 = Text("Level Text 1");
        main.NoLevelNeededSetup.Text2 = Text("Level Text 2");
        // Index 3 is the CodeUnlock popup, the same object later given to the code controller as
        // PopupSubParent, so UI Main and Code Unlock act on one popup.
        main.CodeUnlockGo = popups.Popups[(int)PopupsController.PopupTypes.CodeUnlock];
        main.CodeScanImg = Add<Image>("Code Scan Image");
        main.CodeSpr = Sprite("Code");
        main.ScanSpr = Sprite("Scan");
        main.TestPanel = Go("Test Panel", false);

        UIZone zone = Add<UIZone>("Zones");
        zone.Zones = new UIZone.ZoneClass[5];
        for (int i = 0; i < 5; i++)
        {
            Character.Zone z = (Character.Zone)i;
            // Each entry joins zone i to its own container and background. Concatenating the enum
            // uses its name, so zone 0 yields EatZone Container and EatZone Background.
            zone.Zones[i] = new UIZone.ZoneClass { Zone = z, Container = Go(z + " Container"), BG = Go(z + " Background") };
        }
        zone.TrainExercises = Go("Train Exercises");

        UITrainingController training = Add<UITrainingController>("UI Training");
        training.ItemController = items;
        training.TrainItemSetupGo = Go("Train Setup");
        training.TrainExerciseGo = Go("Train Exercise", false);
        // The image, button, slider and the five to-do images are children of Train Exercise,
        // which starts inactive, so all of them stay hidden until it is shown.
        training.ExerciseImage = Add<Image>("Owner Image", true, training.TrainExerciseGo.transform);
        training.ExerciseButton = Add<Button>("Exercise Button", true, training.TrainExerciseGo.transform);
        training.SliderTrain = Add<Slider>("Train Slider", true, training.TrainExerciseGo.transform);
        training.Ac = Sprite("Ana");
        training.Ti = Sprite("Tielli");
        training.Mel = Sprite("Melissa");
        training.AcSpanish = Sprite("Ana Spanish");
        training.TiSpanihs = Sprite("Tielli Spanish");
        training.MelSpanish = Sprite("Melissa Spanish");
        training.ExerciceDone = Sprite("Done");
        training.ExerciceToDo = Sprite("To Do");
        training.ExercicesToDo = new Image[5];
        for (int i = 0; i < 5; i++)
            training.ExercicesToDo[i] = Add<Image>("Exercise " + i, true, training.TrainExerciseGo.transform);
        training.TrainMasks = new[] { Go("Train Mask Front"), Go("Train Mask Back") };
        training.CorrectSetupTrain = new UITrainingController.CorrectSetupTrainClass[4];
        // One setup per character, in the same order as characters, each with its own mask parent
        // named after the model, such as Mask Zoomi.
        for (int i = 0; i < 4; i++)
        {
            UITrainingController.CorrectSetupTrainClass setup = new UITrainingController.CorrectSetupTrainClass();
            setup.ParentMask = Go("Mask " + characters[i].name).transform;
            setup.Character = characters[i];
            setup.LevelSetup = new UITrainingController.CorrectSetupTrainClass.SubClass[2];
            // Each of the two levels raises mask and character by 10. Level 0 puts the tree
            // abdominal mask at y 120 and the character at (540, 1000, 0); level 1 puts them at y
            // 130 and (540, 1010, 0).
            for (int l = 0; l < 2; l++)
            {
                setup.LevelSetup[l] = new UITrainingController.CorrectSetupTrainClass.SubClass();
                setup.LevelSetup[l].TreeAbdominal = Offset(new Vector3(0, 120 + 10 * l, 0), new Vector3(540, 1000 + 10 * l, 0));
                setup.LevelSetup[l].TreeArms = Offset(new Vector3(0, 140 + 10 * l, 0), new Vector3(540, 1050 + 10 * l, 0));
            }
            training.CorrectSetupTrain[i] = setup;
        }

        UIMinigamesController minigames = Add<UIMinigamesController>("UI Minigames");
        minigames.TextMinigames.Hedgehog = "Roll through the forest!";
        minigames.TextMinigames.Kangaroo = "Jump as high as you can!";
        minigames.TextMinigames.Koala = "Climb the eucalyptus tree!";
        minigames.TextMinigames.Turtle = "Tilt to swim and dodge the mines!";
        minigames.MinigameText = Text("Minigame Text", minigames.transform);

        CaressController caress = Add<CaressController>("Caress");
        // The caress controller reads the same colliders array built with the models, one
        // CaressClass per character.
        caress.CaressColliders = colliders;

        CharacterPanelController panel = Add<CharacterPanelController>("Character Panel");
        panel.Text = Text("Panel Text", panel.transform);
        panel.Img = Add<Image>("Portrait", true, panel.transform);
        panel.Sprites = new Sprite[4];
        panel.Locutions.Spain = new AudioClip[4];
        panel.Locutions.English = new AudioClip[4];
        // Sprites and both locution arrays follow character order. Each clip is 20 long and is
        // named after its model plus es or en.
        for (int i = 0; i < 4; i++)
        {
            panel.Sprites[i] = Sprite(characters[i].name);
            panel.Locutions.Spain[i] = Clip(characters[i].name + " es", 20);
            panel.Locutions.English[i] = Clip(characters[i].name + " en", 20);
        }
        panel.Locutions.AS = Add<AudioSource>("Narration", true, panel.transform);
        panel.Locutions.SoundActivated = Sprite("Sound On");
        panel.Locutions.SoundMuted = Sprite("Sound Off");
        panel.Locutions.SoundImg = Add<Image>("Sound Image", true, panel.transform);
        panel.SoundButton = Go("Sound Button", true, panel.transform);

        ShadowController shadow = Add<ShadowController>("Shadow Controller");
        shadow.T = Go("Shadow", false).transform;
        // Fills the setups of all four characters the same way. The four floor exercises scale to
        // 1.1 and Break Dance to 1.3, and both tree exercises move to (0, -1.2, 75).
        foreach (ShadowController.CClass c in new[] { shadow.TSetup.Hedgehog, shadow.TSetup.Kangaroo, shadow.TSetup.Koala, shadow.TSetup.Turtle })
        {
            c.PushUps.Scale = c.Abdominals.Scale = c.Squats.Scale = c.Burpees.Scale = Vector3.one * 1.1f;
            c.TreeAbdominals.Position = c.TreeArms.Position = new Vector3(0, -1.2f, 75);
            c.BreakDance.Scale = Vector3.one * 1.3f;
        }

        TransformationFX fx = Add<TransformationFX>("Transformation FX");
        // The same characters array used by the training setups, so the effect acts on the four
        // model transforms.
        fx.Characters = characters;
        fx.SoundEffect = Clip("Transformation", 4);
        fx.ParticleEffects = new[] { Go("Sparks", false), Go("Stars", false) };
        fx.pMagicAura = Go("Magic Aura");

        CodeUnlockController code = Add<CodeUnlockController>("Code Unlock");
        code.ShakeTarget = code.transform;
        // Takes the popups parent and the CodeUnlock popup object from PopupsController, so
        // ClosePopup also hides the code popup.
        code.PopupParent = popups.Parent;
        code.PopupSubParent = popups.Popups[(int)PopupsController.PopupTypes.CodeUnlock];
        // Code Entry starts shown and Code Result hidden, both inside the CodeUnlock popup, so
        // neither is visible until that popup and its parent are active.
        code.popupCode = Go("Code Entry", true, code.PopupSubParent.transform);
        code.popupScanned = Go("Code Result", false, code.PopupSubParent.transform);
        code.CodeText = Add<UnityEngine.UI.Text>("Code Input", true, code.popupCode.transform);
        code.frase = Text("Code Sentence", code.popupScanned.transform);
        // One address per language: Spanish, English and German.
        code.Urls = new[]
        {
            new CodeUnlockController.UrlClass { Lang = User.Languages.Spanish, Url = "https://shop.example/es" },
            new CodeUnlockController.UrlClass { Lang = User.Languages.English, Url = "https://shop.example/en" },
            new CodeUnlockController.UrlClass { Lang = User.Languages.German, Url = "https://shop.example/de" }
        };
    }

    /// <summary>
    /// Parents the collider first and then sets its world position, so the given position is kept
    /// whatever the parent is.
    /// </summary>
    static BoxCollider Box(string name, Transform parent, Vector3 position, Vector3 size)
    {
        BoxCollider box = Add<BoxCollider>(name, true, parent);
        box.transform.position = position;
        box.size = size;
        return box;
    }

    /// <summary>
    /// Every training item has Value 30 and Price 5; only the name and the train type differ.
    /// </summary>
    static ItemAtributes Training(string name, ItemAtributes.TrainTypeEnum type)
    {
        return new ItemAtributes { Name = name, Value = 30, Price = 5, Type = ItemAtributes.ItemTypesEnum.Trainings, TrainType = type };
    }

    /// <summary>
    /// Pairs a mask position with a character position for one tree exercise at one level.
    /// </summary>
    static UITrainingController.CorrectSetupTrainClass.SubClass.SubSubClass Offset(Vector3 mask, Vector3 character)
    {
        return new UITrainingController.CorrectSetupTrainClass.SubClass.SubSubClass { MaskPosition = mask, CharacterPosition = character };
    }

    static void BuildMinigameFiuuu()
    {
        Camera(new Vector3(0, 0, -10));
        Add<LanguageController>("Language");
        Add<BackButton>("Back");

        GameObject player = Go("Fiuuu");
        // The player object holds the Rigidbody, audio source, collider and ControlFiuuu together,
        // tagged Player.
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        player.AddComponent<BoxCollider>();
        ControlFiuuu control = player.AddComponent<ControlFiuuu>();
        control.model = new GameObject[3];
        // Three level models, Fiuuu Level 1 to 3, are created as inactive children of the player.
        for (int i = 0; i < 3; i++)
            control.model[i] = Go("Fiuuu Level " + (i + 1), false, player.transform);
        control.textLives = Text("Lives");
        control.textLives.text = "3";
        // The score text is made at the root and then moved under the inactive final popup. Until
        // the popup opens, it stays hidden and Program's active-in-hierarchy check skips it.
        control.textActios = Text("Score", null);
        control.textMeters = Text("Meters");
        control.popupFinish = Go("Final Popup", false);
        control.textActios.transform.parent = control.popupFinish.transform;
        control.sLostLive = Clip("Lost Life", 1);

        // The mine is placed 0.5 right and 6 up, tagged Mina, with three materials, an explosion
        // object and an explosion clip of length 1.
        GameObject mine = Go("Mine");
        mine.tag = "Mina";
        mine.transform.position = new Vector3(0.5f, 6, 0);
        mine.AddComponent<Renderer>();
        mine.AddComponent<BoxCollider>();
        mine.AddComponent<AutoDestroyObj>();
        BombMine bomb = mine.AddComponent<BombMine>();
        bomb.materials = new[] { new Material { name = "Red" }, new Material { name = "Black" }, new Material { name = "Grey" } };
        bomb.pExplosion = Go("Explosion");
        bomb.sExplosion = Clip("Explosion", 1);

        // The jellyfish is placed 0.5 left and 10 up, above the mine, and tagged Medusa.
        GameObject jelly = Go("Jellyfish");
        jelly.tag = "Medusa";
        jelly.transform.position = new Vector3(-0.5f, 10, 0);
        jelly.AddComponent<BoxCollider>();
        jelly.AddComponent<AutoDestroyObj>();
        Medusa medusa = jelly.AddComponent<Medusa>();
        medusa.pElectric = Go("Electric");
        medusa.sElectric = Clip("Electric", 1);
    }
}
