/*
 * Play-mode tests for the menu and cutscene scenes: the main menu buttons, the tutorial pages,
 * chapter select, the timed scene changes in Interlude and Epilogue, and the ChangE popup. Each
 * case calls Start again before clicking, because a click may leave the scene it was started in.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : PlayTest
{
    [Fact]
    public void MainMenuStartsEntersAndQuits()
    {
        Start("MainMenu");
        Do("click Start");
        Assert.Equal("Prologue", SceneManager.GetActiveScene().name);
        // The scene is reloaded because the Start button left for Prologue.
        Start("MainMenu");
        Do("click Enter");
        Assert.True(Active("YinRoom") && Active("YangRoom"));
        Start("MainMenu");
        Do("click Quit");
        // Quitting is checked through Host.Quit.
        Assert.True(Host.Quit);
    }

    [Fact]
    public void TutorialPagesShowExactlyTheirPage()
    {
        Start("MainMenu");
        string[] pages = { "Control", "Inventory", "Energy", "Happiness" };
        // Asserts that each listed page is active and that every other page of the four is
        // inactive. Calling it with no pages means none is shown.
        void Shows(params string[] shown)
        {
            foreach (string page in pages) Assert.Equal(System.Array.IndexOf(shown, page) >= 0, Active("TutorialMenu/" + page));
        }
        Do("click Tutorial");
        Assert.True(Active("TutorialMenu/Tutorial Panel"));
        Shows("Control");
        // Each tutorial page has its own numbered Next and Prev buttons.
        Do("click Next1");
        Shows("Inventory");
        Do("click Prev1");
        Shows("Control");
        Do("click Next1", "click Next2");
        Shows("Energy");
        Do("click Next3");
        Shows("Happiness");
        // Home hides every page and the panel as well.
        Do("click Home");
        Shows();
        Assert.False(Active("TutorialMenu/Tutorial Panel"));
    }

    [Theory]
    [InlineData("Rooms", "MergeScene")]
    [InlineData("House", "Puzzle")]
    [InlineData("Street", "Lumberjack")]
    [InlineData("Shifu", "Showcase")]
    [InlineData("Competition", "Epilogue")]
    public void ChapterButtonsLoadTheirScene(string button, string scene)
    {
        Start("MainMenu");
        Do("click " + button);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void InterludeMovesOnAfterItsDelay()
    {
        Start("Interlude");
        // The scene is still Interlude at 2.5 seconds and is Epilogue by 3.5, so the delay falls
        // between the two.
        Do("wait 2.5");
        Assert.Equal("Interlude", SceneManager.GetActiveScene().name);
        Do("wait 1");
        Assert.Equal("Epilogue", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EndingVideoReturnsToTheMenuOrWarnsWithoutAName()
    {
        Start("Epilogue");
        // The same check for the ending: still Epilogue at 4.5 seconds, MainMenu by 5.5.
        Do("wait 4.5");
        Assert.Equal("Epilogue", SceneManager.GetActiveScene().name);
        Do("wait 1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        Start("Epilogue");
        // With an empty scene name, the ending stays on Epilogue past its delay and logs a warning
        // instead of loading.
        Get<EpilogueController>("Video").mainMenuSceneName = "";
        Do("wait 6");
        Assert.Equal("Epilogue", SceneManager.GetActiveScene().name);
        Assert.Contains("Main menu scene name is not assigned!", Printed);
    }

    [Fact]
    public void ChangEPopupOpensClosesAndLoadsOnTheSecondH()
    {
        Start("ChangE");
        Assert.DoesNotContain("Chang'e", Show("Popup"));
        Do("press H");
        Assert.Contains("[change]", Show("Popup"));
        Assert.Contains("\"Chang'e\"", Show("Popup"));
        Do("press Escape");
        Assert.DoesNotContain("Chang'e", Show("Popup"));
        // After Escape, the next H leaves the scene unchanged, and the H after that loads
        // Showcase.
        Do("press H");
        Assert.Equal("ChangE", SceneManager.GetActiveScene().name);
        Do("press H");
        Assert.Equal("Showcase", SceneManager.GetActiveScene().name);
    }
}
