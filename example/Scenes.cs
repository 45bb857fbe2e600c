using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Type = ObjectController.ObjectsType;

/// <summary>
/// The host's part: the four scenes as the Unity scene files would hold them, with the inspector values
/// and button wiring set in code and blank placeholder art.
/// </summary>
public static class Scenes
{
    public static readonly string[] Skins = { "加拿大", "美国", "英国", "法国", "德国", "日本", "巴西", "意大利", "西班牙", "澳大利亚" };

    public static void Register()
    {
        Engine.Register("Loading", () => Make("Loading").AddComponent<NextScreen>().nextScreen = "GameMenu");
        Engine.Register("GameMenu", GameMenu);
        Engine.Register("GamePlay", GamePlay);
        Engine.Register("GameShop", GameShop);
    }

    static void GameMenu()
    {
        Transform canvas = Common();
        Make("DatabaseController").AddComponent<DatabaseController>().filePath = "/GameData.dat";
        Make("LeaderBoardController").AddComponent<LeaderBoardController>();
        MusicController music = Make("MusicController").AddComponent<MusicController>();
        music.buttonSound = Clip("button");
        music.rewardSound = Clip("reward");
        music.deathSound = Clip("death");
        music.moveSound = Clip("move");
        music.hitSound = Clip("hit");
        music.explosionSound = Clip("explosion");
        music.itemSound = Clip("item");
        CheckVersionCode check = Make("CheckVersionCode").AddComponent<CheckVersionCode>();
        check.askUpdatePanel = Make("UpdatePanel", canvas);
        Button("Yes", check.askUpdatePanel.transform, check.AskUpdatePanel_ansYes);
        Button("No", check.askUpdatePanel.transform, check.AskUpdatePanel_ansNo);
        check.askUpdatePanel.SetActive(false);

        MenuController menu = Make("MenuController").AddComponent<MenuController>();
        menu.FBtitle = "Boat run";
        menu.FBdescription = "Steer the boat, pick up the coins, beat my best score!";
        menu.highScoreTxt = Label("HighScore", canvas);
        menu.playBtn = Button("Play", canvas, menu.Play);
        menu.maleBtn = Button("Male", canvas, menu.SelectMale);
        menu.femaleBtn = Button("Female", canvas, menu.SelectFemale);
        menu.musicBtn = Button("Music", canvas, null);
        menu.musicBtn.GetComponent<Image>().sprite = Art("MusicON");
        Button("Shop", canvas, menu.OpenShop);
        Button("Leaderboard", canvas, menu.OpenLeaderboard);
        Button("More", canvas, menu.OpenMoreGames);
        Button("Rate", canvas, menu.OpenRateGames);
        Button("Share", canvas, menu.ShareFB);
    }

    static void GamePlay()
    {
        Transform canvas = Common();
        Text score = Label("Score", canvas), distance = Label("Distance", canvas);
        Thing("LeftWall", -3, 0, "wall").AddComponent<BoxCollider2D>();
        GameObject wall = Thing("RightWall", 3, 0, "wall");
        wall.AddComponent<BoxCollider2D>();

        GameObject boat = Thing("Player", 0, -3, "Player");
        boat.AddComponent<BoxCollider2D>();
        boat.AddComponent<Animator>();
        PlayerController player = boat.AddComponent<PlayerController>();
        player.board = Thing("Board", 0, -3.5f);
        player.board.transform.parent = boat.transform;
        player.cano = boat;
        player.wall = wall;
        player.sprites = new[] { Art("Female"), Art("Male") };
        player.explosion = Engine.Prefab(Thing("Explosion", 0, 0));
        player.scoreTxt = score;
        player.distanceTxt = distance;

        SpawnerController spawner = Make("Spawner").AddComponent<SpawnerController>();
        spawner.transform.position = new Vector3(0, 5);
        spawner.wall = wall;
        spawner.objectPrefab = new[]
        {
            Obstacle("Tree", "enemy", Type.TREEVER), Obstacle("MovingTree", "enemy", Type.TREEHOR),
            Obstacle("Coin", "coin", Type.COIN), Obstacle("Fish", "enemy", Type.ROTATEFISH),
            Obstacle("MovingFish", "enemy", Type.MOVEHORFISH), Obstacle("Float", "enemy", Type.FLOAT),
            Obstacle("Rock", "enemy", Type.TREEVER), Obstacle("Island", "enemy", Type.ISLAND),
            Obstacle("Immunity", "immunity"), Obstacle("Midas", "midas"),
        };

        GameObject pause = Button("Pause", canvas, null);
        MenuController menu = pause.AddComponent<MenuController>();
        pause.GetComponent<Button>().onClick.AddListener(menu.Pause);
        menu.pauseBtn = pause;
        menu.pauseMenu = Make("PauseMenu", canvas);
        Button("Resume", menu.pauseMenu.transform, menu.UnPause);
        Button("PauseHome", menu.pauseMenu.transform, menu.Home);
        Button("PauseRetry", menu.pauseMenu.transform, menu.Retry);
        menu.pauseMenu.SetActive(false);

        GameObject over = Make("GameOverMenu", canvas);
        GameOverMenu gameOver = over.AddComponent<GameOverMenu>();
        gameOver.playerScoreText = Label("PlayerScore", over.transform);
        gameOver.playerBestScoreText = Label("BestScore", over.transform);
        gameOver.distanceTxt = Label("RunDistance", over.transform);
        gameOver.continueBtn = Button("Continue", over.transform, null);
        SDKUI video = Sponsored(gameOver.continueBtn, ButtonType.B2);
        gameOver.continueBtn.GetComponent<Button>().onClick.AddListener(video.Click);
        gameOver.shareBtn = Button("Share", over.transform, menu.ShareFB);
        gameOver.retryBtn = Button("Retry", over.transform, menu.Retry);
        gameOver.homebtn = Button("Home", over.transform, menu.Home);
        gameOver.moreBtn = Button("More", over.transform, menu.OpenMoreGames);
        gameOver.lboardBtn = Button("Leaderboard", over.transform, menu.OpenLeaderboard);
        gameOver.rateBtn = Button("Rate", over.transform, menu.OpenRateGames);
        player.gameOverMenu = over;
        over.SetActive(false);

        GameObject first = Thing("NodeA", -2, 3), second = Thing("NodeB", 2, 3);
        first.AddComponent<NodeController>().nextNode = second;
        second.AddComponent<NodeController>().nextNode = first;
        GameObject proton = Thing("Proton", 0, 1);
        Thing("Particle", 1, 1).AddComponent<ParticleController>().proton = proton;
    }

    static void GameShop()
    {
        Transform canvas = Common();
        ShopController shop = Make("ShopController").AddComponent<ShopController>();
        shop.unlockSprites = Skins.Select(Art).ToArray();
        shop.lockSprites = Skins.Select(skin => Art(skin + " locked")).ToArray();
        shop.scoreTxt = Label("Score", canvas);
        shop.itemBtn = Button("Item", canvas, shop.OnShopItemClicked);
        shop.itemBtn.GetComponent<Image>().sprite = shop.unlockSprites[0];
        Sponsored(shop.itemBtn, ButtonType.B1);
        Label("Price", shop.itemBtn.transform);
        Label("Name", shop.itemBtn.transform).text = Skins[0];
        Button("Prev", canvas, shop.OnPrevBtnClick);
        Button("Next", canvas, shop.OnNextBtnClick);
        Button("Home", canvas, shop.OnHomeBtnClick);
    }

    /// <summary>The camera, the event system and the canvas that every scene with a UI holds.</summary>
    static Transform Common()
    {
        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Make("EventSystem").AddComponent<EventSystem>();
        GameObject canvas = Make("Canvas");
        canvas.AddComponent<Canvas>();
        return canvas.transform;
    }

    static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    static Sprite Art(string name) => Resources.Load<Sprite>(name);

    static AudioClip Clip(string name) => Resources.Load<AudioClip>(name);

    static Text Label(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static GameObject Button(string name, Transform parent, UnityAction onClick)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Image>().sprite = Art(name);
        Button button = go.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return go;
    }

    static SDKUI Sponsored(GameObject button, ButtonType type)
    {
        SDKUI sdk = button.AddComponent<SDKUI>();
        sdk.m_BtnType = type;
        sdk.m_AdsType = AdvertisingType.Vidio;
        return sdk;
    }

    static GameObject Thing(string name, float x, float y, string tag = "Untagged")
    {
        GameObject go = Make(name);
        go.tag = tag;
        go.transform.position = new Vector3(x, y);
        go.AddComponent<SpriteRenderer>().sprite = Art(name);
        return go;
    }

    /// <summary>A spawner prefab; the island gets its collider at its start, items have no controller.</summary>
    static GameObject Obstacle(string name, string tag, Type? type = null)
    {
        GameObject go = Thing(name, 0, 0, tag);
        if (type != Type.ISLAND) go.AddComponent<BoxCollider2D>();
        if (type == Type.ROTATEFISH || type == Type.MOVEHORFISH) go.AddComponent<Animator>();
        if (type != null)
        {
            ObjectController controller = go.AddComponent<ObjectController>();
            controller.objectType = type.Value;
            controller.islandSprites = new[] { Art("Island1"), Art("Island2"), Art("Island3"), Art("Island4") };
            controller.floatSprites = new[] { Art("Float1"), Art("Float2") };
        }
        return Engine.Prefab(go);
    }
}
