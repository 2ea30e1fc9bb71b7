// Achievements and leaderboards, analytics, cameras and effects, the gm debug helpers.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using bradaTia;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

// Calls the debug keys' check every frame, as a debug build's script would.
public class DebugKeysProbe : MonoBehaviour
{
    public int xKeyRuns, keyRuns;

    void Update()
    {
        // Both checks run each frame; only gmst_keydown waits out the countdown between keys.
        gm.gmst_keydownX(() => xKeyRuns++);
        gm.gmst_keydown(() => keyRuns++);
    }
}

public class ServiceTests : GameTest
{
    const string Explore = "YOUR_EXPLORE_TERRITORY_ACHIEVEMENT_ID";

    static Transform Squirrel => Player.playerScript.transform;

    static string Text(string path)
    {
        // If no line matches, FirstOrDefault gives null and the method returns null.
        string line = GameHost.Screen().FirstOrDefault(l => l.StartsWith("text   " + path + ": "));
        return line?.Substring(("text   " + path + ": ").Length);
    }

    // Signed in at the start; with a home, at level 3, on the Explore quest, the squirrel enters the
    // other house for the first time: the territory achievement completes, so does the quest (+40 exp);
    // the leaderboard button in the menu reports the acorns and exp.
    [Fact]
    public void ExploringReportsProgressCompletesTheQuestAndTheLeaderboardGetsScores()
    {
        Play();
        Assert.True(Player.gpScript.authenticated);
        // Signing in reports 10 achievements at start.
        Assert.Equal(10, Social.ReportedAchievements.Count);
        Player.level = 3;
        Player.totalCornForGame = 35;
        Player.house = Player.houses[0];
        // The home house is already visited, so only the other house counts as a first visit.
        Player.houses[0].playerVisited = true;
        Wait(1);
        Managers.questManager.questSpawner.QuestCompleted(-1, false);
        Managers.questManager.questSpawner.LoadQuest(9, 0, 1);
        Assert.Equal("Исследовать", Text("WindowGame/QuestName"));

        Teleport(LevelScenes.HousePositions[1]);
        GameHost.Click("WindowGame.SpecialButton");
        Assert.Equal(100, Social.ReportedAchievements[Explore].percentCompleted);
        Assert.Equal("+40", Text("WindowGame/QuestReward"));
        // Exp starts at 0 here, so the 40 is the quest reward alone.
        Assert.Equal(40, Player.totalExp);

        GameHost.Click("WindowGame.MenuButton");
        GameHost.Click("WindowMenu.LeaderbordButton");
        Assert.Equal(35, Social.ReportedScores["YOUR_CORNS_LEADERBOARD_ID"]);
        // The level leaderboard takes total exp, not the level.
        Assert.Equal(40, Social.ReportedScores["YOUR_LEVEL_LEADERBOARD_ID"]);
        AssertNoExceptions();
    }

    // A death is counted and kept in analyticsData.dat when quitting; the next start within the
    // session time keeps counting without sending; once the session time (24 h) is over, the start sends
    // the averages per minute and begins a new session.
    [Fact]
    public void SessionStatsAreKeptThenSentAfterTheSessionTime()
    {
        string file = dataPath + "analyticsData.dat";
        Play();
        Player.curHungry = 0;
        // No food and 1 health: the squirrel dies within the 4 s wait.
        Player.curHealth = 1;
        Wait(4);
        GameHost.Quit();
        var kept = JsonUtility.FromJson<AnalyticsScript.AnalyticsData>(File.ReadAllText(file));
        Assert.Equal(1, kept.deaths);
        Assert.Empty(Analytics.SentEvents);

        Boot();
        Assert.Equal(1, Player.analyticsScript.deaths);
        Assert.Empty(Analytics.SentEvents);

        // Moves the session start 25 h back, past the 24 h session time.
        kept.startTimerValue -= TimeSpan.FromHours(25).Ticks;
        kept.minsGame = 2;
        File.WriteAllText(file, JsonUtility.ToJson(kept));
        Boot();
        var sent = Assert.Single(Analytics.SentEvents);
        Assert.Equal("Game data", sent.name);
        // 1 death over 2 minutes is 0.5; the keys, trailing spaces included, must match exactly.
        Assert.Equal(0.5f, sent.data["Deaths/Game time (min.) "]);
        Assert.Equal(2f, sent.data["Game time (mins) "]);
        // Sending deletes the file and starts a new session with the counts reset.
        Assert.False(File.Exists(file));
        Assert.Equal(0, Player.analyticsScript.deaths);
        AssertNoExceptions();
    }

    // The orbit camera follows its target behind the squirrel; a target under the ground is clipped
    // to above it; the tree crown the camera looks through is faded, and restored once out of view.
    [Fact]
    public void TheOrbitCameraFollowsClipsAndFadesTreeCrowns()
    {
        Play();
        Transform target = Player.orbitCamera.target;
        Renderer crown = GameObject.Find("Crown").GetComponent<Renderer>();
        Material crownMaterial = Field<Material>(Player.orbitCamera, "treeMaterial");
        Assert.True(Vector3.Distance(Camera.main.transform.position, target.position) < 0.1f);
        // While the crown is in view, it uses a faded copy with cutout 0.4, not the stored
        // material.
        Assert.NotSame(crownMaterial, crown.sharedMaterial);
        Assert.Equal(0.4f, crown.sharedMaterial.GetFloat("_Cutout"));

        // Turning around takes the crown out of view, so its stored material comes back.
        Squirrel.rotation = Quaternion.Euler(0, 180, 0);
        Wait(1.5f);
        Assert.True(Vector3.Distance(Camera.main.transform.position, target.position) < 0.1f);
        Assert.Same(crownMaterial, crown.sharedMaterial);

        // Pitching down 60° puts the target below -2, while the camera is kept above 0.
        Squirrel.rotation = Quaternion.Euler(-60, 0, 0);
        Wait(0.5f);
        Assert.True(target.position.y < -2);
        Assert.True(Camera.main.transform.position.y > 0);
        AssertNoExceptions();
    }

    // The home marker shows while the squirrel faces its house; billboards face away from the camera;
    // the C key glides the lerp camera from start to end with the UI hidden, and back; the rotation
    // corrector turns a tilted squirrel back toward the ground it runs on.
    [Fact]
    public void HomeMarkerBillboardsLerpCameraAndRotationCorrector()
    {
        Play();
        Image marker = Managers.windowManager.homeImage;
        Player.house = Player.houses[1];
        Wait(0.1f);
        Assert.True(marker.gameObject.activeSelf);
        Squirrel.rotation = Quaternion.Euler(0, 180, 0);
        Wait(0.1f);
        Assert.False(marker.gameObject.activeSelf);
        Transform board = GameObject.Find("WifeBillboard").transform;
        // Within 1°, the billboard's forward points along the line from the camera, that is, away
        // from it.
        Assert.True(Vector3.Angle(board.forward, board.position - Camera.main.transform.position) < 1);

        LerpCamera lerp = GameObject.Find("LerpCamera").GetComponent<LerpCamera>();
        CanvasGroup ui = Managers.windowManager.canvas.GetComponent<CanvasGroup>();
        GameHost.Hold("C", 0.1f);
        Assert.Same(lerp.GetComponent<Camera>(), Camera.main);
        // Alpha 0 hides the UI while the lerp camera is in use.
        Assert.Equal(0, ui.alpha);
        // 3.5 s is enough for the glide to reach endPos.
        Wait(3.5f);
        Assert.Equal(lerp.endPos.position, lerp.transform.position);
        GameHost.Hold("C", 0.1f);
        Assert.Equal("Main Camera", Camera.main.name);
        Assert.Equal(1, ui.alpha);

        Squirrel.rotation = Quaternion.Euler(0, 0, 40);
        GameHost.Hold("W", 1.5f);
        // It turns while a side step's ray (0.6 m from the centre, 0.3 m up) still meets the ground.
        Assert.True(Vector3.Angle(Squirrel.up, Vector3.up) < 30);
        AssertNoExceptions();
    }

    // In winter the snowflakes fall ahead of and above the squirrel, and stop inside a house.
    [Fact]
    public void SnowflakesFollowTheSquirrelInWinterAndStopInsideAHouse()
    {
        Boot();
        Managers.seasonManager.curSeason = SeasonManager.Season.WINTER;
        PlayFromMenu();
        GameObject flakes = GameObject.Find("Snowflakes");
        Assert.True(flakes.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(Squirrel.position + Squirrel.forward * 10 + Vector3.up * 5, flakes.transform.position);

        Teleport(LevelScenes.HousePositions[0]);
        GameHost.Click("WindowGame.SpecialButton");
        Wait(0.1f);
        Assert.False(flakes.GetComponent<ParticleSystem>().isPlaying);
        AssertNoExceptions();
    }

    // The gm helpers on the menu: an object's path (with its text), finding and setting a text
    // (its alignment by mode), hiding objects by name or child path, listing components and a button's
    // targets; lookups that find nothing only log.
    [Fact]
    public void DebugHelpersFindSetHideAndList()
    {
        Boot();
        GameObject menu = Managers.windowManager.windowMenuObject;
        // The path is followed by "----", the component type, "->" and the text.
        Assert.Equal("Canvas/WindowMenu/LevelText----Text->1", gm.gmst_getThePath(menu.transform.Find("LevelText").gameObject));

        // A null parent searches the whole scene; mode 5 gives centred alignment.
        gm.gmst_findChangeText2(null, "LevelText", "99", 5);
        Text level = Managers.windowManager.windowMenu.levelText;
        Assert.Equal(("99", TextAnchor.MiddleCenter), (level.text, level.alignment));
        // A name that isn't found and an object without a Text are only logged, not thrown.
        gm.gmst_findChangeText2(menu, "Nope", "x");
        gm.gmst_findChangeText2(menu, "SettingsButton", "x");
        Assert.Contains("gMi_findChangeText-->fail-->no GameOBJ-->Nope", Log);
        Assert.Contains("gMi_findChangeText-->fail-->no Text-->SettingsButton", Log);

        // With a null parent the whole scene is searched; with the menu, only its children.
        gm.gmst_findTheGameObjMiLi(null, "QuitButton");
        gm.gmst_findTheGameObjMiLi(menu, "SettingsButton");
        gm.gmst_findTheGameObjMiLi(null, "Nope");
        Assert.DoesNotContain("button WindowMenu/QuitButton", GameHost.Screen());
        Assert.DoesNotContain("button WindowMenu/SettingsButton", GameHost.Screen());
        Assert.Contains("findTheGameObjMiLi-->fail-->no GameOBJ-->Nope", Log);

        gm.gmst_getGameObjectScript(level.gameObject);
        gm.gmst_getTheButtonScript(menu.transform.Find("PlayButton").gameObject);
        gm.gmst_getGameObjectScript(null);
        Assert.Contains("getGameObjectScript-->LevelText (UnityEngine.UI.Text)", Log);
        Assert.Contains("getTheButtonScript-->WindowMenu (WindowMenu).BackClose", Log);
        Assert.Contains("gm_getGameObjectScript-->fail-->no GameOBJ-->", Log);
        AssertNoExceptions();
    }

    // The debug keys: X held runs its action every frame; gmst_keydown answers D (labels every UI object),
    // P (prints every path), S (the scene) and X, then waits 10 s before the next key.
    [Fact]
    public void DebugKeysAndCreatedButtons()
    {
        Boot();
        // The countdown is private and static; setting it to 0 skips the 10 s wait before the next
        // key.
        FieldInfo countdown = typeof(gm).GetField("theConTime", BindingFlags.NonPublic | BindingFlags.Static);
        DebugKeysProbe probe = new GameObject("DebugKeys").AddComponent<DebugKeysProbe>();
        countdown.SetValue(null, 0f);
        GameHost.Hold("X", 5);
        // 5 s of X held gives 250 runs, one per frame at 50 frames per second; gmst_keydown ran
        // once, then waited.
        Assert.Equal((250, 1), (probe.xKeyRuns, probe.keyRuns));

        countdown.SetValue(null, 0f);
        GameHost.Hold("D", 0.1f);
        // D adds a child "new=" + name to each UI object, with text "==" + name.
        Text label = Managers.windowManager.windowMenu.levelText.transform.Find("new=LevelText").GetComponent<Text>();
        Assert.Equal("==LevelText", label.text);
        countdown.SetValue(null, 0f);
        GameHost.Hold("P", 0.1f);
        Assert.Contains("==gmst_showAllPath==>Canvas/WindowMenu/LevelText----Text->1", Log);
        countdown.SetValue(null, 0f);
        GameHost.Hold("S", 0.1f);
        Assert.Contains("1==gmst_showNowSencen==Menu", Log);

        // Created buttons: one runs the given action, the music one switches the sound off and on.
        gm maker = new gm(probe);
        int exits = 0;
        Transform parent = Managers.windowManager.windowMenuObject.transform;
        maker.gm_create_Button_exit2("Exit", parent, Vector3.zero, "exit.png", Vector2.zero, new Vector2(1, 1), () => exits++)
            .GetComponent<Button>().onClick.Invoke();
        Button music = maker.gm_create_Button_music2("Music", parent, Vector3.zero, Vector2.zero, new Vector2(1, 1), "on.png", "off.png")
            .GetComponent<Button>();
        Wait(0.1f);
        Assert.Equal(1, exits);
        music.onClick.Invoke();
        // The music button switches AudioListener.volume between 0 and 1.
        Assert.Equal(0, AudioListener.volume);
        music.onClick.Invoke();
        Assert.Equal(1, AudioListener.volume);
        AssertNoExceptions();
    }
}
