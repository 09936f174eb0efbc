/*
 * Places the shadow transform T according to the selected character and what it is doing.
 * SelectCorrectCharacter picks that character's pose set from TSetup. UpdateShadow applies the
 * matching pose at once and again after a short delay. The subscriptions made in OnEnable rerun
 * these steps when the character, the zone or the training changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShadowController : MonoBehaviour {

    public Transform T;
    public TSetupClass TSetup;

    private CClass _s;
    private TClass _sleeping;

    [System.Serializable]
    public class TSetupClass
    {
        public CClass Hedgehog;
        public CClass Kangaroo;
        public CClass Koala;
        public CClass Turtle;
    }

    [System.Serializable]
    public class CClass
    {
        public TClass Standard;
        public TClass PushUps;
        public TClass Abdominals;
        public TClass Squats;
        public TClass TreeAbdominals;
        public TClass Burpees;
        public TClass TreeArms;
        public TClass BreakDance;
    }

    [System.Serializable]
    public class TClass
    {
        /// <summary>
        /// These defaults apply to any pose not edited in the inspector.
        /// </summary>
        public Vector3 Position = new Vector3(0, -1.6f, 75);
        public Vector3 Rotation = new Vector3(75, 0, 0);
        public Vector3 Scale = Vector3.one * 0.9f;
    }


    // Use this for initialization
    void Start ()
    {
        _s = new CClass();
        _sleeping = new TClass();
        // The sleeping pose moves the shadow far out of view rather than deactivating it.
        _sleeping.Position = new Vector3(9999, 9999, 9999);

        T.gameObject.SetActive(true);
        SelectCorrectCharacter();
    }

    void SelectCorrectCharacter()
    {
        // The four known ids map to their setups; any other id leaves _s as it was.
        switch (Character.Selected.Id)
        {
            case (int)Character.Names.Zoomi:
                _s = TSetup.Hedgehog; break;
            case (int)Character.Names.Kika:
                _s = TSetup.Kangaroo; break;
            case (int)Character.Names.Oalatu:
                _s = TSetup.Koala; break;
            case (int)Character.Names.Fiuuu:
                _s = TSetup.Turtle; break;
        }

        UpdateShadow();


    }

    void UpdateShadow()
    {
        StartCoroutine(DelayUpdate());
    }

    void SetCorrectTransform(TClass t)
    {
        T.position = t.Position;
        T.eulerAngles = t.Rotation;
        T.localScale = t.Scale;
    }

    IEnumerator DelayUpdate()
    {
        UpdateShadowReal();

        // The pose is applied twice, now and after 0.3 s, so character state that changes shortly
        // after the event is also reflected.
        yield return new WaitForSeconds(0.3f);

        UpdateShadowReal();
    }

    void UpdateShadowReal()
    {
        if (Character.Selected.DoingTrain)
        {
            // Training takes priority over sleeping, which takes priority over standing. Train
            // names without a case leave the shadow where it is, and both push-up variants share
            // one pose.
            switch (Character.Selected.TrainSelectedName) //No los hay todos
            {
                case "TrainAbs":
                    SetCorrectTransform(_s.Abdominals); break;
                case "TrainTreeAbs":
                    SetCorrectTransform(_s.TreeAbdominals); break;
                case "TrainTreeArms":
                    SetCorrectTransform(_s.TreeArms); break;
                case "TrainBurpees":
                    SetCorrectTransform(_s.Burpees); break;
                case "TrainSquats":
                    SetCorrectTransform(_s.Squats); break;
                case "TrainPushUps1H":
                case "TrainPushUps2H":
                    SetCorrectTransform(_s.PushUps); break;
                case "TrainBreakDance":
                    SetCorrectTransform(_s.BreakDance); break;

            }
        }
        else if(Character.Selected.IsSleeping || Character.Selected.IsGoingToSleep)
        {
            SetCorrectTransform(_sleeping);
        }
        else
        {
            SetCorrectTransform(_s.Standard);
        }
    }


    public void OnEnable()
    {
        // CharacterChanged reselects the pose set, while the other events only reapply the pose;
        // each subscription is removed in OnDisable.
        EventManager.CharacterChanged += SelectCorrectCharacter;
        EventManager.StartTrainReal += UpdateShadow;
        EventManager.ZoneChanged += UpdateShadow;
        EventManager.FinishTrain += UpdateShadow;
    }

    public void OnDisable()
    {
        EventManager.CharacterChanged -= SelectCorrectCharacter;
        EventManager.StartTrainReal -= UpdateShadow;
        EventManager.ZoneChanged -= UpdateShadow;
        EventManager.FinishTrain -= UpdateShadow;
    }

}
