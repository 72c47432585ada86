/*
 * Drives the main menu, level selection and briefing scenes with taps, key presses and waits, and
 * checks what the screens list, the scene name each shows in brackets, PlayerPrefs and static
 * flags. The end of a screen lists the buttons that can be tapped, so EndsWith checks which panel
 * is open.
 */
using UnityEngine.UI;

public class MainMenuTests
{
    [Fact]
    public void ShowsTheCoinsItsButtonsOpenAndCloseThePanelsAndPlayGoesToLevelSelection()
    {
        Game.Start("Main_Menu");
        PlayerPrefs.SetInt("TotalCash", 450);
        // The cash is set after the scene starts, yet the coins show 450 after a 0.1-second wait.
        Assert.Contains("Coins: 450", Game.Play("wait 0.1"));
        Assert.EndsWith("Help, Back\n", Game.Play("tap Help"));
        Assert.EndsWith("Exit, Help\n", Game.Play("tap Back"));
        // The exit panel keeps Help tappable beside Yes and No.
        Assert.EndsWith("Help, Yes, No\n", Game.Play("tap Exit"));
        Assert.EndsWith("Exit, Help\n", Game.Play("tap No"));
        Assert.Contains("[Level_Selection]", Game.Play("tap Play"));
        // Going to level selection through Play sets this static flag.
        Assert.True(mainmenu.isBackToMainMenu);
    }

    [Fact]
    public void TheBackKeyClosesHelpAndOpensTheExitPanelWhoseYesQuits()
    {
        Game.Start("Main_Menu");
        // Escape in the help panel closes it and opens the exit panel.
        Assert.EndsWith("Help, Yes, No\n", Game.Play("tap Help", "key Escape"));
        Game.Play("tap Yes");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void MoreAppsAndFeedbackOpenTheirAddresses()
    {
        Game.Start("Main_Menu");
        // Printed collects standard output, where each button writes one OpenURL line with its
        // address.
        string printed = Game.Printed("tap MoreApps", "tap Feedback");
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Renrorex\n", printed);
        Assert.Contains("OpenURL mailto:feedback@mail.example?subject=Helicopter%20Robo%20Transformation&body=\n", printed);
    }

    [Fact]
    public void TheShowcaseCameraFollowsOneOfTheTwoModelsBehindAndAboveItAndTheRotorTurns()
    {
        Game.Start("Main_Menu");
        var follow = Game.Find<SmoothFollow>();
        GameObject[] models = Game.Find<CameraTarget>().targets;
        Transform rotor = Game.Find("Rotor").transform;
        float turn = rotor.eulerAngles.y;
        // Four 5-second rounds; in each the camera must be 10 units from its current model across
        // the ground and 5 units above it.
        for (int i = 0; i < 4; i++)
        {
            Game.Play("wait 5");
            Assert.Contains(follow.target.gameObject, models);
            Vector3 gap = follow.target.position - follow.transform.position;
            Assert.Equal(10, new Vector3(gap.x, 0, gap.z).magnitude, 3);
            Assert.Equal(5, -gap.y, 1);
        }
        // The rotor's yaw has changed over the 20 seconds.
        Assert.NotEqual(turn, rotor.eulerAngles.y);
    }
}

public class LevelSelectionTests
{
    [Fact]
    public void OpenLevelsAreOnScreenAndALevelButtonShowsLoadingStoresLevelNoAndLoadsTheBriefing()
    {
        Game.Start("Level_Selection", levelOpen: 3);
        // With three levels open, Level2 and Level3 are listed before Mission1.
        Assert.EndsWith("Level2, Level3, Mission1\n", Game.Play("wait 0.1"));
        Assert.Equal("Level4 isn't on screen\n", Game.Play("tap Level4"));
        var selection = Game.Find<LevelSelection>();
        // Calling onClick directly, not through a tap, lets the test look at the panels before a
        // frame passes; the tap in the start test already shows the next scene.
        Game.Find("Level2").GetComponent<Button>().onClick();
        Assert.True(selection.loading.activeSelf && !selection.bg.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelNo"));
        Assert.Contains("[Objective_Scene]", Game.Play("wait 0"));
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(12, 10)]
    public void LevelOpenIsKeptWithinOneToTen(int stored, int kept)
    {
        Game.Start("Level_Selection", levelOpen: stored);
        Assert.Equal(kept, PlayerPrefs.GetInt("LevelOpen"));
        // The clamped value is also the highest level listed.
        Assert.EndsWith("Level" + kept + ", Mission1\n", Game.Play("wait 0.1"));
    }

    [Fact]
    public void AnOpenMissionShowsItsPanelAndBackLevelsReturnsToTheList()
    {
        Game.Start("Level_Selection");
        // With one level open only Mission1 can be tapped.
        Assert.Equal("Mission2 isn't on screen\n", Game.Play("tap Mission2"));
        Assert.EndsWith("buttons: Back, BackLevels\n", Game.Play("tap Mission1"));
        Assert.EndsWith("buttons: Back, Level1, Mission1\n", Game.Play("tap BackLevels"));
    }

    [Fact]
    public void BackAndTheBackKeyReturnToTheMainMenu()
    {
        Game.Start("Level_Selection");
        Assert.Contains("[Main_Menu]", Game.Play("tap Back"));
        // Play first goes back to level selection, where Escape works like Back.
        Assert.Contains("[Main_Menu]", Game.Play("tap Play", "key Escape"));
    }

    [Fact]
    public void TheRingsOfOpenLevelsBlink()
    {
        Game.Start("Level_Selection", levelOpen: 2);
        Image ring = Game.Find("Level2").transform.GetChild(0).GetComponent<Image>();
        // The ring starts hidden, is shown by 0.6 seconds and hidden again by 1.1.
        Assert.False(ring.enabled);
        Game.Play("wait 0.6");
        Assert.True(ring.enabled);
        Game.Play("wait 0.5");
        Assert.False(ring.enabled);
    }
}

public class BriefingTests
{
    [Theory]
    [InlineData(4, "Destroy Eight enemy robots to win the level.")]
    [InlineData(7, "Destroy Nine enemy robots and 2 Enemy Jet to win the level.")]
    public void TypesTheLevelsGoalACharacterATenthOfASecondAndOKLoadsTheGame(int level, string goal)
    {
        Game.Start("Objective_Scene", level);
        Assert.Equal("OK isn't on screen\n", Game.Play("tap OK"));
        // Nothing is typed in the first second; the first character shows by 1.2 seconds.
        Assert.DoesNotContain("MissionText", Game.Play("wait 1"));
        Assert.Contains("MissionText: L\n", Game.Play("wait 0.2"));
        // At a tenth of a second each, the 68 characters of the level 7 text, with its \r\n, take
        // 6.8 seconds, so 9 seconds more is enough for either row.
        Assert.Contains("MissionText: Level " + level + "\r\n" + goal + "\n", Game.Play("wait 9"));
        var briefing = Game.Find<AnimSceneController>();
        Game.Find("OK").GetComponent<Button>().onClick();
        // OK clears the typed text and shows the loading and fade panels; the game scene follows
        // after a frame.
        Assert.Equal("", briefing.missionText.text);
        Assert.True(briefing.loadingPanel.activeSelf && briefing.fadePanel.activeSelf);
        Assert.Contains("[Game_Play]", Game.Play("wait 0"));
    }

    [Theory]
    [InlineData(3, "DayLight1", "DaySky1")]
    [InlineData(5, "DayLight2", "DaySky2")]
    public void TheDayLightAndSkyFollowTheLevel(int level, string light, string sky)
    {
        Game.Start("Objective_Scene", level);
        // Exactly one of the two lights is found in the scene.
        Assert.Equal(light, new[] { "DayLight1", "DayLight2" }.Single(l => Game.Find(l) != null));
        Assert.Equal(sky, RenderSettings.skybox.name);
        Assert.Equal(0.7f, RenderSettings.ambientLight.b);
    }

    [Fact]
    public void ALevelOutsideOneToTenOpensThePanelAndTypesNothing()
    {
        Game.Start("Objective_Scene", 11);
        // After 3 seconds the screen lists no mission text, only the OK button.
        Assert.EndsWith("  buttons: OK\n", Game.Play("wait 3"));
    }
}
