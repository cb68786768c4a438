using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartupTests
{
    [Fact]
    public void GameStartsThroughLoadingToTheMainMenu()
    {
        Host.Fresh();
        Host.Start("Game");
        Assert.True(Host.RunUntil(() => GameObject.Find("UIRoot/MainUIView") != null));
        Assert.NotNull(GameObject.Find("MainUISceneMgr"));
    }
}
