using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void MainMenuSinglePlayerPlaysClickAndLoadsLevel2()
	{
		Host.AddScene(2, "Menu Single Player", () => { });
		var music = Add<GameMusic>();
		music.gameObject.AddComponent<AudioSource>().playOnAwake = false;
		var menu = Add<MainMenu2>();
		menu.Sonido = menu.gameObject.AddComponent<AudioSource>();
		menu.Sonido.playOnAwake = false;
		Screen.showCursor = false;
		Host.Frame();
		Assert.True(music.audio.isPlaying);
		Assert.True(Screen.showCursor);
		Click("Single Player");
		Assert.True(menu.Sonido.isPlaying);
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(music);
		Assert.False(menu);
	}
}
