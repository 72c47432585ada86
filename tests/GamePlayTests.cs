/*
 * Drives the Game_Play scene through Game.Start and text commands, then checks what a run shows
 * and stores: the active level, fights with robots, traffic and jets, health, the fail and win
 * bookkeeping in PlayerPrefs, the robot–plane change and the follow camera. Game.Start resets
 * static counters such as HurdleDetection.health and EnemyRobotScript.RoboDead, so each test
 * begins from the same state. Screens are compared as the text Game.Play returns, and objects are
 * reached by name through Game.Find.
 */
using Object = UnityEngine.Object;

public class GamePlayTests
{
    /// <summary>
    /// Formats with the invariant culture so decimals keep a dot in any locale; (1.5, 0, 2) gives
    /// "place Robot 1.5 0 2".
    /// </summary>
    static string At(string name, Vector3 p) => FormattableString.Invariant($"place {name} {p.x} {p.y} {p.z}");

    /// <summary>
    /// Fire is hidden for a second after each shot, so each shot waits 1 second; three hits down a
    /// robot, and the win test below relies on one robot lying along each of six yaws 60 degrees
    /// apart.
    /// </summary>
    static string ThreeShots(int yaw) => Game.Play("place Robot 0 0 0 " + yaw, "tap Fire", "wait 1", "tap Fire", "wait 1", "tap Fire", "wait 1");

    [Fact]
    public void OnlyTheChosenLevelIsActiveTheRobotStandsAtItsStartAndTheHudCountsItsEnemies()
    {
        Game.Start("Game_Play", 7, 7);
        string screen = Game.Play("wait 0.1");
        Transform levels = Game.Find("Levels").transform;
        // Looks at the first ten children of Levels, one per level, and expects Level7 alone to be
        // active.
        Assert.Equal(new[] { "Level7" }, Enumerable.Range(0, 10).Select(i => levels.GetChild(i).gameObject).Where(g => g.activeSelf).Select(g => g.name));
        Assert.Equal(new Vector3(6000, 0, 0), Game.Find("Robot").transform.position);
        Assert.Contains("Remaining Robots 0/ 9\n", screen);
        Assert.Contains("Remaining Enemy Planes 0/ 2\n", screen);
    }

    [Fact]
    public void ALevelNoOfZeroIsStoredAsOneAndTheSceneReloads()
    {
        Game.Start("Game_Play", 0);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelNo"));
        Assert.True(Application.isLoadingLevel);
        // After the reload, the HUD shows level one's count of six robots.
        Assert.Contains("Remaining Robots 0/ 6\n", Game.Play("wait 0"));
    }

    [Fact]
    public void FireShootsOneBulletForwardWithAnImpactAndHidesTheButtonForASecond()
    {
        Game.Start("Game_Play");
        string screen = Game.Play("place Robot 0 0 0 90", "tap Fire");
        Assert.DoesNotContain("Fire", screen);
        // Yaw 90 faces +x, so the whole bullet speed of 50 shows up in velocity.x.
        Assert.Equal(50, Game.Find("Bullet").GetComponent<Rigidbody>().velocity.x, 3);
        Assert.NotNull(Game.Find("Impact"));
        Assert.Equal("Fire isn't on screen\n", Game.Play("tap Fire"));
        Assert.Contains("Fire", Game.Play("wait 1"));
        // The bullet is gone 3.1 seconds after the shot.
        Game.Play("wait 2.1");
        Assert.Null(Game.Find("Bullet"));
    }

    [Fact]
    public void AShotVehicleStopsBurnsAndNoLongerCrashesWhileLiveTrafficDoes()
    {
        Game.Start("Game_Play");
        GameObject traffic = Game.Find("Traffic");
        Assert.Contains("Crashed into traffic!", Game.Play(At("Robot", traffic.transform.position)));
        Assert.Equal(0, Time.timeScale);
        // A crash leaves timeScale at 0, so a second fresh start is needed before the shot at the
        // traffic.
        Game.Start("Game_Play");
        traffic = Game.Find("Traffic");
        Game.Play("place Robot 0 0 0 150", "tap Fire", "wait 1.5");
        Vector3 stopped = traffic.transform.position;
        // The first child of the shot traffic is active; the test name calls this burning.
        Assert.True(traffic.transform.GetChild(0).gameObject.activeSelf);
        Assert.DoesNotContain("Crashed", Game.Play("wait 1", At("Robot", stopped)));
        Assert.Equal(stopped, traffic.transform.position);
    }

    [Fact]
    public void ThreeHitsKillARobotWhichIsCountedAndHiddenThreeSecondsLater()
    {
        Game.Start("Game_Play");
        GameObject enemy = Game.Find("EnemyRobot1");
        // The count is searched in both screens joined, so it may show at the third shot or after
        // the next 2 seconds.
        Assert.Contains("Remaining Robots 1/ 6", ThreeShots(0) + Game.Play("wait 2"));
        Assert.True(enemy.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(enemy.GetComponent<MapMarker>().isActive);
        Game.Play("wait 3");
        Assert.False(enemy.activeSelf);
    }

    [Fact]
    public void ARobotWalksItsPathUntilThePlayerIsWithinReachThenStopsFacesAndShootsAtIt()
    {
        Game.Start("Game_Play");
        Transform enemy = Game.Find("EnemyRobot1").transform;
        Vector3 walking = enemy.position;
        Assert.True(enemy.forward.z > 0.99f);
        // Placing the player at (0, 0, 40) brings it within the robot's reach while the robot
        // still walks toward +z.
        Game.Play("wait 1", "place Robot 0 0 40");
        Assert.NotEqual(walking, enemy.position);
        Vector3 stopped = enemy.position;
        Game.Play("wait 1.2");
        Assert.Equal(stopped, enemy.position);
        // Facing -z means the robot has turned to the player.
        Assert.True(enemy.forward.z < -0.99f);
        Assert.NotNull(Game.Find("EnemyBullet"));
    }

    [Fact]
    public void TheRobotLosesFiveHealthAContactAtMostOnceASecondAndFailsWhenItIsGone()
    {
        Game.Start("Game_Play");
        Vector3 enemy = Game.Find("EnemyRobot1").transform.position;
        // Two contacts in one burst cost only 5 health, since contacts count at most once a
        // second.
        Game.Play(At("Robot", enemy), "place Robot 0 0 0", At("Robot", enemy));
        Assert.Equal(95, HurdleDetection.health);
        Assert.NotNull(Game.Find("Spark"));
        Game.Play("place Robot 0 0 0", "wait 1.1");
        // The enemy is looked up again because it has walked; after 1.1 seconds a new contact
        // brings health to 90, shown as a bar of 0.9.
        Assert.Contains("HealthBar 0.9,", Game.Play(At("Robot", Game.Find("EnemyRobot1").transform.position), "wait 0.1"));
        Game.Play("tap Refresh");
        // Refresh lifts the robot 3 units above where it stood, here at the enemy's height.
        Assert.Equal(enemy.y + 3, Game.Find("Robot").transform.position.y, 3);
        // Forty seconds within the enemy's reach wear the health down to the fail.
        string screen = Game.Play("place Robot 0 0 40", "wait 40");
        Assert.Contains("FailText: Robot's critically damaged!", screen);
        Assert.DoesNotContain("Fire", screen);
    }

    [Fact]
    public void TouchingWaterStopsTheCameraAndFailsTheLevel()
    {
        Game.Start("Game_Play");
        // In level one the spot (17, 0, 47) is water.
        Assert.Contains("FailText: You're Drown!", Game.Play("place Robot 17 0 47", "wait 0.2"));
        Assert.False(Game.Find<VehicleCamera>().enabled);
    }

    [Fact]
    public void DowningAllSixRobotsWinsLevelOneOpensLevelTwoAndPays200()
    {
        Game.Start("Game_Play");
        PlayerPrefs.SetInt("TotalCash", 100);
        foreach (int yaw in new[] { 0, 60, 120, 180, 240, 300 }) ThreeShots(yaw);
        string screen = Game.Play("wait 6");
        Assert.Contains("Points: Points Earned: 200\n", screen);
        // Six bursts of three 1-second waits take 18 seconds, plus the 6-second wait gives 24, so
        // the elapsed time must read in the twenties.
        Assert.Matches("Time: Time Elapsed: 2[0-9] sec\n", screen);
        Assert.DoesNotContain("Fire", screen);
        // The 200 earned is added to the 100 already held.
        Assert.Equal((300, 200, 2), (PlayerPrefs.GetInt("TotalCash"), PlayerPrefs.GetInt("LevelCash"), PlayerPrefs.GetInt("LevelOpen")));
        Assert.Equal((0, 0), (Time.timeScale, EnemyRobotScript.RoboDead));
    }

    [Theory]
    [InlineData(1, 3, 6, 0, 3)]
    [InlineData(10, 10, 8, 3, 10)]
    [InlineData(10, 10, 9, 3, 11)]
    public void AWinOpensTheNextLevelOnlyFromTheHighestOpenOneAndLevelTenNeedsNineRobots(int level, int open, int robots, int jets, int opened)
    {
        Game.Start("Game_Play", level, open);
        (EnemyRobotScript.RoboDead, EnemyPlaneScript.enemyPlanesDestroyed) = (robots, jets);
        Game.Find<GamePlayController>().CheckWin();
        Assert.Equal(opened, PlayerPrefs.GetInt("LevelOpen"));
    }

    [Theory]
    [InlineData(500, 300)]
    [InlineData(200, 200)]
    public void AFailShowsItsMessageASecondLaterAndTakesTheLevelCashOnlyFromATotalAbove200(int total, int left)
    {
        Game.Start("Game_Play");
        PlayerPrefs.SetInt("TotalCash", total);
        PlayerPrefs.SetInt("LevelCash", 200);
        Game.Find<GamePlayController>().CallFail();
        Assert.Contains("FailText: Mission Failed", Game.Play("wait 1.1"));
        // 500 loses the 200 level cash and leaves 300; 200 is not above 200, so it stays.
        Assert.Equal(left, PlayerPrefs.GetInt("TotalCash"));
    }

    [Fact]
    public void OnTheRunwayTheRobotTurnsIntoThePlaneAndBack()
    {
        Game.Start("Game_Play");
        var camera = Game.Find<VehicleCamera>();
        var map = Game.Find<MapCanvasController>();
        Assert.Null(Game.Find("Transformation"));
        // The robot stands still for 0.1 seconds before PlaneBtn; for the next 7 seconds neither
        // vehicle exists, only the Transformation object.
        Game.Play("place Robot 0 0 0 120", "wait 0.1", "tap PlaneBtn", "wait 6.9");
        Assert.Equal((null, null), (Game.Find("Robot"), Game.Find("Plane")));
        Assert.Equal(120, Game.Find("Transformation").transform.eulerAngles.y, 1);
        Assert.Contains("buttons: PlaneFire, RoboBtn\n", Game.Play("wait 0.2"));
        Assert.Equal(new Vector3(0, 5, 0), Game.Find("Plane").transform.position);
        // Plane mode pulls the camera out to 22.5 and points the minimap at the plane.
        Assert.Equal((22.5f, "Plane"), (camera.distance, map.target.gameObject.name));
        // At a height of 40 RoboBtn is hidden, so the change back works only near the ground.
        Assert.Contains("buttons: PlaneFire\n", Game.Play("place Plane 0 40 0"));
        Game.Play("place Plane 0 5 0 240", "wait 0.1", "tap RoboBtn", "wait 5.9");
        Assert.Null(Game.Find("Robot"));
        Assert.Equal(240, Game.Find("Transformation").transform.eulerAngles.y, 1);
        Assert.Contains("Refresh, Fire, PlaneBtn\n", Game.Play("wait 0.2"));
        // Robot mode brings the camera back to 14.48 and keeps the plane's yaw of 240.
        Assert.Equal((14.48f, "Robot"), (camera.distance, map.target.gameObject.name));
        Assert.Equal(240, Game.Find("Robot").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void EachPressFiresTwoBulletsThatHomeOnTheJetsAndThreeHitsDownAJetWhoseEndChecksTheWin()
    {
        Game.Start("Game_Play", 7, 7);
        // Level 7 also needs nine robots, so setting RoboDead to 9 lets downing both jets win.
        EnemyRobotScript.RoboDead = 9;
        Game.Play("wait 0.1", "tap PlaneBtn", "wait 7.2", "tap PlaneFire");
        Assert.Equal(2, Object.FindObjectsOfType<PlaneBulletScript>().Length);
        // Each jet bar drops to 0.6 after one bullet, and both bullets are gone within a second.
        Assert.Contains("JetBar 0.6, JetBar 0.6", Game.Play("wait 1"));
        Assert.Empty(Object.FindObjectsOfType<PlaneBulletScript>());
        Game.Play("tap PlaneFire", "wait 1", "tap PlaneFire", "wait 1");
        Assert.Equal(2, EnemyPlaneScript.enemyPlanesDestroyed);
        // The downed jet's first child is active, and the jet is removed within the next 6
        // seconds.
        Assert.True(Game.Find("EnemyJet1").transform.GetChild(0).gameObject.activeSelf);
        string screen = Game.Play("wait 6");
        Assert.Null(Game.Find("EnemyJet1"));
        Assert.Contains("Points Earned: 200", screen);
    }

    [Fact]
    public void TheCameraFollowsTheRobotAndTheBarsFaceIt()
    {
        Game.Start("Game_Play");
        Game.Play("place Robot 0 0 0 90", "wait 0.1");
        Transform camera = Game.Find("Main Camera").transform;
        // At yaw 90 the camera sits 14.48 behind the robot along -x, the robot-mode distance
        // checked above.
        Assert.True(Vector3.Distance(new Vector3(-14.48f, 4 - 0.97f, 0), camera.position) < 0.01f);
        Assert.True(Vector3.Distance(camera.forward, Game.Find("RobotBar").transform.forward) < 0.01f);
    }
}
