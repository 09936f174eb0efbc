/*
 * Keeps the background and container of the zone the selected character is in visible. ZoneChange
 * hides entries of the previous zone and shows those of the new one, tracking the previous zone in
 * a field. A character change rebuilds everything from the character's current zone. At level 3
 * and above only backgrounds are shown.
 */
using UnityEngine;

public class UIZone : MonoBehaviour {

    [System.Serializable]
    public class ZoneClass
    {
        public Character.Zone Zone;
        public GameObject Container;
        public GameObject BG;

        public void ShowZone()
        {
            BG.SetActive(true);
            if (Character.Selected.Level >= 3) return;
            Container.SetActive(true);
        }

        public void HideZone()
        {
            Container.SetActive(false);
            BG.SetActive(false);
        }
    }

    public ZoneClass[] Zones;
    public GameObject TrainExercises;

    private Character.Zone _previousZone;

    // Use this for initialization
    void Start () {
        HideAll();
        _previousZone = Character.Selected.CurrentZoneEnum;
        ZoneChange(_previousZone);

    }

    void HideAll()
    {
        for (int i = 0; i < Zones.Length; i++)
        {
            Zones[i].HideZone();
        }
    }

    /// <summary>
    /// Hides every entry whose zone differs from _previousZone.
    /// </summary>
    void HideAllExceptCurrent()
    {
        for (int i = 0; i < Zones.Length; i++)
        {
            if(_previousZone != Zones[i].Zone)
                Zones[i].HideZone();
        }
    }

    private void ZoneChange(Character.Zone z)
    {
        for (int i = 0; i < Zones.Length; i++)
        {
            // Every entry whose zone matches is hidden or shown, so several entries may share a
            // zone.
            if (_previousZone == Zones[i].Zone)
            {
                Zones[i].HideZone();
            }
        }

        for (int i = 0; i < Zones.Length; i++)
        {
            if (z == Zones[i].Zone)
            {
                Zones[i].ShowZone();
            }
        }
        // Must be stored last, since the next call hides entries by this value.
        _previousZone = z;
    }

    private void ShowInstantZone()
    {
        // Hides all entries first, so nothing from the previous character's zone stays visible
        // regardless of what _previousZone held.
        HideAll();
        _previousZone = Character.Selected.CurrentZoneEnum;
        ZoneChange(_previousZone);
        if (Character.Selected.Level >= 3)
            return;
        for (int i = 0; i < Zones.Length; i++)
        {
            if (Character.Selected.CurrentZoneEnum == Zones[i].Zone)
            {
                Zones[i].Container.SetActive(true);
            }
        }
    }

    void OnEnable()
    {
        EventManager.CharacterChanged += ShowInstantZone;
        EventManager.ZoneChange += ZoneChange;
    }

    void OnDisable()
    {
        EventManager.CharacterChanged -= ShowInstantZone;
        EventManager.ZoneChange -= ZoneChange;
    }
    

}
