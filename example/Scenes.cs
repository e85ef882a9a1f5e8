// The two scenes, built in code with only the objects, components and fields that the scripts use,
// and the prefabs that they load or copy. Positions are in world units; the floor's top is at y 0.25.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Scenes {
    /// <summary>
    /// Floor and obstacle pieces sit on this layer; a ninja's groundMask of 1 &lt;&lt; 8 = 256
    /// makes its ground check see only them.
    /// </summary>
    const int GroundLayer = 8;

    public static void Register() {
        Engine.AddScene("Logo", Logo);
        Engine.AddScene("GameMain", GameMain);
    }

    /// <summary>
    /// The parent is set before the local position because SetParent keeps the world position; x
    /// and y then end up relative to the parent, or in world units when there is none.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged") {
        var o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent);
        o.transform.localPosition = new Vector2(x, y);
        return o;
    }

    static GameObject Img(string name, Transform parent = null, float x = 0, float y = 0) {
        var o = Obj(name, parent, x, y);
        o.AddComponent<Image>();
        return o;
    }

    static Text Txt(string name, Transform parent) => Obj(name, parent).AddComponent<Text>();

    /// <summary>
    /// The listener is a bound method, so when the button lies inside a prefab, Engine.Clone
    /// rebinds a listener on one of that prefab's components to the matching component of the copy.
    /// </summary>
    static GameObject Btn(string name, Transform parent, UnityAction onClick) {
        var o = Img(name, parent);
        o.AddComponent<Button>().onClick.AddListener(onClick);
        return o;
    }

    /// <summary>
    /// The offset moves the box's centre away from the object's position; a trigger box pushes
    /// nothing out but reports the start of each overlap.
    /// </summary>
    static void Box(GameObject o, float width, float height, float offsetY = 0, bool trigger = false) {
        var box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.offset = new Vector2(0, offsetY);
        box.isTrigger = trigger;
    }

    static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

    static void Logo() {
        var logo = Img("logo");
        logo.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        Obj("LogoController").AddComponent<LogoController>().logo = logo;
    }

    static void GameMain() {
        // Obstacles: 0.2 square on the floor, though made at y 1.0 by Ground.
        for (int i = 0; i < 40; i++) {
            // Two-digit format, so i = 7 gives g_07, stored under Prefabs/g_07; the set runs from
            // g_00 to g_39.
            string name = "g_" + i.ToString("00");
            Engine.AddResource("Prefabs/" + name, Engine.Prefab(() => {
                var piece = Obj(name, tag: "movementObj");
                piece.layer = GroundLayer;
                piece.AddComponent<GroundPiece>();
                // The centre sits at 1.0 - 0.65 = 0.35 with a half height of 0.1, so the box spans
                // y 0.25 to 0.45 and rests on the floor's top.
                Box(piece, 0.2f, 0.2f, -0.65f);
                return piece;
            }));
        }
        Engine.AddResource("Prefabs/pillar", Engine.Prefab(() => {
            var pillar = Obj("pillar", tag: "pillar");
            pillar.AddComponent<PillarController>();
            Box(pillar, 0.1f, 2, 0, true);
            return pillar;
        }));

        var sound = Obj("SoundManager", tag: "SoundManager").AddComponent<SoundManager>();
        // The index picks the clip, so order matters: BGM 0 is main and 1 is title; SE 0, 1 and 2
        // are get, button and death.
        sound.BGM = new[] { Clip("main", 60), Clip("title", 60) };
        sound.SE = new[] { Clip("get", 0.5f), Clip("button", 0.2f), Clip("death", 1) };
        sound.Voice = new AudioClip[0];
        Obj("AdfurikunUtility").AddComponent<AdfurikunUtility>();
        Obj("AdfurikunManager").AddComponent<AdfurikunManager>();

        var gameManager = Obj("GameManager").AddComponent<GameManager>();
        var windowPlace = Obj("windowPlace").transform;
        gameManager.windowPlace = windowPlace;
        gameManager.popPlace = Obj("popPlace").transform;
        gameManager.ninjaPref = new GameObject[10];
        // Slot 0 stays null, so valid numbers run 1 to 9; Engine.Prefab calls its builder at once,
        // so each lambda reads i during its own iteration and builds ninja_1 to ninja_9.
        for (int i = 1; i < 10; i++) gameManager.ninjaPref[i] = Engine.Prefab(() => Ninja(i));
        gameManager.door = Img("frontBack_door", null, 215, -112);
        gameManager.syutaPref = Engine.Prefab(() => Img("syuta"));
        gameManager.pusyuPref = Engine.Prefab(() => Img("pusyu"));
        gameManager.game = Obj("game");
        // The same Text is later handed to the game-over line, so both scripts hold one object.
        gameManager.sec = Txt("sec", gameManager.game.transform);
        Btn("stop", gameManager.game.transform, gameManager.Stop);
        var jump = Img("jump", gameManager.game.transform);
        jump.AddComponent<Button>().onClick.AddListener(jump.AddComponent<PlayerJump>().Jump);
        // Deactivated while the scene is still building, so its behaviours get no Awake when the
        // build ends; they wake only when a later SetActive(true) wakes the tree.
        gameManager.game.SetActive(false);
        gameManager.gatangoton = Obj("gatangoton");
        gameManager.gatan = Img("gatan", gameManager.gatangoton.transform);
        gameManager.goton = Img("goton", gameManager.gatangoton.transform);
        gameManager.gatangoton.SetActive(false);
        // Unlike the builders given to Engine.Prefab, this is a live scene object kept inactive;
        // copies made from it also start inactive, since CopyTree copies activeSelf.
        gameManager.announcePref = Img("announce");
        gameManager.announcePref.SetActive(false);
        // The three listeners point at the prefab's StopController; on Instantiate, Engine.Clone
        // rebinds them, so each copy's buttons act on that copy's controller.
        gameManager.stopWindowPref = Engine.Prefab(() => {
            var window = Obj("stopWindowPref");
            var stop = window.AddComponent<StopController>();
            Btn("resume", window.transform, stop.Close);
            Btn("retry", window.transform, stop.Retry);
            Btn("title", window.transform, stop.GoTitle);
            return window;
        });

        var settingWindow = Obj("settingWindow");
        var setting = settingWindow.AddComponent<SettingWindowController>();
        setting.ninjaPref = Btn("ninja", settingWindow.transform, setting.SelectNinja);
        setting.kunoichiPref = Btn("kunoichi", settingWindow.transform, setting.SelectKunoichi);
        Btn("close", settingWindow.transform, setting.CloseSettingWindow);
        settingWindow.SetActive(false);
        var scoreWindow = Obj("scoreWindow");
        Btn("close", scoreWindow.transform, scoreWindow.AddComponent<ScoreController>().CloaseWindow);
        scoreWindow.SetActive(false);

        var title = Obj("title").AddComponent<Title>();
        Btn("start", title.transform, title.OpenSelectStage);
        Btn("collection", title.transform, title.OpenCompItemWindow);
        Btn("howto", title.transform, title.OpenHowToWindow);
        title.soundPref = Btn("sound", title.transform, title.SoundSetting);
        // These open their window with SetActive(true), which wakes it through WakeTree once the
        // scene is running, and then call UnEnableButton.
        Btn("settings", title.transform, () => { settingWindow.SetActive(true); title.UnEnableButton(); });
        Btn("score", title.transform, () => { scoreWindow.SetActive(true); title.UnEnableButton(); });
        title.stagePref = Obj("stage", title.transform);
        Btn("easy", title.stagePref.transform, title.ModeEasy);
        Btn("normal", title.stagePref.transform, title.ModeNomal);
        Btn("hard", title.stagePref.transform, title.ModeHard);
        Btn("special", title.stagePref.transform, title.ModeSpecial);
        Btn("back", title.stagePref.transform, title.ReturnTitle);
        title.stagePref.SetActive(false);
        // One windowPlace transform is shared by GameManager, Title and GameOverObj.
        title.windowPlace = windowPlace;
        title.compWindowPref = Engine.Prefab(CompleteWindow);
        title.howToWindowPref = Engine.Prefab(() => {
            var window = Obj("howToWindow");
            Btn("close", window.transform, window.AddComponent<HowToController>().CloseHowToWindow);
            return window;
        });

        Obj("ground").AddComponent<Ground>();
        Obj("pillarSpawner").AddComponent<Pillar>();
        Obj("completeSpawner").AddComponent<Complete>().compPref = Engine.Prefab(() => {
            var item = Obj("compItem", tag: "completeObj");
            item.AddComponent<CompItem>().getPref = Engine.Prefab(() => {
                var get = Obj("get", tag: "get");
                get.AddComponent<GetObject>();
                return get;
            });
            item.AddComponent<SpriteRenderer>();
            Box(item, 0.15f, 0.15f, 0, true);
            return item;
        });

        // A trigger 0.2 wide and 2 tall centred at (-1, 0.5), so it spans y -0.5 to 1.5.
        var line = Obj("gameoverLine", null, -1, 0.5f);
        Box(line, 0.2f, 2, 0, true);
        var gameOver = line.AddComponent<GameOverObj>();
        gameOver.ahPref = Engine.Prefab(() => Img("ah"));
        gameOver.gameOverPref = Engine.Prefab(() => {
            var window = Obj("gameOverPref");
            var controller = window.AddComponent<GameOverController>();
            controller.distance = Txt("distance", window.transform);
            Btn("retry", window.transform, controller.Retry);
            Btn("title", window.transform, controller.GoTitle);
            Btn("share", window.transform, controller.Twitter);
            return window;
        });
        // The same builder that places the scene's building below, so copies start at the same
        // spot with the same tag and script.
        gameOver.buildingPref = Engine.Prefab(Building);
        gameOver.windowPlace = windowPlace;
        gameOver.sec = gameManager.sec;

        Obj("frontBack_station", null, 0, -172).AddComponent<GroundPiece>();
        Building();
        var floor = Obj("floor");
        floor.layer = GroundLayer;
        // Centred at y 0 with a height of 0.5, so its top is at 0.25; being solid and on layer 8,
        // it both holds bodies up and answers the ground check.
        Box(floor, 10, 0.5f);
        var vanish = Obj("objectVanish", null, -2.5f);
        Box(vanish, 0.5f, 10, 0, true);
        vanish.AddComponent<ObjectVanish>();
        Obj("fallThroughCatcher").AddComponent<NGUIFallThroughCatcher>();
        Obj("ui").AddComponent<PlayerPositionCheck>();
    }

    static GameObject Building() {
        var building = Obj("building", null, -0.4768353f, 0.05621517f, "movementObj");
        building.AddComponent<GroundPiece>();
        return building;
    }

    static GameObject Ninja(int number) {
        var ninja = Obj("ninja_" + number, tag: "player");
        var player = ninja.AddComponent<Player>();
        player.groundMask = 1 << GroundLayer;
        // The check point is 0.17 below the centre while the 0.3-tall box ends 0.15 below it, so a
        // ninja standing with its bottom at 0.25 checks y 0.23, just inside the floor.
        player.chkObj = Obj("groundCheck", ninja.transform, 0, -0.17f);
        // The animator is off, while the Rigidbody2D makes Physics2D apply gravity and solid-box
        // pushes to this object.
        ninja.AddComponent<Animator>().enabled = false;
        ninja.AddComponent<SpriteRenderer>();
        ninja.AddComponent<Rigidbody2D>();
        Box(ninja, 0.16f, 0.3f);
        return ninja;
    }

    static GameObject CompleteWindow() {
        var window = Obj("compWindow");
        var controller = window.AddComponent<CompleteWindowController>();
        controller.compGrid = Obj("compGrid", window.transform).transform;
        Txt("compData", window.transform);
        Btn("close", window.transform, controller.CloseWindow);
        // A prefab built inside a prefab: Engine.Prefab restores the outer asset flag in its
        // finally block, so both stay assets outside the scene.
        controller.compItemPref = Engine.Prefab(() => {
            var tile = Obj("compTile");
            var script = tile.AddComponent<CompButtonScript>();
            // The Image, Button and script share the tile; the listener calls ShowCompData on this
            // script, and Engine.Clone rebinds it to each copy's script.
            script.compImg = tile.AddComponent<Image>();
            script.compBtn = tile.AddComponent<Button>();
            script.compBtn.onClick.AddListener(script.ShowCompData);
            return tile;
        });
        return window;
    }
}
