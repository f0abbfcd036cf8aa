/*
 * Times the splash: the splash level stays for 3 s and mainUI loads by 3.5 s, keeping the splash
 * camera until it goes by 7.3 s.
 */
using UnityEngine;
using Xunit;

public class SplashTests
{
	[Fact]
	public void LogoFadesInThenMainMenuLoadsAndSplashCameraGoes()
	{
		using (Game game = new Game())
		{
			Assert.Equal("splash", Application.loadedLevelName);
			game.Run("wait 3");
			Assert.Equal("splash", Application.loadedLevelName);
			game.Run("wait 0.5");
			Assert.Equal("mainUI", Application.loadedLevelName);
			Assert.NotNull(game.Find("SplashCamera"));
			game.Run("wait 3.8");
			Assert.Null(game.Find("SplashCamera"));
		}
	}
}
