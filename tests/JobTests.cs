using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One short test a job of shared/JOBS.md, through the example's scenes.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Start_LoadsGameAndWorldThenOpensTheMenuWithFirstRunPrefs()
    {
        StartGame();

        var loading = Object.FindObjectOfType<LoadingScript>();
        Assert.True(loading.LoadingDoneGameObject.activeSelf);
        Assert.Equal(1f, loading.loadingImage.fillAmount);
        Assert.Equal(2, SceneManager.sceneCount);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(GameManager.GameState.BeginState, Game.CurrentState);
        Assert.True(Game.beginStateCanvas.activeInHierarchy);
        Assert.Equal("0", Game.cashEarnedText[0].text);
        Assert.True(PlayerPrefsManager.IsVehicleUnlocked(0));
        Assert.Equal(0, PlayerPrefsManager.GetSelectedVehicle());
        Assert.True(PlayerPrefsManager.IsSoundOn() && PlayerPrefsManager.IsMusicOn());
        Assert.Equal(3, PlayerPrefsManager.GetTotalVehicles());
        Assert.Equal(7, PlayerPrefsManager.GetTotalMissions());
    }
}
