/*
 * Checks the chapter screen and the endless mode menu. Each test plays GameRun commands from the
 * title screen and checks, through MainMenuTests.Step and GameRun.After, which panels, labels and
 * scenes appear. Stars builds saves where the first missions are all done with the same stars, and
 * that total decides whether chapter two opens.
 */
using System.Linq;
using Xunit;

public class ChapterTests
{
	// A save with missions 1..unlocked done, each with the given stars.
	static string Stars(int unlocked, int stars)
	{
		// Keys alternate name and value: two for unlocked_mission plus two per mission. For
		// example, Stars(2, 1) gives unlocked_mission 2, mission_star_0 1 and mission_star_1 1.
		object[] keys = new object[2 + 2 * unlocked];
		keys[0] = "unlocked_mission";
		keys[1] = unlocked;
		for (int i = 0; i < unlocked; i++)
		{
			keys[2 + 2 * i] = "mission_star_" + i;
			keys[3 + 2 * i] = stars;
		}
		return MainMenuTests.Save(keys);
	}

	[Fact]
	public void NewSaveOpensChapterOneWithOnlyMissionOnePlayableWhichGoesThroughLoadingToTheCarport()
	{
		string run = GameRun.Play(GameRun.NewSave(), "seconds 3", "click btcancel", "seconds 1", "click btStoryMode", "seconds 1", "screen",
			"click chapterOne1/mission1", "seconds 1", "screen", "click chapterOne1/mission0", "screen", "seconds 3", "screen");
		string chapter = MainMenuTests.Step(run, "click btStoryMode");
		// A new save shows chapter 1 with 0 stars and mission 1. Clicking the locked mission1
		// keeps scene 1 and the chapter panel.
		Assert.Contains("[UIChapter]\n  labels: \"章节 1\" \"0\" \"任务  1\"\n  buttons: btLastChapter, btNextChapter, chapterOne1/mission0,", chapter);
		string locked = MainMenuTests.Step(run, "click chapterOne1/mission1");
		Assert.Contains("scene 1 (1-mainMenu)", locked);
		Assert.Contains("[UIChapter]", locked);
		// mission0 goes through loading scene 0 and reaches carport scene 2 after 3 seconds.
		Assert.Contains("scene 0 (0_loading)", MainMenuTests.Step(run, "click chapterOne1/mission0"));
		Assert.Contains("scene 2 (2_carport)", GameRun.After(run, "seconds 3"));
	}

	[Fact]
	public void StarsOpenTheNextChapterOnlyWhenThereAreEnough()
	{
		// The same path is played on two saves. Ten missions with 3 stars each make 30, enough for
		// chapter 2, whose first mission is numbered 11. With 0 stars the click stays in scene 1
		// and shows the hint asking for 10 stars.
		string[] toChapterTwo = { "seconds 3", "click btStoryMode", "seconds 1", "click btNextChapter", "seconds 2", "screen", "click chapterOne2/mission0", "seconds 3", "screen" };
		string enough = GameRun.Play(Stars(10, 3), toChapterTwo);
		Assert.Contains("labels: \"章节 2\" \"30\" \"任务  11\"\n", enough);
		Assert.Contains("scene 2 (2_carport)", GameRun.After(enough, "click chapterOne2/mission0"));
		string few = GameRun.Play(Stars(10, 0), toChapterTwo.Concat(new[] { "touch 100 100", "seconds 1", "screen" }).ToArray());
		string hint = GameRun.After(few, "click chapterOne2/mission0");
		Assert.Contains("scene 1 (1-mainMenu)", hint);
		Assert.Contains("\"Collect 10 stars to unlock\"", hint);
		// a tap elsewhere plays the hint's hide clip, which leaves it hidden
		Assert.DoesNotContain("Collect", GameRun.After(few, "touch 100 100"));
	}

	[Theory]
	[InlineData("btEndless_G", "_gunner")]
	[InlineData("btEndless_H", "scene 3 (3_highway)")]
	public void AnUnlockedEndlessModeGoesThroughTheCarportToItsScene(string mode, string scene)
	{
		// With unlocked_mission 2 both endless modes are clickable and pass through the carport.
		// btEndless_G's scene is matched only by its _gunner suffix.
		string run = GameRun.Play(MainMenuTests.Save("unlocked_mission", 2), "seconds 3", "click btEndlessMode", "seconds 1", "screen",
			"click " + mode, "seconds 3", "screen", "click btPlay", "seconds 3", "screen");
		Assert.Contains("[UIGameMode]", MainMenuTests.Step(run, "click btEndlessMode"));
		Assert.Contains("scene 2 (2_carport)", MainMenuTests.Step(run, "click " + mode));
		Assert.Contains(scene, GameRun.After(run, "click btPlay"));
	}

	[Fact]
	public void BackFromTheCarportReturnsToTheScreenTheMissionOrModeWasChosenOn()
	{
		// One run covers both ways in. Back from a story mission's carport lands on chapter 1
		// showing 2 stars (two missions with 1 star each), and Escape there reaches the main menu.
		// Back from an endless carport lands on UIGameMode, which btncancel closes.
		string run = GameRun.Play(Stars(2, 1), "seconds 3", "click btStoryMode", "seconds 1", "click chapterOne1/mission0", "seconds 3",
			"click btBack", "seconds 3", "screen", "key Escape", "seconds 1", "screen",
			"click btEndlessMode", "seconds 1", "click btEndless_H", "seconds 3", "click btBack", "seconds 3", "screen", "click btncancel", "seconds 1", "screen");
		Assert.Contains("[UIChapter]\n  labels: \"章节 1\" \"2\"", MainMenuTests.Step(run, "click btBack"));
		Assert.Contains("[UIMainMenu]", MainMenuTests.Step(run, "key Escape"));
		Assert.Contains("[UIGameMode]", GameRun.After(run, "click btBack"));
		Assert.Contains("[UIMainMenu]", GameRun.After(run, "click btncancel"));
	}
}
