/*
 * A new save opens the main menu at 0 money under the daily bonus; claiming it saves 3000, which
 * the second run on the same file shows with no bonus.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void NewSaveShowsTheMainMenuWithStartingCountsAndAClaimedBonusSurvivesARestart()
	{
		string save = GameRun.NewSave();
		string first = GameRun.Play(save, "seconds 3", "screen", "click btClaim", "seconds 2");
		Assert.Contains("[UIMainMenu]\n  labels: \"0\" \"1\" \"1\"", first);
		Assert.Contains("[UIDailyBonus]", first);
		string second = GameRun.Play(save, "seconds 3", "screen");
		Assert.Contains("[UIMainMenu]\n  labels: \"3000\" \"1\" \"1\"", second);
		Assert.DoesNotContain("[UIDailyBonus]", second);
	}
}
