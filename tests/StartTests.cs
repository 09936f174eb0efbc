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
}
