/*
 * In the splash scene the bar is about half full at three seconds, and the menu opens by seven
 * seconds, or at once from the button.
 */
using Xunit;

public class SplashTests : Play {
	[Fact]
	public void BarFillsThenMenuOpens () {
		Load (0);
		Run ("wait 3");
		Assert.Equal (0.5f, (float)Get ("filedbar.fillAmount"), 2);
		Assert.DoesNotContain ("Main menu", output.ToString ());
		Run ("wait 4");
		Assert.Contains ("Main menu", output.ToString ());
	}

	[Fact]
	public void SplashButtonOpensMenuAtOnce () {
		Load (0);
		Run ("call Splash.SplashBtn", "wait 0.02");
		Assert.Contains ("Main menu", output.ToString ());
	}
}
