/*
 * Plays whole sessions through Play and Host. Each test starts from cleared or kept PlayerPrefs,
 * reaches the title with Play.ToTitle, and sends typed commands such as click, tap, wait,
 * background and foreground. It then checks the printed lines, the scene objects found by name,
 * and the saved prefs. Game time is counted from the mode click: the player appears after about
 * 2.3 s and the run has begun by 3.3 s, which is why runs are entered with "wait 3" or "wait 3.5".
 * TitleButtonTests is a separate class at the end that covers buttons locked by open windows.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Each job of the game, played through the host's commands on the scenes it builds.</summary>
public class GameTests {
    /// <summary>
    /// Found again on each access through Play.Manager, so after a retry or a scene reload it
    /// returns the current manager.
    /// </summary>
    static GameManager Manager => Play.Manager;

    [Fact]
    public void TheSplashFadesTheLogoInAndOutThenLoadsGameMain() {
        // Cleared here because this test calls Host.Start directly instead of going through
        // Play.ToTitle.
        PlayerPrefs.DeleteAll();
        Assert.Contains("scene: Logo", Output.Of(Host.Start));
        Play.Commands("wait 2");
        Assert.InRange(Play.Get<Image>("logo").color.a, 0.3f, 0.7f);
        Play.Commands("wait 1.4");
        Assert.Equal(1f, Play.Get<Image>("logo").color.a);
        Assert.DoesNotContain("scene: GameMain", Play.Commands("wait 0.7"));
        Assert.InRange(Play.Get<Image>("logo").color.a, 0.2f, 0.8f);
        Assert.Contains("scene: GameMain", Play.Commands("wait 1"));
    }

    [Fact]
    public void TheTitleShowsTheAdsPlaysItsMusicAndTheSavedSoundIcon() {
        var output = Play.ToTitle();
        Assert.Contains("ad: banner 0 shows", output);
        Assert.Contains("ad: interstitial 0 shows", output);
        Assert.Contains("sound: title", output);
        Assert.Equal("UI/sound_on", Play.Get<Image>("sound").sprite.name);

        // A saved soundActive of 0, read by a restart that keeps prefs, must stop the title music
        // and show the off icon.
        PlayerPrefs.SetInt("soundActive", 0);
        Assert.DoesNotContain("sound: title", Play.ToTitle(clearSaved: false));
        Assert.Equal("UI/sound_off", Play.Get<Image>("sound").sprite.name);
    }

    [Fact]
    public void TheSoundButtonSwitchesMusicAndEffectsTogether() {
        Play.ToTitle();
        Play.Commands("click sound");
        // Both keys default to 1 when absent, so a sum of 0 proves that one click switched off
        // both music and effects.
        Assert.Equal(0, PlayerPrefs.GetInt("soundActive", 1) + PlayerPrefs.GetInt("seActive", 1));
        Assert.Equal("UI/sound_off", Play.Get<Image>("sound").sprite.name);
        // With sound off, opening and closing the mode panel must print no sound line at all, not
        // even button effects.
        Assert.DoesNotContain("sound:", Play.Commands("click start", "click back"));

        // Switching back on must restart the title music at once and set both keys to 1.
        Assert.Contains("sound: title", Play.Commands("click sound"));
        Assert.Equal(2, PlayerPrefs.GetInt("soundActive") + PlayerPrefs.GetInt("seActive"));
        Assert.Equal("UI/sound_on", Play.Get<Image>("sound").sprite.name);
    }

    [Fact]
    public void StartOpensTheModePanelAndBackClosesIt() {
        Play.ToTitle();
        // The stage object marks the open mode panel, and it is absent at the title.
        Assert.Null(GameObject.Find("stage"));
        Play.Commands("click start");
        Assert.All(new[] { "easy", "normal", "hard", "special" }, mode => Assert.NotNull(GameObject.Find(mode)));
        Play.Commands("click back");
        Assert.Null(GameObject.Find("stage"));
        Assert.NotNull(GameObject.Find("start"));
    }

    [Theory]
    [InlineData("easy", GameManager.MODE.EASY, 0.03f, 8)]
    [InlineData("normal", GameManager.MODE.NORMAL, 0.04f, 12)]
    [InlineData("hard", GameManager.MODE.HARD, 0.05f, 16)]
    [InlineData("special", GameManager.MODE.SPECIAL, 0.1f, 20)]
    public void ARunInEachModeHasItsSpeedAndScore(string mode, GameManager.MODE expected, float speed, int magnification) {
        Play.ToTitle();
        var output = Play.Commands("click start", "click " + mode, "wait 0.5");
        Assert.Contains("sound: main", output);
        Assert.NotNull(GameObject.Find("announce"));
        Assert.Null(GameObject.Find("title"));
        // After 0.5 + 1.8 = 2.3 s the door has slid to x -67 and the player exists, and at 3.3 s
        // the run has started.
        Play.Commands("wait 1.8");
        Assert.Equal(-67f, GameObject.Find("frontBack_door").transform.localPosition.x, 2);
        Assert.NotNull(Play.Ninja);
        Play.Commands("wait 1");
        Assert.True(Manager.startFlag);
        Assert.Equal(GameManager.STATUS.INGAME, Manager.gameStatus);
        Assert.Equal(expected, Manager.gameMode);
        Assert.Equal(speed, Play.Get<Ground>("ground").moveSpeed);
        Assert.Equal(speed, Play.Get<GroundPiece>("frontBack_station").speed);
        Play.Commands("wait 1");
        // The label must equal the product formatted with f0. For example, time 1.02 in normal
        // mode gives 12.24, shown as 12.
        Assert.Equal((Manager.time * magnification).ToString("f0"), Play.Get<Text>("sec").text);
    }

    [Fact]
    public void TheGroundLevelRisesAtThirtyAndSixtySeconds() {
        Play.ToTitle();
        Play.Commands("click start", "click easy", "wait 3");
        // Each pair sits just either side of 30 or 60 seconds. groundLevel counts from zero, hence
        // the +1.
        foreach (var (seconds, level) in new[] { (29.9f, 1), (30.1f, 2), (59.9f, 2), (60.1f, 3) }) {
            // Each call continues from where the previous one stopped, jumping obstacles until
            // Manager.time reaches the bound.
            Play.Survive(60, () => Manager.time >= seconds);
            Assert.Equal(level, (int)Manager.groundLevel + 1);
        }
        // The player must still exist after 60 s, so Survive's jumping has to clear everything up
        // to then.
        Assert.NotNull(Play.Ninja);
    }

    [Fact]
    public void ObstaclesAndPillarsComeFromTheModesSetMoveLeftAndGoPastTheEdge() {
        Play.ToTitle();
        Play.Commands("click start", "click hard", "wait 3");
        // Holds the game time at which each obstacle or pillar was first seen, used for the
        // spawn-gap checks below.
        var seen = new Dictionary<GameObject, float>();
        Play.Survive(25, () => {
            foreach (var o in GameObject.FindGameObjectsWithTag("movementObj").Concat(GameObject.FindGameObjectsWithTag("pillar"))) {
                if (o.name != "building" && !seen.ContainsKey(o)) seen[o] = Manager.time;
                // No object other than a building may be seen left of x -2.4, so objects must be
                // removed before they reach that edge.
                Assert.True(o.transform.position.x > -2.4f || o.name == "building");
            }
            return false;
        });
        var pieces = seen.Where(s => s.Key.name.StartsWith("g_")).ToList();
        // Characters 2 and 3 of a name such as g_31 give the obstacle number. Hard mode may use
        // only numbers below 22 or from 30 to 39, and it must produce at least one from 30 up.
        var numbers = pieces.Select(p => int.Parse(p.Key.name.Substring(2, 2))).ToList();
        Assert.All(numbers, n => Assert.True(n < 22 || n >= 30 && n < 40));
        Assert.Contains(numbers, n => n >= 30);
        // Consecutive obstacles must appear 1 to 3.1 s apart, and pillars 4 to 5.1 s apart.
        Assert.All(pieces.Zip(pieces.Skip(1)), p => Assert.InRange(p.Second.Value - p.First.Value, 1f, 3.1f));
        var pillars = seen.Where(s => s.Key.name.StartsWith("pillar")).ToList();
        // Pillars move at 0.04 even in hard mode, where the ground speed is 0.05.
        Assert.All(pillars, p => Assert.Equal(0.04f, p.Key.GetComponent<PillarController>().speed));
        Assert.All(pillars.Zip(pillars.Skip(1)), p => Assert.InRange(p.Second.Value - p.First.Value, 4f, 5.1f));
        // A key that compares equal to null is a destroyed Unity object, so this proves at least
        // one obstacle and one pillar were destroyed.
        Assert.Contains(pieces, p => p.Key == null);
        Assert.Contains(pillars, p => p.Key == null);
    }

    [Fact]
    public void TheJumpButtonAndATapJumpOnceMoreInTheAirAndOnlyInARun() {
        Play.ToTitle();
        // At the title a tap must print exactly this text and nothing more.
        Assert.Equal("aaaa\naaaa\nbbb\n", Play.Commands("tap"));
        Play.Commands("click start", "click easy", "wait 3.5");
        // Standing on the ground, the player is at y 0.4 when checked to one decimal.
        Assert.Equal(0.4f, Play.Ninja.transform.position.y, 1);
        Play.Commands("click jump", "wait 0.2");
        Assert.True(Play.Ninja.transform.position.y > 0.9f);
        var body = Play.Ninja.GetComponent<Rigidbody2D>();
        float before = body.velocity.y;
        // A first tap in the air must raise upward speed, and a second must not, so only one extra
        // jump is allowed.
        Play.Commands("tap");
        Assert.True(body.velocity.y > before);
        before = body.velocity.y;
        Play.Commands("tap");
        Assert.True(body.velocity.y < before);
        // After landing, a tap jumps again.
        Play.Commands("wait 1.5");
        Assert.Equal(0.4f, Play.Ninja.transform.position.y, 1);
        Play.Commands("tap", "wait 0.2");
        Assert.True(Play.Ninja.transform.position.y > 0.9f);
    }

    [Fact]
    public void TouchingAnItemUnlocksItSavesTheFlagsAndShowsGet() {
        Play.ToTitle();
        Play.Commands("click start", "click easy", "wait 3");
        float firstItem = -1;
        // Runs until the get object appears, noting when an object tagged completeObj first
        // exists. In easy mode that must happen between 7.5 and 12.2 s of game time.
        var output = Play.Survive(60, () => {
            if (firstItem < 0 && GameObject.FindGameObjectsWithTag("completeObj").Length > 0) firstItem = Manager.time;
            return GameObject.Find("get") != null;
        });
        Assert.InRange(firstItem, 7.5f, 12.2f);
        Assert.Contains("sound: get", output);
        var flags = Manager.compData;
        // One pickup sets exactly one flag, and the saved compleate array must match the manager's
        // flags.
        Assert.Single(flags, true);
        Assert.Equal(flags, PlayerPrefsX.GetBoolArray("compleate"));

        // A restart that keeps prefs must load the same flags back.
        Play.ToTitle(clearSaved: false);
        Assert.Equal(flags, Manager.compData);
    }

    [Fact]
    public void PauseFreezesTimeAndResumeRetryAndTitleLeaveIt() {
        Play.ToTitle();
        Play.Commands("click start", "click easy", "wait 3.5", "click stop");
        // Pausing sets timeScale to 0 and removes the jump button, so a further wait must leave
        // Manager.time unchanged.
        Assert.Equal(0, Time.timeScale);
        Assert.Null(GameObject.Find("jump"));
        float time = Manager.time;
        Play.Commands("wait 1");
        Assert.Equal(time, Manager.time);
        Play.Commands("click resume", "wait 1");
        Assert.Null(GameObject.Find("stopWindow"));
        // One resumed second must advance time by more than 0.9.
        Assert.True(Manager.time > time + 0.9f);

        // Retry resets time to 0 and removes the player until the intro has played again.
        Play.Commands("click stop", "click retry");
        Assert.Equal(0, Manager.time);
        Assert.Null(Play.Ninja);
        Play.Commands("wait 3.5");
        Assert.True(Manager.startFlag && Play.Ninja);

        Assert.Contains("scene: GameMain", Play.Commands("click stop", "click title"));
        Assert.NotNull(GameObject.Find("title"));
    }

    [Fact]
    public void GameOverSavesABeatenBestShowsTheDistanceAndRetriesTitlesOrShares() {
        Play.ToTitle();
        var output = Play.Commands("click start", "click normal");
        // Plays normal mode without jumping, 0.03 s per step for at most 600 steps (18 s), until
        // the ah object marks a death.
        for (int frame = 0; frame < 600 && GameObject.Find("ah") == null; frame++) output += Play.Commands("wait 0.03");
        Assert.Contains("sound: death", output);
        // Stop after a death must not open the pause window, and 1.5 s later the status is
        // GAMEOVER.
        Play.Commands("click stop", "wait 1.5");
        Assert.Null(GameObject.Find("stopWindow"));
        Assert.Equal(GameManager.STATUS.GAMEOVER, Manager.gameStatus);
        string distance = Play.Get<Text>("distance").text;
        // With prefs cleared by ToTitle, the shown distance must have been saved as
        // distance_normal.
        Assert.Equal(int.Parse(distance), PlayerPrefs.GetInt("distance_normal"));
        Assert.Contains("open URL: https://twitter.com/intent/tweet?&text=" + WWW.EscapeURL("きゅうこうモードで、" + distance + "メートル"), Play.Commands("click share"));

        Play.Commands("click retry");
        // Retry must clear the obstacles, the ah marker and the game-over window, and put the door
        // back at x 215 before it slides in again.
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("movementObj"), o => o.name.StartsWith("g_"));
        Assert.Null(GameObject.Find("ah"));
        Assert.Null(GameObject.Find("gameOverWindow"));
        Assert.Equal(215f, GameObject.Find("frontBack_door").transform.localPosition.x);
        Play.Commands("wait 2.5");
        Assert.Equal(-67f, GameObject.Find("frontBack_door").transform.localPosition.x, 2);
        // A best of 100000 is not beaten by the next death, so it must stay unchanged.
        PlayerPrefs.SetInt("distance_normal", 100000);
        Assert.Contains("sound: death", Play.Commands("wait 20"));
        Assert.Equal(100000, PlayerPrefs.GetInt("distance_normal"));

        Assert.Contains("scene: GameMain", Play.Commands("click title"));
        Assert.NotNull(GameObject.Find("title"));
    }

    [Fact]
    public void TheCollectionShowsUnlockedItemsAndTheirDescriptions() {
        PlayerPrefs.DeleteAll();
        // The saved flags form a 100-entry array, and only index 7 is unlocked.
        var flags = new bool[100];
        flags[7] = true;
        PlayerPrefsX.SetBoolArray("compleate", flags);
        Play.ToTitle(clearSaved: false);
        // Opening the collection shows interstitial 1 and builds one button per entry, named with
        // three-digit indices.
        Assert.Contains("ad: interstitial 1 shows", Play.Commands("click collection"));
        Assert.Equal(100, Engine.Objects.Count(o => o.name.StartsWith("compButton_")));
        Assert.Equal("Comp/comp_007", Play.Get<Image>("compButton_007").sprite.name);
        Play.Commands("click compButton_007");
        // The description must be the entry at the same index of a new CompData.
        Assert.Equal(new CompData().compData[7], Play.Get<Text>("compData").text);
        // A locked entry must refuse the click.
        Assert.Contains("cannot be pressed", Play.Commands("click compButton_008"));
        Play.Commands("click close");
        Assert.Null(GameObject.Find("compButton_007"));
    }

    /// <summary>
    /// The howto window is instantiated, hence its (Clone) name, while the score window is found by
    /// its own name.
    /// </summary>
    [Theory]
    [InlineData("howto", "howToWindow(Clone)")]
    [InlineData("score", "scoreWindow")]
    public void HowToAndTheScoreWindowOpenAndClose(string button, string window) {
        Play.ToTitle();
        Play.Commands("click " + button);
        Assert.NotNull(GameObject.Find(window));
        Play.Commands("click close");
        Assert.Null(GameObject.Find(window));
    }

    [Fact]
    public void SettingsSaveAndHighlightTheChoiceAgainWhenTheWindowNextWakes() {
        Play.ToTitle();
        Play.Commands("click settings");
        // A scale of 1.1 marks the chosen character and 0.9 marks the other. With nothing saved,
        // ninja is the one chosen.
        Assert.Equal(1.1f, GameObject.Find("ninja").transform.localScale.x);
        Play.Commands("click kunoichi", "click close");
        // Choosing kunoichi saves player as 1, and closing removes the window.
        Assert.Equal(1, PlayerPrefs.GetInt("player"));
        Assert.Null(GameObject.Find("settingWindow"));

        Play.ToTitle(clearSaved: false);
        Play.Commands("click settings");
        Assert.Equal(1.1f, GameObject.Find("kunoichi").transform.localScale.x);
        Assert.Equal(0.9f, GameObject.Find("ninja").transform.localScale.x);
    }

    [Fact]
    public void BackFromTheBackgroundShowsAnInterstitialExceptInARun() {
        Play.ToTitle();
        // Coming back from the background at the title shows interstitial 3, but during a run it
        // must show none.
        Assert.Contains("ad: interstitial 3 shows", Play.Commands("background", "foreground"));
        Play.Commands("click start", "click easy", "wait 3.5");
        Assert.DoesNotContain("interstitial", Play.Commands("background", "foreground"));
    }
}

public class TitleButtonTests {
    [Fact]
    public void AnOpenWindowLocksTheTitlesOwnButtonsUntilItCloses() {
        Play.ToTitle();
        // Each window, collection included, must block the title's collection button while it is
        // open.
        foreach (var window in new[] { "howto", "collection", "settings", "score" }) {
            Play.Commands("click " + window);
            Assert.Contains("button collection cannot be pressed", Play.Commands("click collection"));
            Play.Commands("click close");
            // Once the window is closed, collection opens with its interstitial and is then closed
            // for the next round.
            Assert.Contains("ad: interstitial 1 shows", Play.Commands("click collection"));
            Play.Commands("click close");
        }
        Play.Commands("click start");
        // The open mode panel locks howto too, yet back, start and special must still begin a run.
        Assert.Contains("button howto cannot be pressed", Play.Commands("click howto"));
        Play.Commands("click back", "click start", "click special", "wait 3.5");
        Assert.True(Play.Manager.startFlag);
    }
}
