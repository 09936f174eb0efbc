/*
 * Plays a UI sound on each click of this object's Button by raising EventManager.OnSound with the
 * UISound chosen here.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaySoundOnClick : MonoBehaviour {

    public SoundController.UI UISound;

    private Button _b;

    public void Start()
    {
        _b = GetComponent<Button>();

        _b.onClick.AddListener(delegate { EventManager.OnSound(UISound); });
    }
}
