using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuMovesOncePerPushWrapsQuitsOnExitAndLoadsTheChosenScene()
	{
		Play.Load("Menu");
		Play.Frames(1);
		Image image = Play.Find<Image>();
		Assert.Equal("Play", image.sprite.name);
		// Holding the axis for three frames moves the selection only once, and going up from Play
		// wraps to Exit.
		Play.Axis("Vertical", 1, 3);
		Assert.Equal("Exit", image.sprite.name);
		Play.Press(KeyCode.Space);
		Assert.True(Application.quitRequested);
		Assert.Equal("Menu", Engine.sceneName);
		// The axis returns to 0 first, since a held value does not count as a new push.
		Play.Axis("Vertical", 0);
		Play.Axis("Vertical", -1);
		Assert.Equal("Play", image.sprite.name);
		Play.Press(KeyCode.Return);
		Assert.Equal("Loading", Engine.sceneName);
	}

	[Fact]
	public void LoadingScreenBarFollowsTheProgressUntilTheGameLoads()
	{
		Play.Load("Loading");
		Image bar = Play.Find<Image>();
		Play.Frames(2);
		Assert.Equal(0.25f, bar.fillAmount);
		Play.Frames(1);
		Assert.Equal(0.5f, bar.fillAmount);
		Play.Frames(1);
		Assert.Equal("Game", Engine.sceneName);
	}

	[Fact]
	public void EscapePausesAndResumesAndAWinShowsTheResultUntilReturnGoesToTheMenu()
	{
		Play.Race();
		Image menu = Play.Named("Menu").GetComponent<Image>();
		// Return must not leave a running race.
		Play.Press(KeyCode.Return);
		Assert.Equal("Game", Engine.sceneName);
		Play.Press(KeyCode.Escape);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Paused", menu.sprite.name);
		Play.Press(KeyCode.Escape);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("White", menu.sprite.name);

		Play.Lua("Stats = 'Gates passed: 3' Win()");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Success", menu.sprite.name);
		Assert.Equal("Gates passed: 3", Play.Named("Stats").GetComponent<Text>().text);
		// After a win, Escape must neither resume play nor replace the result screen.
		Play.Press(KeyCode.Escape);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Success", menu.sprite.name);
		Play.Press(KeyCode.Return);
		Assert.Equal("Menu", Engine.sceneName);
		// Leaving for the menu must also unfreeze time.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ShadersGetTheCarEachFrameAndRGoesBackToTheMenu()
	{
		Play.Race();
		Play.Near(Play.Car.body.position, Shader.GetGlobalVector("_PlayerPos"));
		Play.Near(new Vector3(1, 1, -1), Shader.GetGlobalVector("_PlayerNormal"));
		Assert.Equal(0, Shader.GetGlobalFloat("_InEditMode"));
		Play.Press(KeyCode.Escape);
		// R is pressed while paused and must also restore the time scale.
		Play.Press(KeyCode.R);
		Assert.Equal("Menu", Engine.sceneName);
		Assert.Equal(1, Time.timeScale);
	}
}
