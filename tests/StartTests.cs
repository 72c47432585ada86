/// <summary>
/// Checks that level one can be reached from the main menu by taps and waits alone, and that an
/// off-screen button or a bad command is reported and leaves the scene unchanged.
/// </summary>
public class StartTests
{
    [Fact]
    public void TapsAndWaitsAloneReachLevelOneWhereFireHitsARobot()
    {
        Game.Start("Main_Menu");
        Assert.Contains("Level_Selection", Game.Play("tap Play"));
        Assert.Contains("[Objective_Scene]", Game.Play("tap Level1"));
        Assert.Contains("[Game_Play]", Game.Play("wait 1.2", "tap OK"));
        // A RobotBar of 0.65 shows the shot hit the robot ahead.
        Assert.Contains("RobotBar 0.65", Game.Play("tap Fire", "wait 3"));
    }

    [Fact]
    public void AButtonOffScreenOrAWrongCommandIsSaidAndChangesNothing()
    {
        Game.Start("Main_Menu");
        Assert.Equal("Yes isn't on screen\n", Game.Play("tap Yes"));
        Assert.StartsWith("commands:", Game.Play("jump"));
        Assert.StartsWith("commands:", Game.Play("place Robot 1 x 2"));
        Assert.Equal("Main_Menu", Application.loadedLevelName);
    }
}
