// The host's part: the game's scenes built in code, as their scene files would hold them: the
// objects, their components and fields, and the buttons' OnClick entries (scene wiring).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Register()
    {
        // The names must be in this list before any NameToLayer call, here and in GamePlay, can
        // find them.
        LayerMask.layers = new List<string> { "Default", "Ball2", "Wall" };
        // Ball2 objects pass through Default objects and each other but still hit the Wall layer.
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Ball2"), LayerMask.NameToLayer("Default"));
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Ball2"), LayerMask.NameToLayer("Ball2"));
        Engine.Register("Home", Home);
        Engine.Register("SelectLevel", SelectLevel);
        Engine.Register("GamePlay", GamePlay);
    }

    /// <summary>
    /// Sprites default to 1 by 1, and ball sprites use 0.6 by 0.6.
    /// </summary>
    static Sprite Spr(string name, float w = 1, float h = 1) => new Sprite(name, w, h);

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent, or world
    /// coordinates when the parent is null, and z is always 0.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    /// <summary>
    /// The object name and the sprite name are separate, so one sprite can serve objects with
    /// different names, as the star images do.
    /// </summary>
    static Image Img(string name, string sprite, float x = 0, float y = 0, Transform parent = null)
    {
        Image i = Obj(name, x, y, parent).AddComponent<Image>();
        i.sprite = Spr(sprite);
        return i;
    }

    static Text Txt(string name, float x = 0, float y = 0, Transform parent = null) => Obj(name, x, y, parent).AddComponent<Text>();

    /// <summary>An Image + Button object; wiring is the OnClick entries its scene file holds.</summary>
    static Button Btn(string name, float x, float y, Transform parent, params UnityAction[] wiring)
    {
        Button b = Img(name, name, x, y, parent).gameObject.AddComponent<Button>();
        foreach (UnityAction a in wiring) b.onClick.AddListener(a);
        return b;
    }

    /// <summary>
    /// Components are added in the order listed, and only then is Prefab() called on the finished
    /// object.
    /// </summary>
    static GameObject Prefab(string name, params System.Type[] components)
    {
        var g = new GameObject(name);
        foreach (System.Type t in components) g.AddComponent(t);
        return g.Prefab();
    }

    /// <summary>What every scene holds: a camera, an EventSystem, API, GA and the background.</summary>
    static void Common(string scene)
    {
        GameObject cam = Obj("Main Camera");
        // The camera gets the MainCamera tag along with its Camera component.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        Obj("EventSystem").AddComponent<EventSystem>();
        GameObject api = Obj("API");
        api.AddComponent<API>();
        api.AddComponent<QcTime>();
        GA ga = Obj("GA").AddComponent<GA>();
        // Each GA learns the name of the scene it sits in, and its GoogleAnalyticsV4 sits on the
        // same object.
        ga.SceanName = scene;
        ga.GoogleAna = ga.gameObject.AddComponent<GoogleAnalyticsV4>();
        // The background object shows the "Bg" sprite, and its Bg component holds three more
        // sprites to choose from.
        Img("Bg", "Bg").gameObject.AddComponent<Bg>().LsBg = new List<Sprite> { Spr("Bg1"), Spr("Bg2"), Spr("Bg3") };
    }

    static void Home()
    {
        Common("Home");
        GameObject sound = Obj("ManagerSound");
        ManagerSound ms = sound.AddComponent<ManagerSound>();
        // ManagerSound gets one AudioSource of its own and three more on child objects, one for
        // each field it is given.
        sound.AddComponent<AudioSource>();
        ms.SoundWin = Obj("SoundWin", 0, 0, sound.transform).AddComponent<AudioSource>();
        ms.SoundGameOver = Obj("SoundGameOver", 0, 0, sound.transform).AddComponent<AudioSource>();
        ms.SoundBallBreak = Obj("SoundBallBreak", 0, 0, sound.transform).AddComponent<AudioSource>();
        Obj("FacebookController").AddComponent<FacebookController>();

        EyeAnimation eyes = Obj("Character", 0, -3).AddComponent<EyeAnimation>();
        eyes.eye1 = Img("eye1", "eye1", 0, 0.5f, eyes.transform).gameObject;
        eyes.eye2 = Img("eye2", "eye2", 0, 0.5f, eyes.transform).gameObject;
        // Only eye1 shows at the start.
        eyes.eye2.SetActive(false);

        HomeControl home = Obj("HomeControl").AddComponent<HomeControl>();
        home.effect = Prefab("ClickEffect", typeof(destroyEffect));
        home.SoundOn = Spr("SoundOn");
        home.SoundOff = Spr("SoundOff");
        home.MusicOn = Spr("MusicOn");
        home.MusicOff = Spr("MusicOff");
        Transform canvas = Obj("Canvas").transform;
        home.BtnPlay = Btn("BtnPlay", 0, 1, canvas, home.EffectBtnPlay);
        home.BtnPlay.gameObject.AddComponent<scaleBtn>();
        home.BtnSound2 = Btn("BtnSound2", 2, -4, canvas, home.EffectBtnSound2);
        home.BtnSound2.GetComponent<Image>().sprite = home.SoundOn;
        home.BtnMusic = Btn("BtnMusic", 1, -4, canvas, home.EffectBtnMusic, home.BtnMusicOnclick);
        home.BtnMusic.GetComponent<Image>().sprite = home.MusicOn;
        home.BtnMoreGame = Btn("BtnMoreGame", 0, -4, canvas, home.EffectBtnMoreGame);
        home.BtnShare = Btn("BtnShare", -1, -4, canvas, home.EffectBtnShare);
        home.BtnExit = Btn("BtnExit", -2, -4, canvas, home.EffectBtnExit);
        home.BtnSound = Btn("BtnSound", 3, -4, canvas, home.EffectBtnSound);
        // The second sound button starts hidden, beside BtnSound2.
        home.BtnSound.gameObject.SetActive(false);
    }

    static void SelectLevel()
    {
        Common("SelectLevel");
        ManagerSelectLevel sel = Obj("ManagerSelectLevel").AddComponent<ManagerSelectLevel>();
        sel.effect = Prefab("ClickEffect", typeof(destroyEffect));
        Transform canvas = Obj("Canvas").transform;
        sel.BtnBack = Btn("BtnBack", -3, 7, canvas, sel.EffectBtnBack);
        sel.BtnSpin = Btn("BtnSpin", 3, 7, canvas, sel.BtnSpinOnClick, sel.EffectBtnSpin);
        sel.BtnPre = Btn("BtnPre", 3, -7, canvas, sel.EffectBtnPre);

        sel.Popup = Obj("Popup", 0, 0, canvas);
        ManagerPopup popup = sel.Popup.AddComponent<ManagerPopup>();
        popup.effect = sel.effect;
        // The popup's exit button and the wheel's exit button have different object names, so
        // "click NAME", which takes the first match, can reach either.
        popup.BtnExit = Btn("PopupBtnExit", 2, 2, popup.transform, popup.EffectBtnExit);
        popup.BtnGo = Btn("BtnGo", 0, -2, popup.transform, popup.EffectBtnGo);
        popup.LevelGame = Txt("LevelGame", 0, 1, popup.transform);
        // All three popup stars start on the StarOff sprite, and starOn and starOff are given for
        // switching them.
        popup.Star1 = Img("Star1", "StarOff", -1, 0, popup.transform);
        popup.Star2 = Img("Star2", "StarOff", 0, 0, popup.transform);
        popup.Star3 = Img("Star3", "StarOff", 1, 0, popup.transform);
        popup.starOff = Spr("StarOff");
        popup.starOn = Spr("StarOn");
        sel.Popup.SetActive(false);

        sel.MagicWheel = Obj("MagicWheel", 0, 0, canvas);
        sel.BtnExit = Btn("WheelBtnExit", 2, 3, sel.MagicWheel.transform, sel.EffectBtnExit);
        sel.MagicWheel.SetActive(false);

        LevelControl levels = Obj("LevelControl").AddComponent<LevelControl>();
        levels.LevelOn = Spr("LevelOn");
        levels.StarOn = Spr("StarOn");
        levels.StarOff = Spr("StarOff");
        // LevelControl.Start parents one copy of the tile per level under this Grid and calls
        // SetLevel only on unlocked levels, so locked ones keep the look built below.
        levels.Grid = Obj("Grid", 0, 2, canvas).transform;
        // The tile: number and stars hidden, as a locked level looks.
        Image tile = Img("ItemLevel", "LevelOff");
        // This Button has no listener, so a locked tile, which never gets SetLevel, does nothing
        // when clicked.
        tile.gameObject.AddComponent<Button>();
        tile.gameObject.AddComponent<ItemLevel>();
        Txt("LevelNumber", 0, 0, tile.transform).gameObject.SetActive(false);
        // The stars sit at x -1, 0 and 1 (i - 2) just below the number, all hidden.
        for (int i = 1; i <= 3; i++) Img("LevelStar" + i, "StarOff", i - 2, -0.5f, tile.transform).gameObject.SetActive(false);
        levels.TilePrefab = tile.gameObject.Prefab();
    }

    static void GamePlay()
    {
        ManagerController mc = Obj("ManagerController").AddComponent<ManagerController>();
        Common("GamePlay");
        // The layer number comes from the list set in Register.
        int wall = LayerMask.NameToLayer("Wall");
        mc.BallImgs = new List<Sprite>();
        for (int i = 0; i < 13; i++) mc.BallImgs.Add(Spr("Ball" + i, 0.6f, 0.6f));
        mc.Directs = new List<Vector2>();

        GameObject ball = Obj("Ball");
        ball.tag = "Ball";
        ball.AddComponent<SpriteRenderer>().sprite = mc.BallImgs[0];
        CircleCollider2D circle = ball.AddComponent<CircleCollider2D>();
        circle.radius = 0.3f;
        // The collider starts disabled on a kinematic body with no gravity, so the prefab ball
        // neither falls nor collides until its code changes these.
        circle.enabled = false;
        Rigidbody2D body = ball.AddComponent<Rigidbody2D>();
        body.isKinematic = true;
        body.gravityScale = 0;
        BallScript script = ball.AddComponent<BallScript>();
        ball.AddComponent<Animator>();
        script.Normal = Prefab("Normal", typeof(Normalb2), typeof(Animator));
        script.Normal.GetComponent<Animator>().events.Add((0.5f, "DeleteNormal"));
        // The ball is turned into BallPrefab only after all its components and the Normal prefab
        // are set.
        mc.BallPrefab = ball.Prefab();

        mc.BrustFile = Prefab("BrustFile", typeof(BrustFire), typeof(Animator));
        mc.BrustFile.GetComponent<Animator>().events.Add((0.5f, "DeleteBall"));
        mc.EffecBall = Prefab("EffecBall", typeof(DestroysEffect));
        mc.ThunderLine = Prefab("ThunderLine");
        mc.Bua = Prefab("Bua");
        mc.EffecWin = Prefab("EffecWin");
        mc.EffectButton = Prefab("EffectButton", typeof(destroyEffect));
        GameObject textBonus = Prefab("TextBonus", typeof(TextMesh), typeof(MeshRenderer), typeof(TextScore), typeof(ChangeLayer));
        // The private _order field of ChangeLayer is set to 10 through reflection, and if that
        // field is renamed, GetField gives null and SetValue throws.
        typeof(ChangeLayer).GetField("_order", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(textBonus.GetComponent<ChangeLayer>(), 10);

        mc.May = Obj("May", 0, 9).transform;
        // Top sits 0.49 below May, at world y 8.51, on the Wall layer with a solid 8 by 0.5 box.
        GameObject top = Obj("Top", 0, -0.49f, mc.May);
        top.tag = "Top";
        top.layer = wall;
        top.AddComponent<BoxCollider2D>().size = new Vector2(8, 0.5f);
        top.AddComponent<Rigidbody2D>().isKinematic = true;
        // Both check areas are trigger boxes on layer 0, which Register lists first as Default, so
        // Ball2 objects pass them without a trigger: one 8 by 1 at y 5.7 and one 7 by 0.6 at y
        // 0.8.
        Box(Obj("CheckBallNoDown", 0, 5.7f), 8, 1, 0, true).AddComponent<CheckBallNoDown>();
        Box(Obj("ChecKBall", 0, 0.8f), 7, 0.6f, 0, true).AddComponent<ChecKBall>();
        // The walls are 1 wide with centres at x = ±4.05, so their inner faces are at ±3.55.
        Box(Obj("WallLeft", -4.05f, 0), 1, 30, wall, false);
        Box(Obj("WallRight", 4.05f, 0), 1, 30, wall, false);
        for (int i = 0; i < 5; i++)
        {
            // Centres at -2.84, -1.42, 0, 1.42 and 2.84, each 1.42 wide, so the five jars fill x
            // from -3.55 to 3.55, exactly between the walls' inner faces.
            GameObject g = Box(Obj("Jar" + (i + 1), -2.84f + 1.42f * i, -6.2f), 1.42f, 0.6f, wall, false);
            g.tag = "JarLap";
            Jar jar = g.AddComponent<Jar>();
            // Each jar's type is the enum value at its index, 0 to 4, so the jars go left to right
            // in enum order.
            jar._jar = (Jar.jarType)i;
            // All five jars share the one TextBonus prefab with _order set above.
            jar.TextBonus = textBonus;
            jar.EffectJar = Obj("EffectJar", 0, 0, g.transform);
            jar.EffectJar.AddComponent<JarAnimation>();
            // Each jar's effect has a Hide event at 0.5 and starts inactive.
            jar.EffectJar.AddComponent<Animator>().events.Add((0.5f, "Hide"));
            jar.EffectJar.SetActive(false);
        }
        mc.DirectObj = Obj("DirectObj", 0, -5).transform;
        mc.DirectObj.gameObject.AddComponent<SpriteRenderer>().sprite = Spr("DirectObj", 0.6f, 1.2f);
        mc.SecondBallPos = Obj("SecondBallPos", -1.5f, -5.2f).transform;
        mc.SecondBallPos.gameObject.AddComponent<SwapBall>();
        // The swap spot has the same 0.3 radius as the ball's collider.
        mc.SecondBallPos.gameObject.AddComponent<CircleCollider2D>().radius = 0.3f;
        mc.LinePos = Obj("LinePos", 0, -4.2f).transform;
        // ImgTop sits at y 9, level with May.
        mc.ImgTop = Obj("ImgTop", 0, 9).AddComponent<RectTransform>();

        Transform canvas = Obj("Canvas").transform;
        ManagerTopBar bar = Obj("ManagerTopBar", 0, 0, canvas).AddComponent<ManagerTopBar>();
        bar.btnPause = Btn("btnPause", 3.5f, 9.5f, canvas, bar.EffectPause);
        bar.TextLevelGame = Txt("TextLevelGame", -3, 9.5f, canvas);
        bar._star = Spr("StarOn");
        // The top bar reuses ManagerController's button-effect and win-effect prefabs instead of
        // building its own.
        bar.Eff = mc.EffectButton;
        bar.EffectWin = mc.EffecWin;
        bar.imgBalck = Img("imgBalck", "imgBalck", 0, 0, canvas).gameObject;
        // The dark layer and the pause, game-over and win panels are all built and then hidden
        // until the top bar shows one.
        bar.imgBalck.SetActive(false);
        bar.PauseGame = Obj("PauseGame", 0, 0, canvas);
        bar.btnPause_Home = Btn("btnPause_Home", -1.5f, 0, bar.PauseGame.transform, bar.EffectPauseHome);
        bar.btnPause_Replay = Btn("btnPause_Replay", 0, 0, bar.PauseGame.transform, bar.EffectPauseReplay);
        bar.btnPause_Resume = Btn("btnPause_Resume", 1.5f, 0, bar.PauseGame.transform, bar.EffectPauseResume);
        bar.PauseGame.SetActive(false);
        bar.GameOver = Obj("GameOver", 0, 0, canvas);
        bar.txtScore = Txt("txtScore", 0, 1, bar.GameOver.transform);
        bar.txtLevel = Txt("txtLevel", 0, 2, bar.GameOver.transform);
        bar.BtnGameOver_Home = Btn("BtnGameOver_Home", -1, -1, bar.GameOver.transform, bar.EffectGOHome);
        bar.BtnGameOver_RePlay = Btn("BtnGameOver_RePlay", 1, -1, bar.GameOver.transform, bar.EffectGOReplay);
        bar.GameOver.SetActive(false);
        bar.Win = Obj("Win", 0, 0, canvas);
        bar.WinScore = Txt("WinScore", 0, 1, bar.Win.transform);
        bar.WinLevel = Txt("WinLevel", 0, 2, bar.Win.transform);
        bar.lsStar = new List<Image>();
        // The three win stars sit at x -1, 0 and 1, starting on StarOff.
        for (int i = 1; i <= 3; i++) bar.lsStar.Add(Img("WinStar" + i, "StarOff", i - 2, 3, bar.Win.transform));
        bar.BtnWin_Home = Btn("BtnWin_Home", -1.5f, -1, bar.Win.transform, bar.EffectWinHome);
        bar.BtnWin_Replay = Btn("BtnWin_Replay", 0, -1, bar.Win.transform, bar.EffectWinReplay);
        bar.BtnWin_Next = Btn("BtnWin_Next", 1.5f, -1, bar.Win.transform, bar.EffectWinNext);
        bar.Win.SetActive(false);

        ManagerScore score = Obj("ManagerScore", 0, 0, canvas).AddComponent<ManagerScore>();
        score.TxtScore = Txt("TxtScore", -1, 9.5f, canvas);
        score.TxtHiScore = Txt("TxtHiScore", 1, 9.5f, canvas);
        // The fire-count text is a sibling on the canvas, not a child of ManagerCountFire.
        Obj("ManagerCountFire", 0, 0, canvas).AddComponent<ManagerCountFire>().countFire = Txt("countFire", 1, -5.5f, canvas);
        DieuHuong stars = Img("DieuHuong", "Bar", 0, 8.9f, canvas).gameObject.AddComponent<DieuHuong>();
        stars.starOn = Spr("StarOn");
        stars.starOff = Spr("StarOff");
        stars.Star1 = Img("Star1", "StarOff", -1, 8.9f, canvas);
        stars.Star2 = Img("Star2", "StarOff", 0, 8.9f, canvas);
        stars.Star3 = Img("Star3", "StarOff", 1, 8.9f, canvas);
        ManagerBallBonus bonus = Obj("ManagerBallBonus", 0, 0, canvas).AddComponent<ManagerBallBonus>();
        // BtnBua gets no listener here, because ManagerBallBonus.Start adds BtnBuaOnClick itself.
        bonus.BtnBua = Btn("BtnBua", -3, -7.5f, canvas);
        // Each bonus button calls BonusBall on the ManagerController built at the top of this
        // method, with the values 10 to 13.
        Btn("BtnBoom", -1.5f, -7.5f, canvas, () => mc.BonusBall(10));
        Btn("BtnRainbow", 0, -7.5f, canvas, () => mc.BonusBall(11));
        Btn("BtnSet", 1.5f, -7.5f, canvas, () => mc.BonusBall(12));
        Btn("BtnLua", 3, -7.5f, canvas, () => mc.BonusBall(13));
    }

    static GameObject Box(GameObject g, float w, float h, int layer, bool trigger)
    {
        // The collider is added to the object passed in, and the same object comes back, so a
        // caller can add more components to it.
        BoxCollider2D box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        g.layer = layer;
        return g;
    }
}
