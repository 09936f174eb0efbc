using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the host's clear, with the example's scene builders registered and the
/// game's unsaved session flags back at their start values.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Clear();
        Scenes.Register();
        User.CanInteractuate = User.OnAction = User.ZoneChanging = User.SecureDelayInteractuate = false;
        User.ShopOpened = User.PopupOpened = User.OptionsOpened = User.TutorialCaressScreen = User.BackToShop = false;
        EventManager.CountToLevel = false;
        foreach (Character c in Character.Characters)
            c.IsGoingToSleep = c.IsEating = c.IsWakingUp = false;
    }

    // Loads a scene and runs its first frame, so every Start has run.
    protected static void Load(string scene)
    {
        Host.Load(scene);
        Host.Step();
    }

    protected static T Find<T>()
    {
        return Host.Find<T>();
    }

    protected static GameObject Named(string name)
    {
        return Host.FindAll<Transform>().Find(t => t.name == name).gameObject;
    }
}
