/*
 * Keeps one persistent object that schedules a single Android local notification for tomorrow
 * evening when the app goes to the background, and clears all notifications when it comes back.
 * Awake keeps a single instance across scene loads. OnApplicationPause chooses between scheduling
 * and clearing. MakeNotification builds the reminder text and its delay. A reminder is scheduled
 * only for users with notifications enabled and Spanish as the language.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Area730.Notifications;

public class LocalNotifications : MonoBehaviour
{

    #region VARIABLES
    private int ID_HUNGRY_NOTIFY = 10001;
    private int ID_ENERGY_NOTIFY = 10002;
    private int ID_TRAIN_NOTIFY = 10003;
    private int ID_MINIGAME_NOTIFY = 10004;
    private int ID_GLOBAL_NOTIFY = 10005;

    #endregion

    float TimePerRefresh = 3; // En segundos...
    float Quantity = 0.05f; //No tocar!

    private bool firstTime = true;

    #region BESIC
    static LocalNotifications Instance = null;
    /// <summary>
    /// A second copy is destroyed at once and returns early, so only the first instance survives,
    /// stays loaded and gets renamed.
    /// </summary>
    void Awake()
    {
        //Destroy other addition
        if (Instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }

        //Singelton
        Instance = this;
        DontDestroyOnLoad(gameObject);

        //Label
        name = "Local Notifications";
      
    }

    void Start()
    {

    }



    void Update()
    {      
    }
    #endregion

    /// <summary>
    /// Si hay pause!
    /// </summary>
    /// <param name="pause"></param>

    void OnApplicationPause(bool pause)
    {
        // The first callback takes the else branch whatever pause is, so it only clears
        // notifications; scheduling can happen only from the second callback on.
        if (pause && firstTime == false)
        {
            DateTime tomorrow = DateTime.Now.AddDays(1);
            int randomHour = UnityEngine.Random.Range(18, 21);

            DateTime tomorrowMorning = DateTime.Parse(tomorrow.Year + "-" + tomorrow.Month + "-" + tomorrow.Day + " " + randomHour + ":00:00");


            TimeSpan diferencia = DateTime.FromBinary(tomorrowMorning.ToBinary()) - DateTime.Now;

            if (User.Notifications && User.Language == "Spanish")
            {
               
                MakeNotification();

            }
        }
        else
        {
            // Reached on resume (pause false) and on the first callback; a reminder scheduled at
            // the last pause is dropped once the user is back.
            AndroidNotifications.clearAll();

        }
        firstTime = false;
    }

    void OnApplicationQuit()
    {

    }

    void MakeNotification()
    {

        string title = "Animonz";
        string message = string.Empty;

        string[] frases = {"Pst! Tus Animonz necesitan estar bien entrenados para completar su transformación, ¿a qué esperas?",
            "Hey! Tus Animonzs te están esperando para seguir con el entrenamiento, ¿estás listo?",
            "Ey! ¿Ya has transformado a todos tus Animonzs? ¡Te están esperando!"};

        // Integer Random.Range excludes its upper bound, so any of the three phrases can be
        // picked.
        message = frases[UnityEngine.Random.Range(0, frases.Length)];



        DateTime tomorrow = DateTime.Now.AddDays(1);
        // The upper bound 21 is excluded, so the hour is 18, 19 or 20.
        int randomHour = UnityEngine.Random.Range(18, 21);

        DateTime tomorrowMorning = DateTime.Parse(tomorrow.Year + "-" + tomorrow.Month + "-" + tomorrow.Day + " " + randomHour + ":00:00");


        // Example: at 22:30 with hour 19 the target is tomorrow 19:00, a 20.5 h gap, so segundos
        // is 73800 and the delay below is 73,800,000 ms; the largest possible gap (about 44 h)
        // still fits in an int.
        TimeSpan diferencia = DateTime.FromBinary(tomorrowMorning.ToBinary()) - DateTime.Now;

        int segundos = (int)diferencia.TotalSeconds;

        // Every reminder reuses ID_GLOBAL_NOTIFY; the delay is in milliseconds and the
        // notification fires once, not repeating.
        NotificationBuilder builder = new NotificationBuilder(ID_GLOBAL_NOTIFY, title, message);
        builder.setTicker(string.Empty).setDefaults(-1).setAlertOnlyOnce(true).setDelay(segundos * 1000).
            setRepeating(false).setAutoCancel(false).setColor(string.Empty).setInterval(0);
        AndroidNotifications.scheduleNotification(builder.build());

    }

}
