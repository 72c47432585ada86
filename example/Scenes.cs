// The game's four scenes, built in code in the build order that the scripts' LoadLevel calls assume.
// A scene holds only the objects that the scripts look up or that Unity's inspector would hand their
// fields; no art: an object is a name, a transform and its components.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Registration order fixes the build index that LoadLevel by number uses: Main_Menu 0,
    /// Level_Selection 1, Objective_Scene 2, Game_Play 3. A build method runs at the start of the
    /// frame that loads its scene, after the previous scene's objects, timers and pending destroys
    /// are cleared.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("Main_Menu", MainMenu);
        SceneManager.Register("Level_Selection", LevelSelect);
        SceneManager.Register("Objective_Scene", Objective);
        SceneManager.Register("Game_Play", GamePlay);
    }

    /// <summary>
    /// The new object joins the scene at once. The parent setter keeps the fresh object's world
    /// place at the origin, and the local position is written after it, so at is an offset from the
    /// parent. An inactive object and everything under it are left out of Find, FindObjectsOfType
    /// and the screen listing, and their scripts get no Awake, Start or Update.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, Vector3 at = default, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        o.transform.localPosition = at;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// The object's name is what the tap command and the screen listing match a button by, and
    /// onClick holds the action a tap runs; active false builds it hidden.
    /// </summary>
    static Button Btn(string name, GameObject parent, Action click, bool active = true)
    {
        GameObject o = Obj(name, parent, active: active);
        o.AddComponent<Image>();
        Button button = o.AddComponent<Button>();
        button.onClick = click;
        return button;
    }

    /// <summary>
    /// The screen listing skips empty texts, so the default empty string keeps this one off screen
    /// until a script sets it.
    /// </summary>
    static Text Txt(string name, GameObject parent, string text = "", bool active = true)
    {
        Text t = Obj(name, parent, active: active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static void MainMenu()
    {
        GameObject menu = Obj("MainMenu");
        menu.AddComponent<AudioSource>();
        mainmenu mm = menu.AddComponent<mainmenu>();
        mm.coinText = Txt("Coins", menu);
        Btn("Play", menu, mm.OnBtnPlay);
        Btn("MoreApps", menu, mm.OnBtnMoreApps);
        Btn("Feedback", menu, mm.OnBtnFeedBack);
        Btn("Exit", menu, mm.OnBtnExitApp);
        Btn("Help", menu, mm.OnHelp);
        // Built inactive, the exit and help panels and the buttons under them stay off screen and
        // can't be tapped until the panel is activated.
        mm.exitPanel = Obj("ExitPanel", menu, active: false);
        Btn("Yes", mm.exitPanel, mm.OnBtnYes);
        Btn("No", mm.exitPanel, mm.OnBtnNo);
        mm.HelpPanel = Obj("HelpPanel", menu, active: false);
        Btn("Back", mm.HelpPanel, mm.OnHelpBack);
        // The showcase: two models, a turning rotor and a camera that follows one model at a time.
        GameObject helicopter = Obj("Helicopter"), robot = Obj("Robot", at: new Vector3(20, 0, 0));
        FanRotate rotor = Obj("Rotor", helicopter, new Vector3(0, 2, 0)).AddComponent<FanRotate>();
        rotor.Y = true;
        rotor.Speed = 20;
        GameObject cam = Obj("Main Camera", at: new Vector3(0, 5, -10), tag: "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<SmoothFollow>().target = helicopter.transform;
        Obj("Showcase").AddComponent<CameraTarget>().targets = new[] { helicopter, robot };
    }

    static void LevelSelect()
    {
        GameObject menu = Obj("LevelSelection");
        menu.AddComponent<AudioSource>();
        LevelSelection ls = menu.AddComponent<LevelSelection>();
        ls.bg = Obj("Background", menu);
        ls.loading = Txt("Loading", menu, "Loading...", false).gameObject;
        ls.backBtn = Btn("Back", ls.bg, ls.OnBtnBack).gameObject;
        ls.scroll = Obj("Levels", ls.bg);
        ls.buttons = Obj("Missions", ls.bg);
        // Each level and mission button is locked until the script opens it, and has its ring image as first child.
        ls.levelBtn = Enumerable.Range(1, 10).Select(i => Ringed(Btn("Level" + i, ls.scroll, () => ls.OnBtnLevel(i), false))).ToArray();
        ls.missionBtnContent = Enumerable.Range(1, 2).Select(i => Ringed(Btn("Mission" + i, ls.buttons, () => ls.onBtnMission(i)))).ToArray();
        ls.missionPanels = Enumerable.Range(1, 2).Select(i => Obj("MissionPanel" + i, menu, active: false)).ToArray();
        foreach (GameObject panel in ls.missionPanels) Btn("BackLevels", panel, ls.OnBtnBackLevels, false);
        ls.missionOpen = 1;
    }

    /// <summary>
    /// Ring is the first child because no other child is made under the button; its name doesn't
    /// end in Bar, so the screen listing prints no fill for it.
    /// </summary>
    static GameObject Ringed(Button button)
    {
        button.interactable = false;
        Obj("Ring", button.gameObject).AddComponent<Image>();
        return button.gameObject;
    }

    static void Objective()
    {
        GameObject scene = Obj("Briefing");
        scene.AddComponent<AudioSource>();
        AnimSceneController a = scene.AddComponent<AnimSceneController>();
        a.ambientColors = new AnimSceneController.AmbientColors { colorDay = new AnimSceneController.AmbientColors.ColorDay { r1 = 0.8f, g1 = 0.8f, b1 = 0.7f, a1 = 1 } };
        a.directionalLight1 = Obj("DayLight1");
        a.directionalLight2 = Obj("DayLight2");
        a.daySky1 = new Material { name = "DaySky1" };
        a.daySky2 = new Material { name = "DaySky2" };
        a.mainCamera = Obj("Main Camera", tag: "MainCamera");
        a.mainCamera.AddComponent<Camera>();
        a.mainCamera.AddComponent<SmoothFollow>();
        a.camRef1 = Obj("CamRef1", at: new Vector3(0, 3, -8)).transform;
        a.missionPanel = Obj("MissionPanel", scene, active: false);
        a.missionText = Txt("MissionText", a.missionPanel);
        Btn("OK", a.missionPanel, a.OnButtonOK);
        a.fadePanel = Obj("FadePanel", scene, active: false);
        a.fadePanel.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        a.loadingPanel = Txt("Loading", scene, "Loading...", false).gameObject;
    }

    /// <summary>
    /// Turns a point distance units down the forward axis by yaw degrees about the vertical: yaw 0
    /// gives (0, 0, distance), yaw 90 about (distance, 0, 0), and Along(20, 50) about (17.1, 0,
    /// 47.0).
    /// </summary>
    static Vector3 Along(float yaw, float distance) => Quaternion.Euler(0, yaw, 0) * new Vector3(0, 0, distance);

    /// <summary>
    /// Tagged Bullet, with a 0.2 sphere and a Rigidbody; false leaves DestroyBullet off, as the
    /// plane's homing shots are built.
    /// </summary>
    static GameObject Shot(string name, bool destroyedOnContact = true)
    {
        GameObject shot = Obj(name, tag: "Bullet");
        shot.AddComponent<SphereCollider>().radius = 0.2f;
        shot.AddComponent<Rigidbody>();
        if (destroyedOnContact) shot.AddComponent<DestroyBullet>();
        return shot;
    }

    /// <summary>
    /// A child 3 units above its owner, so it moves with it; names ending in Bar, as RobotBar and
    /// JetBar do, are what the screen listing prints with their fill.
    /// </summary>
    static Image Bar(string name, GameObject owner)
    {
        GameObject bar = Obj(name, owner, new Vector3(0, 3, 0));
        bar.AddComponent<CameraFacingBillBoard>();
        return bar.AddComponent<Image>();
    }

    /// <summary>Something that walks back and forth along a line out from the level's start, with its explosion or fire as first child.</summary>
    static GameObject Walker(string name, GameObject level, float yaw, float near, float far, float speed, float radius, string tag)
    {
        GameObject o = Obj(name, level, Along(yaw, near), tag: tag);
        Obj("Explosion", o, active: false);
        o.AddComponent<SphereCollider>().radius = radius;
        hoMove walk = o.AddComponent<hoMove>();
        walk.speed = speed;
        walk.waypoints = new[] { Obj(name + "Far", level, Along(yaw, far)).transform, Obj(name + "Near", level, Along(yaw, near)).transform };
        return o;
    }

    /// <summary>
    /// Each level group stands 1000 units from the next around its start position, on a runway: its enemy robots walk
    /// lines at even angles 110 to 130 units out (out of their 100-unit reach, so the robot can snipe them along the line),
    /// its jets 150 to 200 units out ahead, traffic 30 to 60 units out at 150 degrees and water 50 units out at 20 degrees, off every line.
    /// </summary>
    static void GamePlay()
    {
        // A missing key reads as 0 and clamps to 1; a stored 12 would clamp to 10.
        int lvl = Math.Clamp(PlayerPrefs.GetInt("LevelNo"), 1, 10);
        GameObject cam = Obj("Main Camera", tag: "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        VehicleCamera follow = cam.AddComponent<VehicleCamera>();
        GameObject hud = Obj("HUD"), ui = Obj("GamePlayUI", tag: "GameControllerUI");
        GamePlayUIController gpui = ui.AddComponent<GamePlayUIController>();
        gpui.roboControls = Obj("RoboControls", hud);
        gpui.planeControls = Obj("PlaneControls", hud, active: false);

        GameObject robot = Obj("Robot", tag: "PlayerRobot");
        robot.AddComponent<SphereCollider>().radius = 1.5f;
        robot.AddComponent<Animator>();
        robot.AddComponent<AudioSource>();
        HurdleDetection hurdle = robot.AddComponent<HurdleDetection>();
        hurdle.healthBar = Obj("HealthBar", hud).AddComponent<Image>();
        // MakePrefab takes the object out of the scene, so it gets no frame calls and Find can't
        // see it; copies come from Instantiate.
        hurdle.spark = Obj("Spark").MakePrefab();
        Btn("Refresh", gpui.roboControls, hurdle.OnRefreshBtn);
        BulletController gun = robot.AddComponent<BulletController>();
        gun.PlayerRobot = robot;
        // The muzzle sits about 2.22 units from the robot's center, so a 0.2-radius shot starting
        // there reaches back only to about 2.02, clear of the robot's 1.5 sphere.
        gun.RobobulletSpawn = Obj("Muzzle", robot, new Vector3(0, 0.3f, 2.2f)).transform;
        gun.bulletPrefab = Shot("Bullet").MakePrefab();
        gun.impactEffect = Obj("Impact").MakePrefab();
        gun.RoboFireBtn = Btn("Fire", gpui.roboControls, () => { gun.RoboFireDown(); gun.RoboFireUp(); }).gameObject;
        GameObject robotCamRef = Obj("RoboCamRef", robot, new Vector3(0, 4, 0));
        (follow.target, follow.distance, follow.height, follow.Angle) = (robotCamRef.transform, 14.48f, -0.97f, 14.83f);

        // Built inactive, the plane and its scripts get no Awake, Start or Update until it is
        // activated.
        GameObject plane = Obj("Plane", active: false, tag: "PlayerPlane");
        plane.AddComponent<SphereCollider>().radius = 2;
        PlaneBulletController planeGun = plane.AddComponent<PlaneBulletController>();
        planeGun.ppc = plane.AddComponent<PlayerPlaneScript>();
        planeGun.PlaneBbulletPos1 = Obj("Muzzle1", plane, new Vector3(-2, 0, 3)).transform;
        planeGun.PlaneBbulletPos2 = Obj("Muzzle2", plane, new Vector3(2, 0, 3)).transform;
        // Instantiate copies each component field by field, so an enemyTarget set on these
        // templates reaches every homing bullet cloned from them later.
        PlaneBulletScript homing1 = Shot("PlaneBullet1", false).AddComponent<PlaneBulletScript>(), homing2 = Shot("PlaneBullet2", false).AddComponent<PlaneBulletScript>();
        planeGun.PBullet1 = homing1.gameObject.MakePrefab();
        planeGun.PBullet2 = homing2.gameObject.MakePrefab();
        Btn("PlaneFire", gpui.planeControls, () => { planeGun.OnFireDown(); planeGun.OnFireUp(); });

        RoboTransformation rt = ui.AddComponent<RoboTransformation>();
        rt.planeTransformation = Obj("Transformation", active: false);
        rt.planeTransformation.AddComponent<Animator>();
        rt.camRef = Obj("ModelCamRef", rt.planeTransformation, new Vector3(0, 4, 0)).transform;
        rt.posRef = Obj("PosRef", rt.planeTransformation).transform;
        (rt.Robot, rt.RoboCamRef, rt.Plane, rt.RoboControls, rt.PlaneControls) = (robot, robotCamRef, plane, gpui.roboControls, gpui.planeControls);
        rt.mccScript = Obj("MiniMap").AddComponent<MapCanvasController>();
        (rt.mccScript.plane, rt.mccScript.robot, rt.mccScript.target) = (plane.transform, robot.transform, robot.transform);
        GameObject toPlane = Btn("PlaneBtn", gpui.roboControls, rt.OnRoboClick, false).gameObject;
        GameObject toRobot = Btn("RoboBtn", gpui.planeControls, rt.OnPlaneClick, false).gameObject;

        GamePlayController gpc = Obj("GameController", tag: "GameController").AddComponent<GamePlayController>();
        (gpc.PlayerRobot, gpc.gpuiScript) = (robot, gpui);
        gpc.remainiingEnemies = Txt("RemainingRobots", hud);
        gpc.remainingPlanes = Txt("RemainingPlanes", hud);
        // The panels by the child index the controller opens them with: 1 fail, 2 win, 5 crash.
        gpc.allPanels = Obj("Panels", hud);
        Obj("PausePanel", gpc.allPanels, active: false);
        gpc.failText = Txt("FailText", Obj("FailPanel", gpc.allPanels, active: false));
        GameObject win = Obj("WinPanel", gpc.allPanels, active: false);
        gpc.pointsText = Txt("Points", win);
        gpc.timeText = Txt("Time", win);
        // Panel3 and Panel4 fill indexes 3 and 4 so that the crash panel lands at 5; children keep
        // the order they are made in, with PausePanel at 0.
        Obj("Panel3", gpc.allPanels, active: false);
        Obj("Panel4", gpc.allPanels, active: false);
        Txt("CrashText", Obj("CrashPanel", gpc.allPanels, active: false), "Crashed into traffic!");

        GameObject enemyShot = Shot("EnemyBullet").MakePrefab();
        gpc.levelObjects = Obj("Levels");
        gpc.positions = new GameObject[10];
        // All ten levels are built and live at once, whatever level was chosen; level l sits at x
        // = 1000 × (l − 1), so level 10 is at x = 9000.
        for (int l = 1; l <= 10; l++)
        {
            GameObject level = Obj("Level" + l, gpc.levelObjects, new Vector3(1000 * (l - 1), 0, 0));
            gpc.positions[l - 1] = Obj("Start" + l, level);
            BoxCollider runway = Obj("Runway", level).AddComponent<BoxCollider>();
            (runway.isTrigger, runway.size) = (true, new Vector3(30, 30, 30));
            RunwayScript rs = runway.gameObject.AddComponent<RunwayScript>();
            (rs.PlaneBtn, rs.roboBtn) = (toPlane, toRobot);
            // Centered near (17.1, 0, 47.0) from the level's origin, as a 10 × 4 × 10 box.
            Obj("Water", level, Along(20, 50), tag: "Water").AddComponent<BoxCollider>().size = new Vector3(10, 4, 10);
            // Traffic runs between about (15, 0, −26) and (30, 0, −52) from the level's origin, at
            // speed 8, with a 2-unit sphere.
            Walker("Traffic", level, 150, 30, 60, 8, 2, "Traffic").AddComponent<TrafficCollision>();
            // Robots: 6 for levels 1–3, 8 for 4–6 and 9 for 7–10. Jets: none up to level 6, 2 for
            // 7–9 and 3 for level 10.
            int robots = l <= 3 ? 6 : l <= 6 ? 8 : 9, jets = l <= 6 ? 0 : l <= 9 ? 2 : 3;
            var enemies = new List<Transform>();
            for (int i = 0; i < robots; i++)
            {
                // The angles split the circle evenly from 0: six robots stand 60 degrees apart,
                // eight 45 and nine 40.
                GameObject e = Walker("EnemyRobot" + (i + 1), level, i * 360f / robots, 110, 130, 5, 1.5f, "Enemy");
                e.AddComponent<Animator>();
                e.AddComponent<MapMarker>();
                EnemyRobotScript s = e.AddComponent<EnemyRobotScript>();
                s.roboHealthbar = Bar("RobotBar", e);
                s.RoboFlash = Obj("Flash", e, active: false);
                s.RobobulletSpawn = Obj("Muzzle", e, new Vector3(0, 1, 2.2f)).transform;
                (s.Robobullet, s.PlayerRobot, s.Helicopter, s.target, s.speed) = (enemyShot, robot, plane, robot.transform, 40);
                enemies.Add(e.transform);
            }
            for (int j = 0; j < jets; j++)
            {
                GameObject jet = Walker("EnemyJet" + (j + 1), level, new[] { 10, 350, 30 }[j], 150, 200, 20, 3, "Enemy");
                jet.AddComponent<AudioSource>();
                jet.AddComponent<MapMarker>();
                jet.AddComponent<EnemyPlaneScript>().planeBar = Bar("JetBar", jet);
                // Inserting at j keeps the jets at the front in their own order: level 10's list
                // is jet 1, jet 2, jet 3, then robots 1 to 9. Every level has at least six robots,
                // so the list has two entries for the homing targets.
                enemies.Insert(j, jet.transform);
            }
            // The plane's homing bullets aim at the chosen level's jets, or its first robots where it has none.
            if (l == lvl) (homing1.enemyTarget, homing2.enemyTarget) = (enemies[0], enemies[1]);
        }
    }
}
