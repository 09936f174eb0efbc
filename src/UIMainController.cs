/*
 * Drives the main screen of a character-care game: four status bars, level and currency labels, a
 * radial actions menu of zone buttons, and a sliding shop panel. It reads and writes static state
 * on Character.Selected and User, and reacts to EventManager events it subscribes to in OnEnable
 * and drops in OnDisable. Start positions the menu and shop, then refreshes everything, and
 * refreshes again after language-specific objects are destroyed. Zone buttons lead from GoToZone
 * into the ZoneChange coroutine, which holds User.ZoneChanging so that menu toggles and further
 * zone requests are refused until the flash and any sleep animation finish. Menu and shop motion
 * uses DOTween tweens started from coroutines.
 */
using DG.Tweening;
using TMPro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class UIMainController : MonoBehaviour
{

    public GameObject QuestionMarkGo;
    /// <summary>
    /// Remembers that the question mark was visible when the shop closed, so OpenCloseShop shows it
    /// again on the next open.
    /// </summary>
    private bool _questionMarkOpened;

    /// <summary>
    /// Anchored position the menu pivot slides to when the actions menu opens; the closed position
    /// is captured from the pivot in Start.
    /// </summary>
    public Vector2 FinalMenuAnimPosition;

    public GameObject ScanOptionsPanel;

    public ManagerQR QR;

    public RectTransform MenuButtonRT;
    public GameObject MenuButton;
    public GameObject MinigamePanel;
    public GameObject MinigameButton;
    public Sprite MinigameSpr, MenuSpr;
    public Image MinigameImage;
    public GameObject EatMenu;
    public GameObject EnergizerMenu;
    public GameObject TrainingMenu;

    public GameObject NoItemsImage;

    public TextMeshProUGUI CurrencyText;
    public TextMeshProUGUI LevelText;
    public TextMeshProUGUI NameText;
    public Image HungryImage;
    public Image EnergyImage;
    public Image TrainImage;
    public Image MinigamesImage;
    public RectTransform ShopPanelRectTransform;
    public RectTransform LimitBotRectTransform;
    public GameObject ShopContainer;
    public TextMeshProUGUI LockUnlockText;

    /// <summary>
    /// Layout for the radial zone buttons, which fan out around Pivot when the menu opens.
    /// </summary>
    public MenuButtonsClass MenuButtons;
    [System.Serializable]
    public class MenuButtonsClass
    {
        /// <summary>
        /// Each entry is a zone button; GoToZone treats the indices 0 to 4 as eat, energizer,
        /// sleep, training and minigame.
        /// </summary>
        public RectTransform[] MenuButtons;
        public RectTransform Pivot;
        public float StartAngle;
        public float AngleBetween;
        public float Distance;
        [HideInInspector]
        public Vector2[] MenuButtonsPos;

        /// <summary>
        /// Computes each button's open position by rotating the button for a moment, taking its up
        /// vector times Distance, then restoring zero position and rotation. The z rotation in
        /// degrees is angle * i * AngleBetween - StartAngle, so button 0 always points at
        /// -StartAngle and later buttons step away from it by a multiple of the angle taken from
        /// Pivot's direction. Must run before the menu first opens, since MenuButtonsPos is created
        /// here.
        /// </summary>
        public void SetupCorrectPositions()
        {
            MenuButtonsPos = new Vector2[MenuButtons.Length];
            var angle = Mathf.PI + Mathf.Atan2(Pivot.anchoredPosition.y, Pivot.anchoredPosition.x);
            for (int i = 0; i < MenuButtons.Length; i++)
            {
                MenuButtons[i].anchoredPosition = Pivot.anchoredPosition;
                MenuButtons[i].eulerAngles = new Vector3(0, 0, angle * i * AngleBetween - StartAngle);
                MenuButtons[i].anchoredPosition = MenuButtons[i].up * Distance;
                MenuButtonsPos[i] = MenuButtons[i].anchoredPosition;
                MenuButtons[i].anchoredPosition = Vector2.zero;
                MenuButtons[i].eulerAngles = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Holds the bar background images, their four colour sprites and the thresholds that
    /// SetCorrectBG compares stat values against.
    /// </summary>
    public StatusBarsClass StatusBars;
    [System.Serializable]
    public class StatusBarsClass
    {
        public ImagesClass Images;
        [System.Serializable]
        public class ImagesClass
        {
            public Image Hungry;
            public Image Energy;
            public Image Train;
            public Image Minigames;
        }
        public SrpitesClass Sprites;
        [System.Serializable]
        public class SrpitesClass
        {
            public Sprite Green;
            public Sprite Yellow;
            public Sprite Orange;
            public Sprite Red;
        }

        /// <summary>
        /// Thresholds are checked from red upward, so they only give four bands while BelowToRed
        /// &lt; BelowToOrange &lt; BelowToYellow.
        /// </summary>
        public float BelowToYellow = 70;
        public float BelowToOrange = 40;
        public float BelowToRed = 20;
    }

    /// <summary>
    /// Buttons made non-interactable between LevelUpEvent and EndlevelUpEvent.
    /// </summary>
    public Button[] ButtonToFreezeWhenLevelUp;

    public ElementsToHideForTestClass NoLevelNeededSetup;
    public void ShowHideLevelNoNeeded()
    {
        NoLevelNeededSetup.ShowHide();
    }
    [System.Serializable]
    public class ElementsToHideForTestClass
    {
        public Image Img1;
        public Image Img2;
        public TextMeshProUGUI Text1;
        public TextMeshProUGUI Text2;

        private bool _hide;
        /// <summary>
        /// _hide starts false, so the first call hides all four elements and the next call shows
        /// them again, alternating from then on.
        /// </summary>
        public void ShowHide()
        {
            Img1.enabled = _hide;
            Img2.enabled = _hide;
            Text1.enabled = _hide;
            Text2.enabled = _hide;
            _hide = !_hide;
        }
    }

    /// <summary>
    /// Tutorial progress: _tutorialMenuOpen marks a menu opened during the tutorial, and the two
    /// button flags record whether the sleep and minigame zone buttons have been pressed in their
    /// tutorial step. The minigame flag starts true so only the sleep button is awaited first.
    /// </summary>
    bool _tutorialMenuOpen;
    bool _tutorialMinigameButton = true;
    bool _tutorialSleepButton;
    public GameObject CodeUnlockGo;
    public Image CodeScanImg;
    public Sprite CodeSpr, ScanSpr;


    public GameObject TestPanel;

    /// <summary>
    /// _shopHided starts false, so the first EnableHideShop call hides ShopContainer.
    /// </summary>
    bool _menuOpened;
    bool _shopOpened;
    bool _shopHided;

    /// <summary>
    /// Set each frame to whether the mouse is held while the menu is open; Update reads the
    /// previous frame's value on release.
    /// </summary>
    bool _pressed;

    /// <summary>
    /// True from a menu toggle until ZoneButtonsEffect finishes; OpenCloseActionsMenu refuses new
    /// toggles while it is set.
    /// </summary>
    bool _animRunning;
    Vector2 _initMenuAnimPosition;

    /// <summary>
    /// Per-language lists of objects; Start destroys the flagged ones for the current language
    /// after its first refresh.
    /// </summary>
    public LanguageOnlyClass[] LanguageOnlyChanges;
    [System.Serializable]
    public class LanguageOnlyClass
    {
        public User.Languages Lang;
        public ObjectToHideShowClass[] ObjectToHideShow;
    }
    [System.Serializable]
    public class ObjectToHideShowClass
    {
        /// <summary>
        /// Only entries with this set are destroyed; entries left false are not touched.
        /// </summary>
        public bool Destroy;
        public GameObject Go;
    }

    /// <summary>
    /// Runs as a coroutine so language-specific objects are destroyed half a second after the first
    /// refresh, followed by a second RefreshAll. The English language gets the CodeSpr sprite on
    /// the scan button, every other language gets ScanSpr, matching ScanScene's split. Clearing the
    /// sleep, eat, wake-up, action and zone-changing flags first lets the menu and zone guards
    /// accept input in the new scene.
    /// </summary>
    IEnumerator Start()
    {
        CodeScanImg.sprite = User.LanguageEnum == User.Languages.English ? CodeSpr : ScanSpr;
        Character.Selected.IsGoingToSleep = false;
        Character.Selected.IsEating = false;
        Character.Selected.IsWakingUp = false;

        LockUnlockText.text =  VuforiaUser.UnlockAll ? "Lock All" : "Unlock All";
            
        User.OnAction = false;
        User.ZoneChanging = false;
        UserInteractuateUpdate();
        EventManager.OnCheckLimits();
        // Must run before the pivot position is stored and before any menu toggle, since
        // ZoneButtonsEffect reads MenuButtonsPos.
        MenuButtons.SetupCorrectPositions();
        _initMenuAnimPosition = MenuButtons.Pivot.anchoredPosition;
        // Parks the shop below the view by the bottom limit's height plus 190; the open position
        // used elsewhere is (0, -190).
        ShopPanelRectTransform.anchoredPosition = new Vector2(0, -LimitBotRectTransform.rect.height - 190f);
        EventManager.OnRefreshAllStates();
        // Passing zero drives the currency and level handlers, which in this class ignore the
        // argument and redraw from current values.
        EventManager.OnCurrency(0);
        EventManager.OnLevel(0);
        RefreshAll();
        // Set when returning to this scene from the shop, so the shop reappears open without
        // sliding; OpenShopInstantly clears the flag.
        if (User.BackToShop)
            OpenShopInstantly();
        UpdateMenuButtonStatus();
        yield return new WaitForSeconds(0.5f);
        // Compares the enum name as a string with User.Language, so an entry only matches when the
        // two spell the language identically.
        for (int i = 0; i < LanguageOnlyChanges.Length; i++)
        {
            if (LanguageOnlyChanges[i].Lang.ToString() == User.Language)
            {
                for (int j = 0; j < LanguageOnlyChanges[i].ObjectToHideShow.Length; j++)
                {
                    if (LanguageOnlyChanges[i].ObjectToHideShow[j].Destroy)
                        Destroy(LanguageOnlyChanges[i].ObjectToHideShow[j].Go);
                }
            }
        }
        RefreshAll();
    }

    /// <summary>
    /// Keyboard shortcuts: holding an arrow key changes all four stats by 1 per frame, with
    /// CountToLevel set only around that call. T toggles the test panel, G switches to the next
    /// character and L raises a level-up.
    /// </summary>
    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            EventManager.CountToLevel = true;
            StatusUp(1);
            EventManager.CountToLevel = false;
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            EventManager.CountToLevel = true;
            StatusUp(-1);
            EventManager.CountToLevel = false;
        }
        if (Input.GetKeyDown(KeyCode.T))
            TestPanel.gameObject.SetActive(!TestPanel.activeInHierarchy);
        else if (Input.GetKeyDown(KeyCode.G))
            EventManager.OnCharacterChange(1);
        else if (Input.GetKeyDown(KeyCode.L))
            LevelUp();
        // Releasing the mouse closes the menu only if the button was held on the previous frame
        // while the menu was open, because _pressed is updated after this check.
        if (Input.GetKeyUp(KeyCode.Mouse0))
            if (_pressed && _menuOpened)
                OpenCloseActionsMenu();
        _pressed = _menuOpened && Input.GetKey(KeyCode.Mouse0);
    }

    /// <summary>
    /// Full redraw of the selected character's bars, level, zone and name. Stats are on a 0 to 100
    /// scale, so Hungry 45 gives fill 0.45 and, with the default thresholds, a yellow background.
    /// </summary>
    void RefreshAll()
    {
        HungryImage.fillAmount = Character.Selected.Hungry / 100f;
        EnergyImage.fillAmount = Character.Selected.Energy / 100f;
        TrainImage.fillAmount = Character.Selected.Train / 100f;
        MinigamesImage.fillAmount = Character.Selected.Minigames / 100f;
        SetCorrectBG(Character.Selected.Hungry, StatusBars.Images.Hungry);
        SetCorrectBG(Character.Selected.Energy, StatusBars.Images.Energy);
        SetCorrectBG(Character.Selected.Train, StatusBars.Images.Train);
        SetCorrectBG(Character.Selected.Minigames, StatusBars.Images.Minigames);
        LevelText.text = Character.Selected.Level + "/3";
        // Passing the current zone ID makes GoToZone return at its first check, so no zone change
        // starts from here.
        ShowZone(Character.Selected.CurrentZoneID);
        RefreshCharacterName();
    }

    /// <summary>
    /// Same bar redraw as RefreshAll, without the level text, zone or name.
    /// </summary>
    void TimeRefresh()
    {
        HungryImage.fillAmount = Character.Selected.Hungry / 100f;
        EnergyImage.fillAmount = Character.Selected.Energy / 100f;
        TrainImage.fillAmount = Character.Selected.Train / 100f;
        MinigamesImage.fillAmount = Character.Selected.Minigames / 100f;
        SetCorrectBG(Character.Selected.Hungry, StatusBars.Images.Hungry);
        SetCorrectBG(Character.Selected.Energy, StatusBars.Images.Energy);
        SetCorrectBG(Character.Selected.Train, StatusBars.Images.Train);
        SetCorrectBG(Character.Selected.Minigames, StatusBars.Images.Minigames);
    }

    /// <summary>
    /// The character index argument is ignored; everything is read from Character.Selected, which
    /// is expected to point at the new character already.
    /// </summary>
    void RefreshCharacterSelected(int n)
    {
        UserInteractuateUpdate();
        RefreshAll();
        UpdateMenuButtonStatus();
        CheckButtons();
    }

    /// <summary>
    /// Interaction is allowed only for a character that is unlocked and awake.
    /// </summary>
    void UserInteractuateUpdate()
    {
        if (!Character.Selected.Unlocked || Character.Selected.IsSleeping)
            User.CanInteractuate = false;
        else
            User.CanInteractuate = true;
    }

    void RefreshCharacterName()
    {
        NameText.text = FirstCharToUpper(Character.Selected.TraducedName);
    }

    /// <summary>
    /// Toggles the unlocked state of character n by passing the opposite of its current state.
    /// </summary>
    void UnlockChar(int n)
    {
        Character.UnlockCharacter(n.ToString(), !Character.IsThisCharacterUnlocked(n.ToString()));
    }

    /// <summary>
    /// Picks the first band the value falls below. With defaults 20, 40 and 70: 15 gives red, 35
    /// orange, 69 yellow, and 70 or more green.
    /// </summary>
    void SetCorrectBG(float value, Image BG)
    {
        if (value < StatusBars.BelowToRed)
            BG.sprite = StatusBars.Sprites.Red;
        else if (value < StatusBars.BelowToOrange)
            BG.sprite = StatusBars.Sprites.Orange;
        else if (value < StatusBars.BelowToYellow)
            BG.sprite = StatusBars.Sprites.Yellow;
        else
            BG.sprite = StatusBars.Sprites.Green;
    }

    /// <summary>
    /// The four stat handlers ignore their argument and redraw from Character.Selected.
    /// </summary>
    void RefreshHungry(float n)
    {
        HungryImage.fillAmount = Character.Selected.Hungry / 100f;
        SetCorrectBG(Character.Selected.Hungry, StatusBars.Images.Hungry);
    }

    void RefreshEnergy(float n)
    {
        EnergyImage.fillAmount = Character.Selected.Energy / 100f;
        SetCorrectBG(Character.Selected.Energy, StatusBars.Images.Energy);
    }

    void RefreshTrain(float n)
    {
        TrainImage.fillAmount = Character.Selected.Train / 100f;
        SetCorrectBG(Character.Selected.Train, StatusBars.Images.Train);
    }

    void RefreshMinigames(float n)
    {
        MinigamesImage.fillAmount = Character.Selected.Minigames / 100f;
        SetCorrectBG(Character.Selected.Minigames, StatusBars.Images.Minigames);
    }

    void RefreshCurrency(int n)
    {
        CurrencyText.text = User.Currency.ToString();
    }

    void RefreshLevel(int n)
    {
        LevelText.text = Character.Selected.Level + "/3";
        CheckButtons();
    }

    /// <summary>
    /// At level 3 or more the eat, training and energizer menus are hidden along with NoItemsImage;
    /// below that, NoItemsImage is hidden only in the minigame or sleep zone. Nothing here shows
    /// these objects again.
    /// </summary>
    void CheckButtons()
    {
        if (Character.Selected.Level >= 3)
        {
            EatMenu.SetActive(false);
            TrainingMenu.SetActive(false);
            EnergizerMenu.SetActive(false);
            if (NoItemsImage != null)
                NoItemsImage.SetActive(false);
        }
        else if (Character.Selected.CurrentZoneEnum == Character.Zone.MinigameZone || Character.Selected.CurrentZoneEnum == Character.Zone.SleepZone)
        {
            if (NoItemsImage != null)
                NoItemsImage.SetActive(false);
        }
    }

    /// <summary>
    /// A character in training gets the must-finish-training popup; while going to sleep, eating or
    /// waking up the request is ignored.
    /// </summary>
    public void ChangeHanimonz(int n)
    {
        if (Character.Selected.InTrain)
        {
            EventManager.OnPopup(PopupsController.PopupTypes.MustFinishTrain);
        }
        else if (Character.Selected.IsGoingToSleep)
        {
            return;
        }
        else if (Character.Selected.IsEating)
        {
            return;
        }
        else if (Character.Selected.IsWakingUp)
        {
            return;
        }
        else
        {
            EventManager.OnCharacterChange(n);
            ShowZone(Character.Selected.CurrentZoneID);
        }
    }

    /// <summary>
    /// Flips _shopOpened through ChangeShopStatus, so it opens the shop only when the shop was
    /// closed, as it is at scene start.
    /// </summary>
    void OpenShopInstantly()
    {
        User.BackToShop = false;
        ChangeShopStatus();
        ShopPanelRectTransform.gameObject.SetActive(true);
        ShopPanelRectTransform.anchoredPosition = new Vector2(0, -190);
    }

    /// <summary>
    /// The shop's open state is mirrored into User.ShopOpened. Interaction is blocked while the
    /// shop is open, but only when no popup or options screen owns that flag.
    /// </summary>
    void ChangeShopStatus()
    {
        _shopOpened = !_shopOpened;
        User.ShopOpened = _shopOpened;
        if (!User.PopupOpened && !User.OptionsOpened)
            User.CanInteractuate = !_shopOpened;
    }

    /// <summary>
    /// Toggles the shop and slides the panel over 0.5 seconds between (0, -190) and the parked
    /// position below the bottom limit.
    /// </summary>
    public void OpenCloseShop()
    {
        ChangeShopStatus();
        if (_shopOpened)
        {
            if (_questionMarkOpened)
                QuestionMarkGo.SetActive(true);
            GoogleAnalytics.Client.SendEventHit("Access", "Shop", "Shop Opened", 1, false);
            EventManager.OnShopOpen();
            ShopPanelRectTransform.gameObject.SetActive(true);
            DOTween.To(
                        () => ShopPanelRectTransform.anchoredPosition,
                        value => ShopPanelRectTransform.anchoredPosition = value,
                        new Vector2(0, -190),
                        0.5f
                        ).SetEase(Ease.InOutSine);
        }
        else
        {
            // The question mark is hidden while the shop is closed, and remembered if it was
            // showing.
            if (QuestionMarkGo.activeInHierarchy)
            {
                QuestionMarkGo.SetActive(false);
                _questionMarkOpened = true;
            }
            else
            {
                _questionMarkOpened = false;
            }
            // The completion callback reads _shopOpened when the slide ends, so a shop reopened
            // mid-slide stays active.
            DOTween.To(
                        () => ShopPanelRectTransform.anchoredPosition,
                        value => ShopPanelRectTransform.anchoredPosition = value,
                        new Vector2(0, -LimitBotRectTransform.rect.height - 190f),
                        0.5f
                        ).SetEase(Ease.InOutSine).OnComplete(() => ShopPanelRectTransform.gameObject.SetActive(_shopOpened));
        }
    }

    /// <summary>
    /// Toggles the radial menu. Opening rotates the menu button to -45 degrees, moves the pivot at
    /// once and fans out the zone buttons after 0.5 seconds; closing pulls the buttons in first,
    /// returns the pivot after 0.5 seconds and rotates back after 0.3 seconds.
    /// </summary>
    public void OpenCloseActionsMenu()
    {
        if (_animRunning)
            return;
        if (Character.Selected.IsGoingToSleep)
            return;
        if (Character.Selected.IsEating)
            return;
        // During the tutorial a menu opened by the tutorial stays locked until the awaited zone
        // button is pressed. First the sleep button is awaited; closing afterwards clears the
        // minigame flag, so the next tutorial opening waits for the minigame button.
        if (!User.TutorialDone && _tutorialMenuOpen && (!_tutorialSleepButton || !_tutorialMinigameButton))
            return;
        if (!_menuOpened)
        {
            if (Character.Selected.IsWakingUp)
                return;
            if (Character.Selected.InTrain)
            {
                EventManager.OnPopup(PopupsController.PopupTypes.MustFinishTrain);
                return;
            }
            if (User.ZoneChanging)
                return;
            if (User.OnAction)
                return;
            MenuButtonRT.DOLocalRotate(new Vector3(0f, 0f, -45f), 0.7f, RotateMode.Fast).SetEase(Ease.InOutBack);
            // Opening requires no training, zone change or action in progress, and no wake-up
            // animation.
            StartCoroutine(MainMenuButtonEffect(0f, FinalMenuAnimPosition));
            StartCoroutine(ZoneButtonsEffect(0.5f, true));
            if (!User.TutorialDone && !_tutorialMenuOpen)
            {
                _tutorialMenuOpen = true;
                EventManager.OnTutorialChangeScreen();
            }
        }
        else
        {
            StartCoroutine(ZoneButtonsEffect(0f, false));
            StartCoroutine(MainMenuButtonEffect(0.5f, _initMenuAnimPosition));
            _tutorialMinigameButton = false;
            _tutorialMenuOpen = false;
            MenuButtonRT.DOLocalRotate(Vector3.zero, 0.7f, RotateMode.Fast).SetEase(Ease.InOutBack).SetDelay(0.3f);
        }
        // _animRunning is set after the coroutines start; each coroutine waits at least one frame
        // before clearing it, so the flag holds until the buttons finish.
        _menuOpened = !_menuOpened;
        _animRunning = true;

    }
    /// <summary>
    /// Waits t seconds, then tweens the pivot to pos over 0.5 seconds.
    /// </summary>
    IEnumerator MainMenuButtonEffect(float t, Vector2 pos)
    {
        yield return new WaitForSeconds(t);
        DOTween.To(
            () => MenuButtons.Pivot.anchoredPosition,
            value => MenuButtons.Pivot.anchoredPosition = value,
            pos,
            0.5f
            ).SetEase(Ease.InOutBack);
    }

    /// <summary>
    /// Opening activates one button per frame and staggers each slide by MenuButtonsEffect,
    /// clearing _animRunning 0.3 seconds after the last one starts. Closing starts every retract
    /// tween, waits 0.5 seconds, then deactivates all buttons.
    /// </summary>
    IEnumerator ZoneButtonsEffect(float t, bool enabled)
    {
        yield return new WaitForSeconds(t);
        if (enabled)
        {

            for (int i = 0; i < MenuButtons.MenuButtons.Length; i++)
            {
                MenuButtons.MenuButtons[i].gameObject.SetActive(true);
                yield return new WaitForEndOfFrame();
                StartCoroutine(MenuButtonsEffect(i, 0.075f, MenuButtons.MenuButtonsPos[i]));
                if (i == MenuButtons.MenuButtons.Length - 1)
                {
                    yield return new WaitForSeconds(0.3f);
                    _animRunning = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < MenuButtons.MenuButtons.Length; i++)
            {
                StartCoroutine(MenuButtonsEffect(i, 0.075f, Vector2.zero));
            }

            yield return new WaitForSeconds(0.5f);

            for (int i = 0; i < MenuButtons.MenuButtons.Length; i++)
            {
                MenuButtons.MenuButtons[i].gameObject.SetActive(false);
                _animRunning = false;
            }
        }
    }


    /// <summary>
    /// Delays button i by i * delay before a 0.35 second slide; with delay 0.075, button 3 starts
    /// after 0.225 seconds.
    /// </summary>
    IEnumerator MenuButtonsEffect(int i, float delay, Vector2 pos)
    {
        yield return new WaitForSeconds(i * delay);
        DOTween.To(
            () => MenuButtons.MenuButtons[i].anchoredPosition,
            value => MenuButtons.MenuButtons[i].anchoredPosition = value,
            pos,
            0.35f
            ).SetEase(Ease.OutBack);

    }

    /// <summary>
    /// Requests are ignored when the zone is already current, a zone change is running or an action
    /// such as a level-up is in progress.
    /// </summary>
    public void ShowZone(int i)
    {
        GoToZone(i);
    }

    public void GoToZone(int i)
    {
        if (Character.Selected.CurrentZoneID == i) return;
        if (User.ZoneChanging) return;
        if (User.OnAction) return;
        // In the tutorial only the awaited sleep (2) or minigame (4) press changes zone, and it
        // returns before touching the menu. Any other press starts no zone change and only reaches
        // the menu toggle below.
        if (!User.TutorialDone)
        {
            if (!_tutorialSleepButton && i == 2)
            {
                _tutorialSleepButton = true;
                EventManager.OnTutorialChangeScreen();
                StartCoroutine(ZoneChange(Character.Zone.SleepZone));
                return;
            }
            else if (!_tutorialMinigameButton && i == 4)
            {
                _tutorialMinigameButton = true;
                EventManager.OnTutorialChangeScreen();
                StartCoroutine(ZoneChange(Character.Zone.MinigameZone));
                return;
            }
        }
        else
        {

            // IDs outside 0 to 4 start no zone change but still toggle the menu.
            switch (i)
            {
                case 0:
                    StartCoroutine(ZoneChange(Character.Zone.EatZone));
                    break;
                case 1:
                    StartCoroutine(ZoneChange(Character.Zone.EnergizerZone));
                    break;
                case 2:
                    GoogleAnalytics.Client.SendEventHit("Zone", "Changed", "Sleep", 1, false);
                    StartCoroutine(ZoneChange(Character.Zone.SleepZone));
                    break;
                case 3:
                    GoogleAnalytics.Client.SendEventHit("Zone", "Changed", "Training", 1, false);
                    StartCoroutine(ZoneChange(Character.Zone.TrainZone));
                    break;
                case 4:
                    StartCoroutine(ZoneChange(Character.Zone.MinigameZone));
                    break;
            }
        }
        OpenCloseActionsMenu();
    }


    /// <summary>
    /// Leaving the sleep zone first plays the wake-up animation and waits 3 seconds. OnZoneChange
    /// is raised before CurrentZone is set and OnZoneChangedReal after it, so only listeners of the
    /// latter are sure to read the new zone from this step. Entering the sleep zone keeps
    /// ZoneChanging set for another 3.5 seconds while the sleep animation plays.
    /// </summary>
    IEnumerator ZoneChange(Character.Zone z)
    {
        User.ZoneChanging = true;
        if (Character.Selected.CurrentZoneEnum == Character.Zone.SleepZone)
        {
            EventManager.Anim.OnWakeUp();
            Character.Selected.CurrentZone = z.ToString();
            yield return new WaitForSeconds(3f);
        }
        EventManager.OnFlash();
        yield return new WaitForSeconds(Flash.FlashTime);
        User.CanInteractuate = true;
        EventManager.OnZoneChange(z);
        Character.Selected.CurrentZone = z.ToString();
        EventManager.OnZoneChangedReal();
        EventManager.OnUnflash();
        if (z == Character.Zone.SleepZone)
        {
            EventManager.Anim.OnGoToSleep();
            yield return new WaitForSeconds(3.5f);
        }
        User.ZoneChanging = false;
    }


    public void UnlockCharacter(int i)
    {
        EventManager.OnUnlockCharacter(i);
    }

    public void GetMoney(int i)
    {
        EventManager.OnCurrency(i);
    }

    /// <summary>
    /// Alternates ShopContainer between hidden and shown, starting with hidden.
    /// </summary>
    public void EnableHideShop()
    {
        ShopContainer.SetActive(_shopHided);
        _shopHided = !_shopHided;
    }

    /// <summary>
    /// Toggles the global unlock flag, then reloads the current scene so everything is rebuilt with
    /// the new state.
    /// </summary>
    public void UnlockLockAll()
    {
        VuforiaUser.UnlockAll = !VuforiaUser.UnlockAll;
        LockUnlockText.text = VuforiaUser.UnlockAll ? "Lock All" : "Unlock All"; 
        EventManager.OnRefreshItem();
        UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevelName);
    }



    /// <summary>
    /// Raises the same change for all four stats.
    /// </summary>
    public void StatusUp(int n)
    {
        EventManager.OnHungry(n);
        EventManager.OnEnergy(n);
        EventManager.OnTrain(n);
        EventManager.OnMinigames(n);
    }

    public void OnHungry(int n)
    {
        EventManager.OnHungry(n);
    }

    public void OnEnergy(int n)
    {
        EventManager.OnEnergy(n);
    }

    public void OnTrain(int n)
    {
        EventManager.OnTrain(n);
    }

    public void OnMinigame(int n)
    {
        EventManager.OnMinigames(n);
    }

    public void ResetAll()
    {
        EventManager.OnDebugResetAll();
    }

    public void LevelUp()
    {
        EventManager.OnLevelUp();
    }

    /// <summary>
    /// English toggles the options panel for choosing a scan type; any other language goes straight
    /// to the code-unlock popup.
    /// </summary>
    public void ScanScene()
    {
        if (User.LanguageEnum == User.Languages.English)
        {
            ScanOptionsPanel.SetActive(!ScanOptionsPanel.activeInHierarchy);
        }
        else
        {
            EventManager.OnPopup(PopupsController.PopupTypes.CodeUnlock);
        }
    }

    public void ScanCardsScene()
    {
        LoadLevel.Load("ScanUnlock");
    }

    public void ScanQRScene()
    {
        QR.InitScanning();
    }


    /// <summary>
    /// Blocks zone changes, menu opening and interaction and freezes the listed buttons until
    /// EndlevelUpEvent undoes all of it.
    /// </summary>
    void LevelUpEvent()
    {
        User.OnAction = true;
        User.CanInteractuate = false;
        for (int i = 0; i < ButtonToFreezeWhenLevelUp.Length; i++)
        {
            ButtonToFreezeWhenLevelUp[i].interactable = false;
        }
        UpdateMenuButtonStatus();
    }

    void EndlevelUpEvent()
    {
        User.OnAction = false;
        User.CanInteractuate = true;
        for (int i = 0; i < ButtonToFreezeWhenLevelUp.Length; i++)
        {
            ButtonToFreezeWhenLevelUp[i].interactable = true;
        }
    }

    /// <summary>
    /// Flips the tutorial-done flag and reloads the scene so the tutorial flow restarts from that
    /// state.
    /// </summary>
    public void TestTutorial()
    {
        User.TutorialDone = !User.TutorialDone;
        UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevelName);
    }

    /// <summary>
    /// Applies the button layout now and again at the end of the frame, so changes other code makes
    /// during this frame are overridden.
    /// </summary>
    void UpdateMenuButtonStatus()
    {
        StartCoroutine(FixTimeUpdateMenuButtonStatus());
    }

    /// <summary>
    /// At level 3 or more the minigame button replaces the menu button; its sprite is MinigameSpr
    /// while the minigame panel is hidden and MenuSpr while it is shown.
    /// </summary>
    IEnumerator FixTimeUpdateMenuButtonStatus()
    {
        if (Character.Selected.Level >= 3)
        {
            MenuButton.gameObject.SetActive(false);
            MinigameButton.SetActive(true);
            EatMenu.SetActive(false);
            MinigameImage.sprite = !MinigamePanel.activeInHierarchy ? MinigameSpr : MenuSpr;
        }
        else
        {
            MenuButton.gameObject.SetActive(true);
            MinigameButton.SetActive(false);
        }
        yield return new WaitForEndOfFrame();
        if (Character.Selected.Level >= 3)
        {
            MenuButton.gameObject.SetActive(false);
            MinigameButton.SetActive(true);
            EatMenu.SetActive(false);
            MinigameImage.sprite = !MinigamePanel.activeInHierarchy ? MinigameSpr : MenuSpr;
        }
        else
        {
            MenuButton.gameObject.SetActive(true);
            MinigameButton.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles the minigame panel and swaps the button sprite by the same rule.
    /// </summary>
    public void MinigamePopup()
    {
        MinigamePanel.SetActive(!MinigamePanel.activeInHierarchy);
        MinigameImage.sprite = !MinigamePanel.activeInHierarchy ? MinigameSpr : MenuSpr;
    }

    public void ReloadScene()
    {
        LoadLevel.Load(UnityEngine.Application.loadedLevelName);
    }


    /// <summary>
    /// Closes the menu with the same animation as OpenCloseActionsMenu, but only after the tutorial
    /// and without its guards, without setting _animRunning and without touching the tutorial
    /// flags.
    /// </summary>
    void CloseMenuWhenThrow()
    {
        if (_menuOpened && User.TutorialDone)
        {
            StartCoroutine(ZoneButtonsEffect(0f, false));
            StartCoroutine(MainMenuButtonEffect(0.5f, _initMenuAnimPosition));
            MenuButtonRT.DOLocalRotate(Vector3.zero, 0.7f, RotateMode.Fast).SetEase(Ease.InOutBack).SetDelay(0.3f);
            _menuOpened = false;
        }
    }

    /// <summary>
    /// Subscribes each handler; OnDisable removes exactly the same set so a disabled controller
    /// stops receiving these events.
    /// </summary>
    void OnEnable()
    {
        EventManager.QRSCan += ScanQRScene;
        EventManager.CloseMenu += CloseMenuWhenThrow;
        EventManager.Hungry += RefreshHungry;
        EventManager.Energy += RefreshEnergy;
        EventManager.Train += RefreshTrain;
        EventManager.Minigames += RefreshMinigames;
        EventManager.RefreshAllStates += RefreshAll;
        EventManager.TimeRefresh += TimeRefresh;
        EventManager.Currency += RefreshCurrency;
        EventManager.Level += RefreshLevel;
        EventManager.UnlockCharacter += UnlockChar;
        EventManager.CharacterChange += RefreshCharacterSelected;
        EventManager.ShopClose += OpenCloseShop;
        EventManager.LevelUp += LevelUpEvent;
        EventManager.EndLevelUp += EndlevelUpEvent;
    }

    void OnDisable()
    {
        EventManager.QRSCan -= ScanQRScene;
        EventManager.CloseMenu -= CloseMenuWhenThrow;
        EventManager.Hungry -= RefreshHungry;
        EventManager.Energy -= RefreshEnergy;
        EventManager.Train -= RefreshTrain;
        EventManager.Minigames -= RefreshMinigames;
        EventManager.RefreshAllStates -= RefreshAll;
        EventManager.TimeRefresh -= TimeRefresh;
        EventManager.Currency -= RefreshCurrency;
        EventManager.Level -= RefreshLevel;
        EventManager.UnlockCharacter -= UnlockChar;
        EventManager.CharacterChange -= RefreshCharacterSelected;
        EventManager.ShopClose -= OpenCloseShop;
        EventManager.LevelUp -= LevelUpEvent;
        EventManager.EndLevelUp -= EndlevelUpEvent;
    }

    /// <summary>
    /// Capitalises only the first character, so "rex" gives "Rex"; an empty string makes First
    /// throw InvalidOperationException.
    /// </summary>
    public string FirstCharToUpper(string input)
    {
        char c = input.First();
        return c.ToString().ToUpper() + input.Substring(1);
    }
}
