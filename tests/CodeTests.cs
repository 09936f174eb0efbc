/*
 * Checks the two ways codes are redeemed: typing one into CodeUnlockController, and scanning a
 * promo QR link with ManagerQR, which asks a local CodeServer whether the code is accepted. Tests
 * assert the popup text, User.Currency, the Item PlayerPrefs counts and whether closing reloads
 * the main screen, telling a fresh scene from the same one by comparing Find results. The last
 * test checks how ItemList tags code-locked items per language.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CodeTests : SceneTest
{
    /// <summary>
    /// Spanish messages shared by several tests.
    /// </summary>
    const string AlreadyScanned = "¡Ups! Ya has escaneado este código, escanea otro.";
    const string NoQR = "Ups!\n\nEste código QR no existe";

    /// <summary>
    /// Types text into the code field and submits it, returning the controller so the caller can
    /// check frase and the popups.
    /// </summary>
    static CodeUnlockController Submit(string text)
    {
        CodeUnlockController code = Find<CodeUnlockController>();
        code.CodeText.text = text;
        code.SubmitCode();
        return code;
    }

    /// <summary>
    /// Points the manager at url and sends a link whose last path segment is the code, then steps
    /// once so the reply is handled before the asserts.
    /// </summary>
    static ManagerQR Scan(string url, string code)
    {
        ManagerQR qr = Find<ManagerQR>();
        qr.url = url;
        qr.SendPincode("https://m.qrpromo.example/h/" + code);
        Host.Step();
        return qr;
    }

    /// <summary>
    /// Owned count of an item, 0 when never set, as PlayerPrefs.GetInt returns 0 for a missing key.
    /// </summary>
    static int Item(string name)
    {
        return PlayerPrefs.GetInt("Item" + name);
    }

    [Fact]
    public void AValidCodeGivesItsItemsAndCoinsOnceThenClosingReloads()
    {
        Load("Main Screen");
        // Code 3858 unlocks two items and 20 coins, and the scanned popup replaces the code entry.
        Find<UIMainController>().ScanScene();
        CodeUnlockController code = Submit("3858");
        Assert.Equal("¡Genial! Has desbloqueado Yacar y Energizante L. Ya están disponibles en la tienda.", code.frase.text);
        Assert.True(code.popupScanned.activeInHierarchy);
        Assert.False(code.popupCode.activeSelf);
        Assert.Equal("20", Named("Currency").GetComponent<TMPro.TextMeshProUGUI>().text);

        // Resubmitting the same code must show the already-scanned message and give neither coins
        // nor a second copy.
        Submit("3858");
        Assert.Equal(AlreadyScanned, code.frase.text);
        Assert.Equal(20, User.Currency);
        Assert.Equal(1, Item("Yacar"));
        Assert.Equal(1, Item("Energizer L"));

        // After a success, closing reloads the main screen, so Find returns a new controller.
        code.ReloadSceneOrBack();
        Host.Step();
        Assert.Equal("Main Screen", Application.loadedLevelName);
        Assert.NotSame(code, Find<CodeUnlockController>());
    }

    [Fact]
    public void AnUnknownCodeGivesNothingAndClosingReturnsToTheClosedPopups()
    {
        Load("Main Screen");
        Find<UIMainController>().ScanScene();
        CodeUnlockController code = Submit("1234");
        Assert.Equal("¡Ups! Este código no existe.", code.frase.text);
        Assert.True(code.popupScanned.activeInHierarchy);
        Assert.Equal(0, User.Currency);

        // After a failure, closing keeps the scene: the same controller, both parents hidden and
        // the entry popup ready again.
        code.ReloadSceneOrBack();
        Host.Step();
        Assert.Same(code, Find<CodeUnlockController>());
        Assert.False(code.PopupParent.activeSelf);
        Assert.False(code.PopupSubParent.activeSelf);
        Assert.True(code.popupCode.activeSelf);
        Assert.False(code.popupScanned.activeSelf);
    }

    [Fact]
    public void APairedCodeIsBlockedOnceItsPartnerIsUnlocked()
    {
        Load("Main Screen");
        // 4434 pays its 20 coins first; 3858 then counts as already scanned and unlocks nothing,
        // since the two codes are paired.
        Submit("4434");
        CodeUnlockController code = Submit("3858");
        Assert.Equal(AlreadyScanned, code.frase.text);
        Assert.Equal(20, User.Currency);
        Assert.Equal(0, Item("Yacar"));
        Assert.False(User.IsThisCodeUnlocked("3858"));
    }

    [Fact]
    public void GoToUrlOpensTheUrlOfTheLanguage()
    {
        // Each language must open its own shop link; the printed line is caught by swapping
        // Console.Out and putting it back in finally.
        foreach (string[] lang in new[] { new[] { "English", "en" }, new[] { "German", "de" } })
        {
            User.Language = lang[0];
            Load("Main Screen");
            StringWriter output = new StringWriter();
            TextWriter old = Console.Out;
            Console.SetOut(output);
            try
            {
                Find<CodeUnlockController>().GoToUrl();
            }
            finally
            {
                Console.SetOut(old);
            }
            Assert.Contains("OpenURL: https://shop.example/" + lang[1] + Environment.NewLine, output.ToString());
        }
    }

    [Fact]
    public void AcceptedPromoCodesCountAndEveryThirdUpToNineUnlocksItsReward()
    {
        string[] rewards = { "Break Dance", "Súper Ultraelement", "Kumewa" };
        Load("Main Screen");
        // The server accepts q1 to q9. Each scan adds one to NumCodeQR, and every third pays 20
        // coins and unlocks the next of the codes 1111, 2222 and 3333 with its reward item. For n
        // = 7: n / 3 = 2, so 40 coins, 1111 and 2222 unlocked, and Kumewa still at 0.
        using (CodeServer server = new CodeServer(Enumerable.Range(1, 9).Select(i => "q" + i).ToArray()))
        {
            for (int n = 1; n <= 9; n++)
            {
                ManagerQR qr = Scan(server.Url, "q" + n);
                Assert.Equal(n, User.NumCodeQR);
                Assert.True(qr.popup.activeSelf);
                Assert.Equal(n / 3 * 20, User.Currency);
                for (int k = 1; k <= 3; k++)
                {
                    // new string((char)('0' + k), 4) repeats digit k four times, such as 2222 for
                    // k = 2.
                    Assert.Equal(k <= n / 3, User.IsThisCodeUnlocked(new string((char)('0' + k), 4)));
                    Assert.Equal(k <= n / 3 ? 1 : 0, Item(rewards[k - 1]));
                }
                // Only the scans that unlock a reward must name it in the popup text.
                if (n % 3 == 0)
                    Assert.Contains(new[] { "break dance", "Ultraelement", "Kumewa" }[n / 3 - 1], qr.frase.text);
            }
        }
    }

    [Fact]
    public void ARepeatedAForeignAndAFailedScanEachShowTheirPopup()
    {
        Load("Main Screen");
        ManagerQR qr;
        using (CodeServer server = new CodeServer("abc"))
        {
            // Scanning abc twice counts once, and the second scan shows the already-scanned popup.
            Scan(server.Url, "abc");
            qr = Scan(server.Url, "abc");
        }
        Assert.Equal(1, User.NumCodeQR);
        Assert.StartsWith("Ups!\n\nYa has escaneado este Código QR", qr.frase.text);

        qr.ClosePopup();
        // A link from another host is refused with no step needed, showing the not-exists popup at
        // once.
        qr.SendPincode("https://other.example/h/abc");
        Assert.True(qr.popup.activeSelf);
        Assert.StartsWith(NoQR, qr.frase.text);

        qr.ClosePopup();
        // Nothing listens on port 1 of the local host, so the request fails; the same popup shows
        // and the count stays 1 until a server accepting def answers.
        Scan("http://127.0.0.1:1/?code=", "def");
        Assert.True(qr.popup.activeSelf);
        Assert.StartsWith(NoQR, qr.frase.text);
        Assert.Equal(1, User.NumCodeQR);
        using (CodeServer server = new CodeServer("def"))
            Scan(server.Url, "def");
        Assert.Equal(2, User.NumCodeQR);
    }

    [Fact]
    public void AServerRefusalCountsNothingAndShowsNoPopup()
    {
        Load("Main Screen");
        // A server that only accepts abc refuses xyz: nothing is counted or recorded and no popup
        // opens.
        using (CodeServer server = new CodeServer("abc"))
            Scan(server.Url, "xyz");
        Assert.Equal(0, User.NumCodeQR);
        Assert.False(User.DoesThatQRCodeExist("xyz"));
        Assert.False(Find<ManagerQR>().popup.activeSelf);
    }

    [Fact]
    public void ClosingTheQRPopupGoesToTheMainScreenAfterTheThirdSixthAndNinthCode()
    {
        // For n from 1 to 10, closing the popup reloads the main screen only when n is a multiple
        // of 3 below 10: n = 6 gives a new ManagerQR, n = 7 the same one.
        for (int n = 1; n <= 10; n++)
        {
            User.NumCodeQR = n;
            Load("Main Screen");
            ManagerQR qr = Find<ManagerQR>();
            qr.popup.SetActive(true);
            qr.ClosePopup();
            Host.Step();
            Assert.False(qr.popup.activeSelf);
            Assert.Equal("Main Screen", Application.loadedLevelName);
            Assert.Equal(n % 3 == 0 && n < 10, !ReferenceEquals(qr, Find<ManagerQR>()));
        }
    }

    /// <summary>
    /// Sets the language, then builds the ItemList on an inactive object so the items are already
    /// in the list when Unity runs the component's Awake and OnEnable at SetActive(true).
    /// </summary>
    static List<ItemAtributes> Items(string language)
    {
        User.Language = language;
        GameObject go = new GameObject("Items");
        go.SetActive(false);
        ItemList list = go.AddComponent<ItemList>();
        foreach (string name in new[] { "Yacar", "Energizer XL", "Merlaw", "Tree Abdominal", "Burpees", "Scarabú", "Squats", "Kumewa" })
            list.Items.Add(new ItemAtributes { Name = name, Locked = true, ExclusiveItem = true });
        go.SetActive(true);
        return list.Items;
    }

    [Fact]
    public void OutsideSpanishItemListTagsCodeItemsAndFreesTheFreeOnesSpanishKeepsAll()
    {
        // Outside Spanish the first six items get their codes, Squats loses both flags, and Kumewa
        // keeps its flags with no code.
        List<ItemAtributes> items = Items("English");
        Assert.Equal(new[] { "3858", "8547", "4434", "2556", "6954", "6447", "", "" }, items.Select(i => i.Code));
        Assert.Equal(new[] { true, true, true, true, true, true, false, true }, items.Select(i => i.Locked));
        Assert.Equal(new[] { true, true, true, true, true, true, false, true }, items.Select(i => i.ExclusiveItem));

        items = Items("Spanish");
        Assert.All(items, i => Assert.True(i.Code == "" && i.Locked && i.ExclusiveItem));
    }
}
