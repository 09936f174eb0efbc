/*
 * Tests the first scene and language handling. InitLoading sets the language to Spanish and after
 * one second moves to Video, or to Main Screen once User.FirstTime is set. A LanguageController
 * enabled outside InitLoading leaves the language alone, and a key with no text comes back
 * unchanged.
 */
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void FirstSceneGoesToTheVideoUntilFirstTimeIsSetThenToTheMainScreen()
    {
        Load("InitLoading");
        Assert.Equal("Spanish", User.Language);
        Host.Run(1);
        Assert.Equal("Video", Application.loadedLevelName);

        User.FirstTime = true;
        Load("InitLoading");
        Host.Run(1);
        Assert.Equal("Main Screen", Application.loadedLevelName);
        Assert.Equal("Zoomi es un erizo.", LanguageManager.GetText("zoomi1"));
    }

    [Fact]
    public void LanguageIsChosenOnceInTheFirstSceneOnlyAndMissingTextsFallBackToTheKey()
    {
        User.Language = "English";
        Load("Main Screen");
        GameObject go = new GameObject("Language");
        // The object stays inactive while the fields are set, so Unity holds off the component's
        // Awake and OnEnable until SetActive(true).
        go.SetActive(false);
        LanguageController language = go.AddComponent<LanguageController>();
        language.ChangeIt = true;
        language.Language = User.Languages.German;
        go.SetActive(true);
        Assert.Equal("English", User.Language);
        Assert.Equal("Zoomi is a hedgehog.", LanguageManager.GetText("zoomi1"));
        Assert.Equal("no such text", LanguageManager.GetText("no such text"));

        // With LanguageSelected set, reloading InitLoading keeps English instead of the Spanish
        // default.
        User.LanguageSelected = true;
        Load("InitLoading");
        Assert.Equal("English", User.Language);
    }
}
