// The host doing the engine's part, 1 of 2: the scene. In Unity the scene file holds these objects
// and the values of their public fields; here the host builds them from the game's own classes,
// wires the fields the way the scene would, and plays the few animation clips the code relies on.
// Art is blank: every sprite is a placeholder with a name.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the objects and field values a Unity scene file would hold, from the game's own
/// component classes. Build resets the engine, the plugin and the game's statics, seeds the random
/// generator and opens the prefs file if one is given. Create then makes the camera, sound, menu,
/// game core, map, field, effects and canvas, and wires each component's public fields. Every
/// tappable button is registered in buttons with its click delegate and an optional visibility
/// test. Clip is hooked in as the animator trigger handler and does at once what the few needed
/// clips would do at their end. Host reads the public fields and buttons to send input and render
/// the screen, comparing the named placeholder sprites by identity or by name.
/// </summary>
public class Scene
{
    // A button of the scene: its object and what its onClick does (Unity keeps that in the scene).
    public class SceneButton
    {
        public string name;
        public GameObject go;
        /// <summary>
        /// Run by Host.Tap after the pointer down and up, where Unity would fire the button's
        /// onClick.
        /// </summary>
        public Action click;
        public Func<bool> shown;   // null: shown while active in hierarchy
        /// <summary>
        /// A button is shown only if its object exists and is active in the hierarchy, and, when a
        /// shown test is given, that test returns true.
        /// </summary>
        public bool Shown => go != null && go.activeInHierarchy && (shown == null || shown());
    }

    // The parts tests and the host use.
    public MenuCore menu;
    public AnimationManager animations;
    public ManagerSelectionLeve selection;
    public GameCore gameCore;
    public ManagerGoogle google;
    public GoogleLiderboardManager leaderboard;
    public SoundController sound;
    public AudioSource audio;
    public MapCore.MapCore mapCore;
    public GeneratorMap generator;
    public ManagerDataLevel dataLevel;
    public ManegerPlayingField playingField;
    public InputTouchFigureGroup input;
    public FigureGroup left, bottom, right;
    public EffectsScore effectsScore;
    public console console;
    public Camera camera;
    public XScaleModifayer logoScale;
    public GameObject bannerAnchor;
    public GameObject nodePrefab, effect1Prefab, effect2Prefab, scoreEffectPrefab;
    /// <summary>
    /// Every button made by Btn, in creation order. Names repeat (Left, Right and Restart appear
    /// twice), so Button picks among them by visibility.
    /// </summary>
    public List<SceneButton> buttons = new List<SceneButton>();
    /// <summary>
    /// The same lists the two pages hold, 25 level buttons each, filled by Page.
    /// </summary>
    public List<ButtonSelectionLeve> page1 = new List<ButtonSelectionLeve>(), page2 = new List<ButtonSelectionLeve>();
    // Where each piece's "Start" clip puts it: left, bottom and right slots below the field.
    public Dictionary<FigureGroup, Vector3> slots = new Dictionary<FigureGroup, Vector3>();

    public const float Cell = 0.519f;                          // GeneratorMap's node spacing
    /// <summary>
    /// World position of both the playing-field frame and the generator, so the nodes lie around
    /// the frame.
    /// </summary>
    public static readonly Vector3 FieldCentre = new Vector3(0, 0.9f, 0);

    /// <summary>Builds the scene, loads it and runs a second so Start and the menu's intro ran.</summary>
    public static Scene Build(int seed = 0, string prefsFile = null)
    {
        // Engine and plugin state is reset first, so a second Build in the same process starts
        // from nothing.
        Engine.Reset();
        AndroidNativePlugin.Reset();
        // The same seed gives the same random sequence.
        UnityEngine.Random.InitState(seed);
        // The prefs file is opened before any object loads, so saved progress is already there
        // when Start methods read it.
        if (prefsFile != null)
            PlayerPrefs.Open(prefsFile);
        // A new process starts with the game's statics at their defaults.
        MenuCore.currentStateApp = MenuCore.ApplicationState.MainMenu;
        GameCore.curTypeGame = GameCore.TypeGame.Arcade;
        MapCore.MapCore.NumberCellsDiagonal = 0;
        MapCore.MapCore.currentMapSize = MapCore.MapSize.MAP_6x6;
        InputTouchFigureGroup.pos = Vector3.zero;

        var s = new Scene();
        s.Create();
        // The trigger hook is set after Create and before SceneLoaded, so triggers fired while
        // loading and during the intro already reach Clip.
        Animator.OnTrigger = s.Clip;
        Engine.SceneLoaded();
        // One second of frames lets every Start method and the menu's intro run before the first
        // screen.
        Engine.Run(1f);
        return s;
    }

    /// <summary>The scene's clips: a piece's "Start" moves it to its slot and ends with the event
    /// AnimatorEnabled(0); a panel's "Hide" or "Close" ends with CloseItselfAfterAnimation.Close.</summary>
    void Clip(Animator anim, string trigger)
    {
        // Triggers on inactive objects are dropped.
        if (!anim.gameObject.activeInHierarchy)
            return;
        // For a piece, "Start" moves it to its slot at once and then calls AnimatorEnabled(0), the
        // clip's end event. Any other trigger on a piece does nothing.
        FigureGroup group = anim.GetComponent<FigureGroup>();
        if (group != null)
        {
            if (trigger == "Start")
            {
                group.transform.position = slots[group];
                group.AnimatorEnabled(0);
            }
            return;
        }
        // A panel with CloseItselfAfterAnimation is closed at once on "Hide" or "Close". Other
        // triggers leave every object as it is.
        if (trigger == "Hide" || trigger == "Close")
        {
            CloseItselfAfterAnimation close = anim.GetComponent<CloseItselfAfterAnimation>();
            if (close != null)
                close.Close();
        }
    }

    /// <summary>The scene's button of that name now on screen, else any of that name, else null.</summary>
    public SceneButton Button(string name)
    {
        // Among buttons of the same name, creation order decides both the on-screen pick and the
        // fallback.
        SceneButton any = null;
        foreach (SceneButton b in buttons)
        {
            if (b.name != name) continue;
            if (b.Shown) return b;
            any = any ?? b;
        }
        return any;
    }

    // ---------------------------------------------------------------- building

    static Sprite S(string name) => new Sprite(name);

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        // The position is set after parenting, so x and y are world coordinates, not local ones.
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Ui(string name, GameObject parent, float x = 0, float y = 0, float w = 100, float h = 100)
    {
        var go = Obj(name, parent, x, y);
        // Every UI object gets a RectTransform; its size defaults to 100 by 100.
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(w, h);
        return go;
    }

    static Image Img(string name, GameObject parent, float x = 0, float y = 0)
    {
        Image img = Ui(name, parent, x, y).AddComponent<Image>();
        // The sprite is a placeholder named after the object, which is what Host's name-based
        // readers see.
        img.sprite = S(name);
        return img;
    }

    static Text Txt(string name, GameObject parent, string text = "")
    {
        Text t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Animator Anim(GameObject go) => go.AddComponent<Animator>();

    static ParticleSystem Particles(string name, GameObject parent) => Obj(name, parent).AddComponent<ParticleSystem>();

    // A panel: inactive unless said, with its animator.
    static GameObject Panel(string name, GameObject parent, bool active = false, bool closes = false)
    {
        // Panels take the full 1080 by 1920 canvas size. The active flag is set only after the
        // animator and the closer are added.
        var go = Ui(name, parent, 0, 0, 1080, 1920);
        Anim(go);
        if (closes) go.AddComponent<CloseItselfAfterAnimation>();
        go.SetActive(active);
        return go;
    }

    // A button with ButtonSize, or HeaderLightButton (with its light) in the header.
    GameObject Btn(string name, GameObject parent, Action click, bool header = false, Func<bool> shown = null)
    {
        Image img = Img(name, parent);
        GameObject go = img.gameObject;
        go.AddComponent<Button>();
        // Header buttons get HeaderLightButton with an inactive light child; all others get
        // ButtonSize. Each button is registered with its click delegate and visibility test.
        if (header)
        {
            GameObject light = Ui(name + "Light", go);
            light.SetActive(false);
            go.AddComponent<HeaderLightButton>().objectLight = light;
        }
        else
            go.AddComponent<ButtonSize>();
        buttons.Add(new SceneButton { name = name, go = go, click = click, shown = shown });
        return go;
    }

    // A NumberLabel: one digit child, ten digit sprites.
    static NumberLabel Number(string name, GameObject parent)
    {
        GameObject go = Ui(name, parent);
        // A single digit child image with ten sprites, digit_0 to digit_9 in order, whose names
        // Host.Digits reads back.
        Img("Digit", go);
        NumberLabel label = go.AddComponent<NumberLabel>();
        for (int i = 0; i < 10; i++)
            label.listSpriteNumber.Add(S("digit_" + i));
        return label;
    }

    static TextAsset LevelPack(string name)
    {
        // Reads Levels/NAME.txt beside the program and strips carriage returns, so the text parses
        // the same whatever its line endings. A missing file throws out of Build.
        string path = Path.Combine(AppContext.BaseDirectory, "Levels", name + ".txt");
        return new TextAsset(File.ReadAllText(path).Replace("\r", ""));
    }

    void Create()
    {
        // the main camera first: XScaleModifayer and ScreenPlacement look it up while loading
        GameObject cam = Obj("Main Camera");
        // Tagged MainCamera first, since XScaleModifayer and ScreenPlacement look it up. An
        // orthographic size of 5 makes the view 10 world units tall.
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        camera = cam.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 5;

        GameObject soundGo = Obj("SoundController");
        audio = soundGo.AddComponent<AudioSource>();
        sound = soundGo.AddComponent<SoundController>();
        // The controller plays through this audio source, and the source's played list is what
        // Host reports as sounds.
        sound.audioSource = audio;
        sound.buttonSound = new AudioClip("Button");
        sound.listSound.Add(new AudioClip("WillPutOnField"));
        sound.listSound.Add(new AudioClip("GameOver"));

        // one object: MenuCore with the AnimationManager and ManagerSelectionLeve it looks up
        GameObject menuGo = Obj("MenuCore");
        menu = menuGo.AddComponent<MenuCore>();
        animations = menuGo.AddComponent<AnimationManager>();
        selection = menuGo.AddComponent<ManagerSelectionLeve>();

        gameCore = Obj("GameCore").AddComponent<GameCore>();
        google = Obj("ManagerGoogle").AddComponent<ManagerGoogle>();
        leaderboard = Obj("GoogleLiderboardManager").AddComponent<GoogleLiderboardManager>();
        dataLevel = Obj("ManagerDataLevel").AddComponent<ManagerDataLevel>();
        // Pack files are added in this order: RegularPack, then ManiaPack.
        dataLevel.listLevelPack.Add(LevelPack("RegularPack"));
        dataLevel.listLevelPack.Add(LevelPack("ManiaPack"));

        mapCore = Obj("MapCore").AddComponent<MapCore.MapCore>();
        // Only one fragment sprite set is registered.
        mapCore.listSpriteFragmentFigure.Add(new SpriteFragmentFigure { Name = "LIME", Big_Sprite = S("LIME"), Small_Sprite = S("LIME_small") });

        // The field comes before the canvas because CreateUi uses the field's animator and hangs
        // the rotate panel on the field. CreateEffects needs gameCore, made above.
        CreateField();
        CreateEffects();
        CreateUi(menuGo);

        GameObject consoleGo = Obj("Console");
        console = consoleGo.AddComponent<console>();
        // The console's edit field starts empty.
        console.stringToEdit = "";
        // The scene's console commands (delegates are no scene data): two plain cheats.
        console.UFunction.Add(new UFList("score", (int n) => GameCore.myAddress.ScoreToAdd(n), true));
        console.UFunction.Add(new UFList("log", (string text) => Debug.Log(text), true));
    }

    // The field: the playing-field frame, the generator with its node prefab, the three pieces.
    void CreateField()
    {
        GameObject fieldGo = Ui("PlayingField", null, FieldCentre.x, FieldCentre.y, 560, 560);
        playingField = fieldGo.AddComponent<ManegerPlayingField>();
        playingField.ma_Animator = Anim(fieldGo);
        playingField.rectTr_PlayingField = fieldGo.GetComponent<RectTransform>();
        playingField.listDPlayingField = new List<ManegerPlayingField.DPlayingField>();
        // One size entry per MapSize value, with n taken from the enum's integer value. The offset
        // puts the first cell (n-1)/2 cells left of and below the centre, and SizeField is n ×
        // 51.9. For a value of 6, the offset is -1.2975 and SizeField is 311.4.
        foreach (MapCore.MapSize size in Enum.GetValues(typeof(MapCore.MapSize)))
        {
            int n = (int)size;
            float offset = -(n - 1) / 2f * Cell;
            playingField.listDPlayingField.Add(new ManegerPlayingField.DPlayingField
            {
                MapSize = size, SizeField = n * 51.9f, OffsetCell = new Vector2(offset, offset)
            });
        }

        nodePrefab = Obj("Node");
        nodePrefab.layer = 8;
        nodePrefab.AddComponent<SpriteRenderer>().sprite = S("node_empty");
        // A one-cell square collider, so a pointer or ray anywhere inside the cell hits that node.
        nodePrefab.AddComponent<BoxCollider2D>().size = new Vector2(Cell, Cell);
        NodeElement node = nodePrefab.AddComponent<NodeElement>();
        // The empty sprite is the same placeholder the renderer starts with.
        node.emptySprite = nodePrefab.GetComponent<SpriteRenderer>().sprite;
        node.frozenSprite = S("node_frozen");
        // Made a prefab only after all its components are added, so copies carry them all.
        Engine.MakePrefab(nodePrefab);

        generator = Obj("GeneratorMap", null, FieldCentre.x, FieldCentre.y).AddComponent<GeneratorMap>();
        generator.nodePrefab = nodePrefab;
        input = Obj("InputTouchFigureGroup").AddComponent<InputTouchFigureGroup>();
        // Each piece starts off screen at (5, -3.8). The position given here is its slot, where
        // the "Start" clip moves it.
        left = Piece("FigureGroupLeft", new Vector3(-1.8f, -3.2f, 0));
        bottom = Piece("FigureGroupBottom", new Vector3(0, -3.45f, 0));
        right = Piece("FigureGroupRight", new Vector3(1.8f, -3.2f, 0));
        generator.figure_group_left = left;
        generator.figure_group_bottom = bottom;
        generator.figure_group_right = right;
        // Listed in the order left, bottom, right, the same order as the generator's three fields.
        input.listFigereGroup = new List<FigureGroup> { left, bottom, right };
    }

    // A piece: collider, animator and a pool of nine cells, at its off-screen home.
    FigureGroup Piece(string name, Vector3 slot)
    {
        GameObject go = Obj(name, null, 5, -3.8f);
        go.AddComponent<BoxCollider2D>();
        Anim(go);
        FigureGroup group = go.AddComponent<FigureGroup>();
        // Nine pooled cells per piece, all inactive and each with a renderer and an animator,
        // parked at the piece's off-screen home.
        for (int i = 0; i < 9; i++)
        {
            GameObject cell = Obj("Cell " + i, go, 5, -3.8f);
            cell.AddComponent<SpriteRenderer>();
            Anim(cell);
            cell.SetActive(false);
            group.listBufferElements.Add(cell.transform);
        }
        slots[group] = slot;
        return group;
    }

    // EffectsScore and GameCore's effects, as prefabs.
    void CreateEffects()
    {
        scoreEffectPrefab = Obj("ScoreEffect", null, 0.56f, 3.7f);
        scoreEffectPrefab.AddComponent<ParticleSystem>();
        // The score effect and the node effect are both prefabs with particles and an
        // ObjectDestroy whose HowMany is 1.
        scoreEffectPrefab.AddComponent<ObjectDestroy>().HowMany = 1f;
        Engine.MakePrefab(scoreEffectPrefab);

        GameObject scoreGo = Obj("EffectsScore");
        effectsScore = scoreGo.AddComponent<EffectsScore>();
        effectsScore.Effects = scoreEffectPrefab;
        effectsScore.animator = Anim(scoreGo);

        effect1Prefab = Obj("NodeEffect");
        effect1Prefab.AddComponent<ParticleSystem>();
        effect1Prefab.AddComponent<ObjectDestroy>().HowMany = 1f;
        Engine.MakePrefab(effect1Prefab);

        effect2Prefab = Obj("EnergyUp");
        EnergyUp energy = effect2Prefab.AddComponent<EnergyUp>();
        energy.myTr = effect2Prefab.transform;
        energy.lineEffect = Particles("Line", effect2Prefab);
        energy.lineEffect.gameObject.SetActive(false);
        energy.boomEffect = Particles("Boom", effect2Prefab);
        energy.boomEffect.gameObject.SetActive(false);
        // Every key is at value 0, so the curve is flat at zero.
        energy.randomCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.15f, 0), new Keyframe(0.35f, 0), new Keyframe(0.6f, 0), new Keyframe(1, 0));
        Engine.MakePrefab(effect2Prefab);

        gameCore.effect_1 = effect1Prefab;
        gameCore.effect_2 = effect2Prefab;
    }

    // The canvas: background, header, panels, level pages, shop.
    void CreateUi(GameObject menuGo)
    {
        GameObject canvas = Ui("Canvas", null, 0, 0, 1080, 1920);
        animations.am_InterfaceBackground = Anim(Ui("InterfaceBackground", canvas));
        // The playing-field animation shares the field's own animator, so both names drive one
        // component.
        animations.am_PlayingField = playingField.ma_Animator;

        // the header, always shown
        GameObject header = Ui("Header", canvas, 0, 4.4f, 1080, 200);
        animations.am_HeaderMenu = Anim(header);
        GameObject logo = Ui("Logo", header, 0, 4.4f, 500, 120);
        logoScale = logo.AddComponent<XScaleModifayer>();
        logoScale.calulateStartOnly = true;
        logoScale.XMaxSize = 40;
        // Only the best-score part of the header starts active, so the header first reads "best".
        var lh = menu.LabelHeader = new LabelHeaderControler();
        lh.Number_BestScore = Number("BestScore", header);
        lh.Object_BestScore = lh.Number_BestScore.gameObject;
        lh.Number_Level = Number("NumberLevel", header);
        lh.Object_NumberLevel = lh.Number_Level.gameObject;
        lh.Object_NumberLevel.SetActive(false);
        lh.ImageNamePack = Img("NamePack", header);
        lh.Object_NamePack = lh.ImageNamePack.gameObject;
        lh.Object_NamePack.SetActive(false);
        lh.NameRegularPack = S("RegularPack");
        lh.NameManiaPack = S("ManiaPack");
        lh.TotalNumberOStarsAtPack = Txt("TotalStars", header, "0");
        // The three header buttons use HeaderLightButton and are shown whenever the header is
        // active.
        Btn("Back", header, () => menu.Back(), true);
        Btn("Leaderboard", header, () => menu.Button_GoogleLiderboar(), true);
        GameObject soundButton = Btn("Sound", header, () => menu.Button_Sound(), true);
        menu.buttonSound = new ButtonSound
        {
            button = soundButton.GetComponent<Button>(),
            buttonOnHigh = S("SoundOn"), buttonOnPressed = S("SoundOnPressed"),
            buttonOffHigh = S("SoundOff"), buttonOffPressed = S("SoundOffPressed")
        };
        // The sound button starts with the on sprite.
        soundButton.GetComponent<Image>().sprite = menu.buttonSound.buttonOnHigh;

        // the main menu and the pack menu share one panel, switched by its animator: each button is on screen in its state
        GameObject mpMenu = menu.mp_Menu = Panel("Menu", canvas, true);
        animations.am_Menu = mpMenu.GetComponent<Animator>();
        // These tests are read at every Shown check, so they follow the state as it changes.
        Func<bool> onMain = () => MenuCore.currentStateApp == MenuCore.ApplicationState.MainMenu;
        Func<bool> onPacks = () => MenuCore.currentStateApp == MenuCore.ApplicationState.SelectionPackMenu;
        Btn("Play", mpMenu, () => menu.GoToSelectionPackMenu(), false, onMain);
        Btn("Shop", mpMenu, () => menu.OpenShop(true), false, onMain);
        Btn("Like", mpMenu, () => menu.OpenGooglePlay("Like"), false, onMain);
        Btn("MoreGame", mpMenu, () => menu.OpenGooglePlay("MoreGame"), false, onMain);
        GameObject regular = Btn("RegularPack", mpMenu, () => menu.GoToSelectionLevel(0), false, onPacks);
        GameObject mania = Btn("ManiaPack", mpMenu, () => menu.GoToSelectionLevel(1), false, onPacks);
        GameObject arcade = Btn("Arcade", mpMenu, () => menu.GoToArcadeGame(), false, onPacks);
        menu.StarSelectionPack = new SelectionPackStar
        {
            Text_RegularPack = Txt("Stars", regular, "0/150"),
            Text_ManiaPack = Txt("Stars", mania, "0/150"),
            Text_Arcade = Txt("Stars", arcade, "0/400"),
            LockArcade = Img("LockArcade", arcade).gameObject
        };
        menu.ButtonArcadeLock = Img("ArcadeLocked", mpMenu).gameObject;
        GameObject moreGames = Ui("MoreGames", mpMenu);
        animations.am_MoreGame = Anim(moreGames);
        animations.amList_MoreGameButton = new List<Animator>();
        foreach (string game in new[] { "ZombieBlast", "FlowDots", "ZigZag" })
            animations.amList_MoreGameButton.Add(Anim(Btn(game, moreGames, () => menu.OpenGooglePlay(game), false, () => onMain() || onPacks())));

        // level selection: two pages of 25 buttons, the pagination dot, the arrows
        GameObject mpLevels = menu.mp_SelectionLeve = Panel("SelectionLeve", canvas, false, true);
        animations.am_SelectionLeve = mpLevels.GetComponent<Animator>();
        selection.objectPagination = Ui("Pagination", mpLevels, 0, 0, 20, 20).GetComponent<RectTransform>();
        selection.objectPagination.anchoredPosition = new Vector2(2, 0);   // the dot on page 1
        // Page 1 starts in front and is the only page Host.Level searches; page 2 starts behind
        // the screen.
        selection.pageCenter = Page("Page1", mpLevels, page1);
        selection.pageBehindScreen = Page("Page2", mpLevels, page2);
        // The level pages and the game panel each have their own Left and Right buttons; Button
        // picks whichever is on screen.
        Btn("Left", mpLevels, () => menu.Button_PageLeft());
        Btn("Right", mpLevels, () => menu.Button_PageRight());
        menu.dataButtonSelectionLeve = new DataButtonSelectionLeve
        {
            BeckLevel = S("LevelOpen"), BeckLockLevel = S("LevelLocked"), StarEmpty = S("StarEmpty"), StarCompleted = S("StarCompleted")
        };

        // the game: progress and stars, arrows, the shop button; the rotate panel sits on the field
        GameObject mpPlay = menu.mp_Play = Panel("Play", canvas, false, true);
        animations.am_PlayingMenu = mpPlay.GetComponent<Animator>();
        var progress = menu.Progress = new UIProgressToVictory
        {
            starHeader = new List<Image> { Img("Star1", mpPlay), Img("Star2", mpPlay), Img("Star3", mpPlay) },
            progressBar = Img("ProgressBar", mpPlay, 0, 4.0f),
            Effect = Particles("ProgressEffect", mpPlay),
            emptyStar = S("StarEmpty"), halfStar = S("StarHalf"), filledStar = S("StarFilled"),
            spriteLevelComplete = S("TitleLevelComplete"), spriteGameOver = S("TitleGameOver")
        };
        // GameCore gets the same RectTransform as the progress bar image.
        gameCore.ProgressBar = progress.progressBar.GetComponent<RectTransform>();
        Btn("Left", mpPlay, () => menu.Button_PageLeft());
        Btn("Right", mpPlay, () => menu.Button_PageRight());
        Btn("GameShop", mpPlay, () => menu.OpenShop(false));
        // The rotate holder is a child of the field, not a panel. The Rotate button counts as
        // shown only while the game panel is active.
        GameObject mpRotate = menu.mp_Rotate = Ui("Rotate", playingField.gameObject, 0, -4.4f);
        GameObject rotate = Btn("Rotate", mpRotate, () => menu.Button_RotateFigure(), false, () => menu.mp_Play.activeSelf);
        menu.buttonRotate = new ButtonRotate
        {
            button = rotate.GetComponent<Button>(),
            numberLabel = Number("RotateNumber", rotate),
            buttonNormHigh = S("RotateNorm"), buttonNormPressed = S("RotateNormPressed"),
            buttonPlusHigh = S("RotatePlus"), buttonPlusPressed = S("RotatePlusPressed")
        };
        rotate.GetComponent<Image>().sprite = menu.buttonRotate.buttonNormHigh;
        rotate.GetComponent<ButtonSize>().PlaySound = false;   // Button_RotateFigure plays the click itself

        // the end panels
        GameObject mpComplete = menu.mp_LevelComplete = Panel("LevelComplete", canvas, false, true);
        animations.am_LevelComplete = mpComplete.GetComponent<Animator>();
        progress.starLevelComplete = new List<Image> { Img("Star1", mpComplete), Img("Star2", mpComplete), Img("Star3", mpComplete) };
        progress.LevelComplete_Title = Img("Title", mpComplete);
        // Both end panels have a Restart button with the same delegate, and only the visible one
        // is tapped.
        Btn("Restart", mpComplete, () => menu.Button_RestartGame());
        Btn("Next", mpComplete, () => menu.Button_NextLevel());
        GameObject mpGameOver = menu.mp_GameOver = Panel("GameOver", canvas, false, true);
        animations.am_GameOver = mpGameOver.GetComponent<Animator>();
        Btn("Restart", mpGameOver, () => menu.Button_RestartGame());
        GameObject mpMissing = menu.mp_MissingRotations = Panel("MissingRotations", canvas, false, true);
        Btn("MissingShop", mpMissing, () => menu.Button_MissingRotations_Shop());
        Btn("MissingGameOver", mpMissing, () => menu.Button_MissingRotations_GameOver());

        // the shop, with the promoted games of the bonus
        GameObject mpShop = menu.mp_Shop = Panel("Shop", canvas, false, true);
        animations.am_Shop = mpShop.GetComponent<Animator>();
        for (int i = 1; i <= 4; i++)
        {
            // The for variable is shared by every pass, so it is copied first. Each Buy closure
            // then keeps its own number, 1 to 4.
            int n = i;
            Btn("Buy" + n, mpShop, () => menu.Button_BuyProducts(n));
        }
        // Remove-ads goes through the same purchase call with -1.
        Btn("RemoveAds", mpShop, () => menu.Button_BuyProducts(-1));
        Btn("CloseShop", mpShop, () => menu.CloseShop());
        GameObject bonus = Btn("Bonus", mpShop, () => menu.Button_BonusInstalledGame());
        // The bonus button and its three images are what the menu swaps between promoted games.
        // Host finds the shown game by comparing IconGame's sprite.
        var bg = menu.bonusInstalledGame = new BonusInstalledGame
        {
            ButtonObject = bonus, IconGame = Img("IconGame", bonus), IconReflection = Img("IconReflection", bonus), Text = Img("Text", bonus)
        };
        bg.ListGame.Add(Game("ZombieBlast", "com.AldaNex.ZombieBlast"));
        bg.ListGame.Add(Game("FlowDots", "com.AlriTix.CyberDots"));
        bg.ListGame.Add(Game("ZigZag", "com.AlriTix.ZigZagPortal"));

        // the ad banner's place, at the bottom middle of the screen
        bannerAnchor = Obj("BannerAnchor");
        // The banner's place is pinned to the lower middle of the screen.
        bannerAnchor.ScreenPlacement(ScreenPosition.LowerMiddle);
    }

    /// <summary>
    /// Each game's three sprites are named after the game, with the suffixes Icon, Reflection and
    /// Text.
    /// </summary>
    static BonusInstalledGame.GameDescription Game(string name, string id) => new BonusInstalledGame.GameDescription
    {
        Name = name, idURLGame = id, IconGame = S(name + "Icon"), IconReflection = S(name + "Reflection"), Text = S(name + "Text")
    };

    // A page of 25 level buttons with its closed panel.
    ManagerSelectionLeve.Page Page(string name, GameObject parent, List<ButtonSelectionLeve> list)
    {
        GameObject page = Ui(name, parent);
        var p = new ManagerSelectionLeve.Page { pageAnimator = Anim(page), listButton = list };
        // Labels are "1" to "25" on both pages when built. Each button has a background image and
        // three star images.
        for (int i = 1; i <= 25; i++)
        {
            GameObject go = Ui("Level " + i, page);
            ButtonSelectionLeve b = go.AddComponent<ButtonSelectionLeve>();
            b.BecButton = go.AddComponent<Image>();
            b.NumberLeve = Txt("Number", go, i.ToString());
            for (int k = 1; k <= 3; k++)
                b.ListImageStar.Add(Img("Star" + k, go));
            list.Add(b);
        }
        GameObject closed = Ui("Closed", page);
        p.closedPanel = closed;
        p.closedPanelText = Txt("Text", closed, "0/150");
        // The closed overlay starts hidden and reads "0/150".
        closed.SetActive(false);
        return p;
    }
}
