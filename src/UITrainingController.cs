/*
 * Runs the training panel: it switches between the item setup view and the exercise view by
 * Character.Selected.DoingTrain, shows exercise progress as icons and a slider, and spends hunger,
 * energy and minigame stats through EventManager on each exercise. Control arrives by events:
 * StartTrain either plays a flash and the exercise animation or, when the CanTrain flag is off,
 * refuses. The button's DoExercise starts an animation, and FinishTrainExercise counts it in
 * ExerciseDone until the required number ends the cycle. Per-character, per-level positions place
 * the character and its mask for the two tree exercises.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UITrainingController : MonoBehaviour
{
    public UIItemsController ItemController;
    public GameObject TrainItemSetupGo;
    public GameObject TrainExerciseGo;
    public Image ExerciseImage;
    public Button ExerciseButton;
    public Slider SliderTrain;


    public Sprite Ac;
    public Sprite Ti;
    public Sprite Mel;
    public Sprite AcSpanish;
    public Sprite TiSpanihs;
    public Sprite MelSpanish;
    public Sprite ExerciceDone;
    public Sprite ExerciceToDo;
    public Image[] ExercicesToDo;

    public GameObject[] TrainMasks;

    /// <summary>
    /// Indexed by Character.Selected.Id - 1 in CorrectPositionTrain and UpdatePositions.
    /// </summary>
    public CorrectSetupTrainClass[] CorrectSetupTrain;

    private bool _canTrain;
    /// <summary>
    /// Number of exercises needed to finish the current training: 3 for break dance, otherwise the
    /// icon count.
    /// </summary>
    private int _exerciseTimes;
    private bool _tutorialTrainFinish;

    public float HungryPerTrainPercentage = 10f;
    public float EnergyPerTrainPercentage = 10f;
    public float MinigamePerTrainPercentage = 10f;

#region Instances
    /// <summary>
    /// One entry per character; LevelSetup is indexed by level - 1 and gives the mask and character
    /// local positions for each tree exercise.
    /// </summary>
    [System.Serializable]
    public class CorrectSetupTrainClass
    {
        public Transform ParentMask;
        public Transform Character;

        [System.Serializable]
        public class SubClass
        {
            [System.Serializable]
            public class SubSubClass
            {
                public Vector3 MaskPosition;
                public Vector3 CharacterPosition;
            }

            public SubSubClass TreeAbdominal;
            public SubSubClass TreeArms;
        }
        public SubClass[] LevelSetup;
        [HideInInspector]
        public Vector3 InitMaskPosition;
        [HideInInspector]
        public Vector3 InitCharacterPosition;
        /// <summary>
        /// Called from Start to remember the starting local positions; UpdatePositions restores the
        /// character's one after a training ends.
        /// </summary>
        public void GetInitPositions()
        {
            InitMaskPosition = ParentMask.localPosition;
            InitCharacterPosition = Character.localPosition;
        }
    }

    /// <summary>
    /// White with zero alpha, used to hide icons that the current training does not use.
    /// </summary>
    private Color _alpha = new Color(1f, 1f, 1f, 0f);
    #endregion
    
    // Use this for initialization
    IEnumerator Start () {
	    for (int i = 0; i < CorrectSetupTrain.Length; i++)
	    {
	        CorrectSetupTrain[i].GetInitPositions();
	    }

	    _exerciseTimes = ExercicesToDo.Length;
	    CheckTrain();
	    UpdateMaskStatus();
	    yield return new WaitForSeconds(0.5f);
	    CorrectPositionTrain();
	}

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            CorrectPositionTrain();
        }
    }

    private void CorrectPositionTrain()
    {
        // Positions are applied only for levels 1 and 2, so LevelSetup needs at least two entries.
        if (Character.Selected.Level > 2) return;

        // Applies only while the character is in one of the two tree trainings; any other training
        // leaves positions untouched.
        if (Character.Selected.TrainSelectedName == "TrainTreeAbs" && Character.Selected.InTrain)
        {
            int characterPosition = Character.Selected.Id - 1;
            int levelPosition = Character.Selected.Level - 1;
            CorrectSetupTrain[characterPosition].Character.localPosition = CorrectSetupTrain[characterPosition].LevelSetup[levelPosition].TreeAbdominal.CharacterPosition;
            CorrectSetupTrain[characterPosition].ParentMask.localPosition = CorrectSetupTrain[characterPosition].LevelSetup[levelPosition].TreeAbdominal.MaskPosition;
        }
        else if (Character.Selected.TrainSelectedName == "TrainTreeArms" && Character.Selected.InTrain)
        {
            int characterPosition = Character.Selected.Id - 1;
            int levelPosition = Character.Selected.Level - 1;
            CorrectSetupTrain[characterPosition].Character.localPosition = CorrectSetupTrain[characterPosition].LevelSetup[levelPosition].TreeArms.CharacterPosition;
            CorrectSetupTrain[characterPosition].ParentMask.localPosition = CorrectSetupTrain[characterPosition].LevelSetup[levelPosition].TreeArms.MaskPosition;
        }
    }

    /// <summary>
    /// Stored by the CanTrain event and read by StartTrain to decide between starting and refusing.
    /// </summary>
    private void CanTrain(bool v)
    {
        _canTrain = v;
    }

    #region CheckTrain
        private void CheckTrain()
        {
            UpdateMaskStatus();
            // Exactly one of the two views is active at a time.
            TrainItemSetupGo.SetActive(!Character.Selected.DoingTrain);
            TrainExerciseGo.SetActive(Character.Selected.DoingTrain);
            if (Character.Selected.DoingTrain)
            {
                SelectOwnerImage();
                UpdateExercicesDone();
                
                if(Character.Selected.TrainSelectedName == "TrainBreakDance"){
                    EventManager.OnStarParticles(true);
                    // Hides icons from the end down to index 3; with five icons, indices 4 and 3
                    // go transparent and three remain.
                    for (int i = ExercicesToDo.Length - 1; i > 2; i--)
                    {
                        ExercicesToDo[i].color = _alpha;
                    }
                    _exerciseTimes = 3;
                }
                else
                { 
                    for (int i = 0; i < ExercicesToDo.Length; i++)
                    {
                        ExercicesToDo[i].color = Color.white;                   
                    }
                    _exerciseTimes = ExercicesToDo.Length;
                }



                // The float cast keeps the ratio from truncating: 2 done out of 5 sets the slider
                // to 0.4.
                SliderTrain.value = (float)Character.Selected.ExercisesDone / _exerciseTimes;
            }
            
        }

        private void UpdateExercicesDone()
        {
            for (int i = 0; i < ExercicesToDo.Length; i++)
            {
                // Icon i shows as done once more than i exercises are done, so with 2 done, icons
                // 0 and 1 are marked.
                ExercicesToDo[i].sprite = (Character.Selected.ExercisesDone > i) ? ExerciceDone : ExerciceToDo;
            }
        }

        private void SelectOwnerImage()
        {

            // An owner matching no case leaves the sprite null, and null is what gets assigned.
            Sprite sprite = null;
            if(User.LanguageEnum == User.Languages.Spanish)
            {
                switch (User.Owner)
                {
                    case User.Guests.Ana:
                        sprite = AcSpanish;
                        break;
                    case User.Guests.Tielli:
                        sprite = TiSpanihs;
                        break;
                    case User.Guests.Melissa:
                        sprite = MelSpanish;
                        break;
                }
            }
            else
            {
                switch (User.Owner)
                {
                    case User.Guests.Ana:
                        sprite = Ac;
                        break;
                    case User.Guests.Tielli:
                        sprite = Ti;
                        break;
                    case User.Guests.Melissa:
                        sprite = Mel;
                        break;
                }
            }
            ExerciseImage.sprite = sprite;
        }
    #endregion

    #region Train
        private void StartTrain()
        {
            if (_canTrain)
            {
                Debug.Log("Level Train After: " + Character.Selected.LevelTrain);
                StartCoroutine(FlashPreparation());
            }
            else
            {
                // Refusal path: with enough energy the character asks for food, otherwise the
                // low-energy popup and a yawn are shown; both end by raising OnAction(false).
                if (Character.Selected.TrainEnergyEnough())
                {
                    EventManager.Anim.OnAskForFood();
                    EventManager.OnAction(false);
                }
                else
                {
                    EventManager.OnPopup(PopupsController.PopupTypes.TrainNeedEnergy);
                    EventManager.Anim.OnYawn();
                    EventManager.OnAction(false); 
                    
                }
                
            }
        }

        IEnumerator FlashPreparation()
        {
            // The button stays disabled through the flash and for 1.5 s after the animation
            // starts, so it cannot be pressed mid-transition.
            ExerciseButton.interactable = false;
            EventManager.OnFlash();
            yield return new WaitForSeconds(Flash.FlashTime);

            EventManager.Anim.OnTrainCorrectAnimation(ItemController.TrainingList[Character.Selected.TrainID].TrainType);
            // CheckTrain and CorrectPositionTrain run between OnFlash and OnUnflash, so the view
            // switch and repositioning happen during the flash.
            CheckTrain();
            CorrectPositionTrain();

            EventManager.OnUnflash();
            yield return new WaitForSeconds(1.5f);
            ExerciseButton.interactable = true;
        }

        public void DoExercise()
        {
            EventManager.OnAction(true);
            // The button is re-enabled by ExerciseDone, which arrives through the
            // FinishTrainExercise event.
            ExerciseButton.interactable = false;
            EventManager.Anim.OnTrainCorrectAnimation(ItemController.TrainingList[Character.Selected.TrainID].TrainType);
        }

        private void ExerciseDone()
        {

            UpdateStats();
            UpdateExercicesDone();
            SliderTrain.value = (float)Character.Selected.ExercisesDone / _exerciseTimes;

            // Reaching the required count starts the finishing sequence; otherwise the action ends
            // and the button can be pressed again.
            if (Character.Selected.ExercisesDone >= _exerciseTimes)
            {
                StartCoroutine(CheckTrainCicle());
            }
            else
            {
                EventManager.OnAction(false);
                ExerciseButton.interactable = true;
            }
        }

        IEnumerator CheckTrainCicle()
        {
            ExerciseButton.interactable = false;
            EventManager.OnFlash();
            yield return new WaitForSeconds(Flash.FlashTime);
            EventManager.OnAction(false);
            EventManager.OnUnflash();
            // Both flags are cleared before CheckTrain below, so it switches back to the item
            // setup view and skips the exercise setup.
            Character.Selected.DoingTrain = false;
            Character.Selected.InTrain = false;
            UpdateExercicesDone();
            EventManager.Anim.OnTrainFinish();
            User.Item.SetItem(ItemController.TrainingList[Character.Selected.TrainID].Name, -1);
            ItemController.TrainConsumePerMoney();
            CheckTrain();
            EventManager.OnUpdateScale();
            // Restores the character to the local position captured at Start, undoing the tree
            // placement.
            UpdatePositions();
            EventManager.OnFinishTrain();
            EventManager.OnPopup(PopupsController.PopupTypes.TrainFinish);
            EventManager.OnRefreshItem();
            EventManager.OnUnflash();
            ExerciseButton.interactable = false;
            EventManager.OnStarParticles(false);

            //Tutorial
            if (User.TutorialDone) yield break;
            // The tutorial screen change fires at most once per component instance, and only while
            // the tutorial is not done.
            if (_tutorialTrainFinish) yield break;

            _tutorialTrainFinish = true;
            EventManager.OnTutorialChangeScreen();
        }

        private void UpdateStats()
        {
            // A count already past the required number is reset to 0 and nothing is spent.
            if (Character.Selected.ExercisesDone > _exerciseTimes)
            {
                Character.Selected.ExercisesDone = 0;
                return;
            }
            // Each exercise grants Value / _exerciseTimes: a training with Value 30 over 5
            // exercises adds 6 per exercise.
            EventManager.OnTrain((float)ItemController.TrainingList[Character.Selected.TrainID].Value / _exerciseTimes);
            Debug.Log("Train Gained: " + ((float)ItemController.TrainingList[Character.Selected.TrainID].Value / _exerciseTimes));

            Debug.Log("Level Train Before "+ Character.Selected.ExercisesDone +" Exercice:" + Character.Selected.LevelTrain);

            // Costs scale with the training value: Value 30 gives trainBonus 0.3, so with 10
            // percent and 5 exercises hunger drops by 0.6 each time and by 3 over the whole
            // training.
            float trainBonus = ItemController.TrainingList[Character.Selected.TrainID].Value / 100f;


            EventManager.OnHungry(-(HungryPerTrainPercentage * trainBonus /_exerciseTimes));
            EventManager.OnEnergy(-(EnergyPerTrainPercentage * trainBonus / _exerciseTimes));
            EventManager.OnMinigames(-(MinigamePerTrainPercentage * trainBonus / _exerciseTimes));
        }
    #endregion

    #region DEBUG
        /// <summary>
        /// Bound to DebugResetAll; clears the exercise count and training flag and ends the action.
        /// </summary>
        void ResetDebug()
        {
            Character.Selected.ExercisesDone = 0;
            Character.Selected.DoingTrain = false;
            EventManager.OnAction(false);
        }
        #endregion


    #region Mask Status Manager

        private void UpdateMaskStatus()
        {
            // Each call starts its own delayed check; since each reads the zone when its 0.2 s
            // wait ends, the last one to finish sets the final mask state.
            StartCoroutine(FixTimeUpdateMaskStatus());
        }

        IEnumerator FixTimeUpdateMaskStatus()
        {
            yield return new WaitForSeconds(0.2f);
            Character.Zone z = Character.Selected.CurrentZoneEnum;
            // Masks are shown, and the training scale updated, only in the training zone; every
            // other zone hides them all.
            if (z == Character.Zone.TrainZone)
            {
                EventManager.OnTrainingUpdateScale();
                for (int i = 0; i < TrainMasks.Length; i++)
                {
                    TrainMasks[i].SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < TrainMasks.Length; i++)
                {
                    TrainMasks[i].SetActive(false);
                }
            }
        }

        private void UpdatePositions(){
            CorrectSetupTrain[Character.Selected.Id - 1].Character.localPosition = CorrectSetupTrain[Character.Selected.Id - 1].InitCharacterPosition;
        }


    #endregion

    void OnEnable()
    {
        EventManager.CanTrain += CanTrain;
        EventManager.StartTrain += StartTrain;
        // CheckTrain also calls UpdateMaskStatus, so a zone change starts two delayed mask checks.
        EventManager.ZoneChanged += CheckTrain;
        EventManager.DebugResetAll += ResetDebug;
        EventManager.FinishTrainExercise += ExerciseDone;
        EventManager.ChangeOwner += SelectOwnerImage;
        EventManager.CharacterChanged += UpdateExercicesDone;

        EventManager.ZoneChanged += UpdateMaskStatus;
        EventManager.CharacterChanged += UpdateMaskStatus;
    }

    void OnDisable()
    {
        // Every handler added in OnEnable is removed here, so events do not reach a disabled or
        // destroyed panel.
        EventManager.CanTrain -= CanTrain;
        EventManager.StartTrain -= StartTrain;
        EventManager.ZoneChanged -= CheckTrain;
        EventManager.DebugResetAll -= ResetDebug;
        EventManager.FinishTrainExercise -= ExerciseDone;
        EventManager.ChangeOwner -= SelectOwnerImage;
        EventManager.CharacterChanged -= UpdateExercicesDone;

        EventManager.ZoneChanged -= UpdateMaskStatus;
        EventManager.CharacterChanged -= UpdateMaskStatus;
    }

}
