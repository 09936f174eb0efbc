/*
 * Keeps the player's settings, progress and unlocks as static properties that read and write
 * PlayerPrefs or PlayerPrefsX on every access, so nothing is cached and each read sees the latest
 * write. The code, QR and item methods build each key by putting a fixed prefix before the given
 * string, while the public static bools are plain fields kept only in memory.
 */
using UnityEngine;

public class User : MonoBehaviour
{
    [System.Serializable]
    public enum Localations
    {
        Spain
    }

    [System.Serializable]
    public enum Languages
    {
        Spanish,
        English,
        German
    }

    public static bool FirstTime
    {
        get { return PlayerPrefsX.GetBool("FirstTime"); }
        set { PlayerPrefsX.SetBool("FirstTime", value); }
    }

    [System.Serializable]
    public enum Guests
    {
        Ana,
        Tielli,
        Melissa
    }

    /// <summary>
    /// UI and interaction flags shared by every caller; they start false and, unlike the properties
    /// around them, are not saved.
    /// </summary>
    public static bool CanInteractuate;
    public static bool OnAction;
    public static bool ZoneChanging;
    public static bool SecureDelayInteractuate;
    public static bool ShopOpened;
    public static bool PopupOpened;
    public static bool OptionsOpened;
    public static bool TutorialCaressScreen;
    public static bool BackToShop;

    public static string Language
    {
        get { return PlayerPrefs.GetString("Language", "Spanish"); }
        set { PlayerPrefs.SetString("Language", value); }
    }

    public static Languages LanguageEnum
    {
        // Enum.Parse is case-sensitive: the default "Spanish" gives Languages.Spanish, while a
        // stored "spanish" or any other non-member throws ArgumentException.
        get { return (Languages)System.Enum.Parse(typeof(Languages), Language); }
    }

    public static string Localation
    {
        get { return PlayerPrefs.GetString("Localation", "Spain"); }
        set { PlayerPrefs.SetString("Localation", value); }
    }

    public static bool LanguageSelected
    {
        get { return PlayerPrefsX.GetBool("LanguageSelected"); }
        set { PlayerPrefsX.SetBool("LanguageSelected", value); }
    }

    public static bool Sound
    {
        get { return PlayerPrefsX.GetBool("Sound", true); }
        set { PlayerPrefsX.SetBool("Sound", value); }
    }

    public static bool Notifications
    {
        get { return PlayerPrefsX.GetBool("Notifications", true); }
        set { PlayerPrefsX.SetBool("Notifications", value); }
    }

    public static bool TutorialDone
    {
        get { return PlayerPrefsX.GetBool("TutorialDone"); }
        set { PlayerPrefsX.SetBool("TutorialDone", value); }
    }

    public static int Currency
    {
        get { return PlayerPrefs.GetInt("Currency"); }
        set { PlayerPrefs.SetInt("Currency", value); }
    }

    public static int CoinsCaress
    {
        get { return PlayerPrefs.GetInt("CoinsCaress"); }
        set { PlayerPrefs.SetInt("CoinsCaress", value); }
    }

    public static int NumCodeQR
    {
        get { return PlayerPrefs.GetInt("NumCodeQR"); }
        set { PlayerPrefs.SetInt("NumCodeQR", value); }
    }

    public static Guests Owner
    {
        // Stored as the enum's int, so the default Ana is 0; an int with no matching member casts
        // without error.
        get { return (Guests)PlayerPrefs.GetInt("Owner", (int)Guests.Ana); }
        set { PlayerPrefs.SetInt("Owner", (int)value); }
    }

    public static void CodeUnlock(string code)
    {
        // The prefix keeps these keys apart from AddQRCode's: code "A7" sets "CodeA7", while the
        // QR method sets "QRCodeA7".
        PlayerPrefsX.SetBool("Code" + code, true);
    }

    public static bool IsThisCodeUnlocked(string code)
    {
        return PlayerPrefsX.GetBool("Code" + code);
    }

    public static void AddQRCode(string code)
    {
        PlayerPrefsX.SetBool("QRCode" + code, true);
    }

    public static bool DoesThatQRCodeExist(string code)
    {
        return PlayerPrefsX.GetBool("QRCode" + code);
    }

    public static class Item
    {
        public static void SetItem(string name, int amount)
        {
            // Adds rather than sets: a missing key reads 0, so 3 stored plus -1 stores 2, and
            // nothing keeps the count from going negative.
            PlayerPrefs.SetInt("Item" + name, PlayerPrefs.GetInt("Item" + name) + amount);
        }
    }
}
