// The host's part: builds each scene's objects when it loads, the way the scene would hold them: only the
// objects that the scripts look up, are given, or collide with, with their Inspector fields set and the
// buttons' onClick wired. Art is a blank placeholder with a name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Builds each scene's objects on sceneLoaded: Obj makes the hierarchy, Add attaches scripts and
/// fills their fields by reflection, and Art hands out named placeholders shared by every scene.
/// </summary>
public static class Scenes
{
    /// <summary>The scenes in build order: a scene's buildIndex is its place here.</summary>
    static readonly (string name, Action build)[] scenes =
    {
        ("MainMenu", MenuScene), ("Prologue", PrologueScene), ("Dialogue", DialogueScene), ("MergeScene", MergeScene),
        ("YinRoom", () => RoomScene(true)), ("YangRoom", () => RoomScene(false)), ("Lumberjack", LumberjackScene), ("Blank", () => { }),
        ("LumberjackYin", () => LaneScene(true)), ("LumberjackYang", () => LaneScene(false)), ("Showcase", ShowcaseScene),
        ("Puzzle", PuzzleScene), ("PuzzleYin", () => PuzzleSideScene(true)), ("PuzzleYang", () => PuzzleSideScene(false)),
        ("MoveTest", MoveTestScene), ("ButtonDialogue", ButtonDialogueScene), ("NPCTalk", NpcTalkScene), ("ChangE", ChangEScene),
        ("Interlude", InterludeScene), ("Epilogue", EpilogueScene),
    };

    /// <summary>
    /// Host.Start appends these to SceneManager.buildScenes in this order, so inserting a scene
    /// shifts every later buildIndex.
    /// </summary>
    public static IEnumerable<string> Names => scenes.Select(s => s.name);

    /// <summary>sceneLoaded handler; a scene without a builder loads empty.</summary>
    public static void Build(Scene scene, LoadSceneMode mode) => scenes.FirstOrDefault(s => s.name == scene.name).build?.Invoke();

    static void MenuScene()
    {
        var menu = Obj("Menu");
        var main = menu.AddComponent<MainMenu>();
        // Menu buttons call the MainMenu and Chapters methods directly, so Host's click on a
        // button name runs the method wired to it.
        Button("Start", menu, main.StartGame);
        Button("Enter", menu, main.EnterGame);
        Button("Quit", menu, main.QuitGame);
        // Each Chapters field holds the scene its chapter button loads, e.g. roomScene opens
        // MergeScene and competitionScene opens Epilogue.
        var chapters = Add<Chapters>(menu, ("roomScene", "MergeScene"), ("HouseScene", "Puzzle"), ("streetScene", "Lumberjack"), ("shifuScene", "Showcase"), ("competitionScene", "Epilogue"));
        Button("Rooms", menu, chapters.OnRoomClick);
        Button("House", menu, chapters.OnHouseClick);
        Button("Street", menu, chapters.OnStreetClick);
        Button("Shifu", menu, chapters.OnShifuClick);
        Button("Competition", menu, chapters.OnCompClick);
        var tutorial = Obj("TutorialMenu");
        // The script sits on Menu but gets the TutorialMenu root, whose pages below start
        // inactive; each page's buttons step through TutorialMenu's methods.
        var pages = Add<TutorialMenu>(menu, ("tutorialmenu", tutorial));
        Button("Tutorial", menu, pages.TutorialClicked);
        Obj("Tutorial Panel", tutorial, active: false);
        Button("Next1", Obj("Control", tutorial, active: false), pages.NextBut1);
        var inventory = Obj("Inventory", tutorial, active: false);
        Button("Prev1", inventory, pages.PrevBut1);
        Button("Next2", inventory, pages.NextBut2);
        Button("Next3", Obj("Energy", tutorial, active: false), pages.NextBut3);
        Button("Home", Obj("Happiness", tutorial, active: false), pages.HomeBut);
    }

    static void PrologueScene()
    {
        var canvas = Obj("Prologue");
        Button play = Button("Play", canvas), next = Button("NextButton", canvas);
        // The Next label is a child of the next button; the dialogue lines come from text files
        // read when the scene is built.
        var dialogue = Add<Tutorial1>(canvas, ("textBox", Tmp("DialogueText", canvas)), ("nextText", Tmp("NextText", next.gameObject, "Next")),
            ("typingClip", Art<AudioClip>("typing")), ("playDialogue1Button", play), ("nextDialogueButton", next), ("scene1Text", Lines("prologue.txt")),
            ("responseText", Lines("prologue_responses.txt")), ("englishFont", Art<TMP_FontAsset>("English")), ("nextSceneName", "Dialogue"));
        // Play and Next both advance through the same OnClick.
        play.onClick.AddListener(dialogue.OnClick);
        next.onClick.AddListener(dialogue.OnClick);
        // Skip leaves the prologue for MergeScene directly, past Dialogue.
        Button("Skip", canvas, Add<SkipButton>(canvas, ("sceneName", "MergeScene")).Skip);
    }

    static void DialogueScene()
    {
        var canvas = Obj("Room");
        Button next = Button("Continue", canvas);
        var yinBg = Obj("YinBg", canvas);
        var yangBg = Obj("YangBg", canvas);
        // Art returns one asset per name, so each background's texture is the same object later
        // passed as yinOldBg or yangOldBg, and a reference comparison between them holds.
        yinBg.AddComponent<RawImage>().texture = Art<Texture>("yinRoom");
        yangBg.AddComponent<RawImage>().texture = Art<Texture>("yangRoom");
        Picture("Yin", canvas, "yin");
        Picture("Yang", canvas, "yang");
        var room = Add<ClickthroughRoom>(canvas, ("textBox1", Tmp("YinText", canvas)), ("textBox2", Tmp("YangText", canvas)), ("typingClip", Art<AudioClip>("typing")),
            ("playDialogue1Button", next), ("room1Text", Lines("room1.txt")), ("room2Text", Lines("room2.txt")),
            ("broUI", Picture("Brother", canvas, "brother").gameObject), ("fatherUI", Picture("Father", canvas, "father").gameObject),
            ("yinTalk", Obj("YinTalk", canvas)), ("brotherTalk", Obj("BrotherTalk", canvas)), ("yangTalk", Obj("YangTalk", canvas)), ("fatherTalk", Obj("FatherTalk", canvas)),
            ("nextSceneName", "MergeScene"), ("yinBg", yinBg), ("yangBg", yangBg), ("yinOldBg", Art<Texture>("yinRoom")), ("yangOldBg", Art<Texture>("yangRoom")),
            ("yinNewBg", Art<Texture>("yinStreet")), ("yangNewBg", Art<Texture>("yangStreet")));
        next.onClick.AddListener(room.OnClick);
    }

    /// <summary>The persistent canvas over the two rooms: bags, energy, unlock and the minigame hand-over.</summary>
    static void MergeScene()
    {
        // The loader is given the two room scenes, which RoomScene places at x = 0 and x = 1000.
        Add<LoadScene>(Obj("Loader"), ("scene1", "YinRoom"), ("scene2", "YangRoom"));
        var canvas = Obj("Canvas");
        var manager = Obj("GameManager");
        // UnlockRoom and GameWon live on one manager and get the same canvas.
        Add<UnlockRoom>(manager, ("nextScene", "Puzzle"), ("lumberjackScene", "Lumberjack"), ("mahjongScene", "Mahjong"), ("rhythmScene", "Rhythm"),
            ("canvas", canvas), ("scene1", "YinRoom"), ("scene2", "YangRoom"), ("gameClearedUI", Obj("GameCleared", canvas)), ("noEnergyUI", Obj("NoEnergy", canvas)));
        Add<GameWon>(manager, ("nextScene", "Puzzle"), ("scene1", "YinRoom"), ("scene2", "YangRoom"), ("lumberJackScene", "Lumberjack"), ("lumberJackYin", "LumberjackYin"),
            ("lumberJackYang", "LumberjackYang"), ("blankScene", "Blank"), ("mahjongScene", "Mahjong"), ("mahjongScene2", "Mahjong"), ("rhythmScene", "Rhythm"), ("canvas", canvas));
        var energy = Obj("Energy", canvas);
        energy.AddComponent<Energy>();
        // Three grey energy markers, all starting hidden.
        foreach (string grey in new[] { "EnergyGrey", "EnergyGrey1", "EnergyGrey2" }) Obj(grey, energy, active: false);
        var bag = Obj("Bag", canvas);
        Add<BagFunctions>(canvas, ("bagUI", bag));
        // Each player needs the item that lies in the other's room.
        Add<BagSelectorYin>(canvas, Bag("Yin", bag, "teapot", KeyCode.Q, KeyCode.E, KeyCode.R));
        // Yang moves with J and L and confirms with K; the lantern it needs is Art's sprite named
        // lantern, the same object as the Lantern in Yin's room.
        Add<BagSelectorYang>(canvas, Bag("Yang", bag, "lantern", KeyCode.J, KeyCode.L, KeyCode.K));
        var inventory = Obj("Inventory", canvas, active: false);
        // The inventory panel starts hidden and is handed to OpenInventory.
        Add<OpenInventory>(canvas, ("activeGameObject", inventory));
    }

    /// <summary>
    /// Builds one side's bag under Bag and returns its selector's fields: nine slots, each with a
    /// Selector image, an ItemIcon image and an ItemName text, plus a trade panel.
    /// </summary>
    static (string, object)[] Bag(string side, GameObject bag, string required, KeyCode left, KeyCode right, KeyCode confirm)
    {
        var panel = Obj(side + "Bag", bag);
        var slots = new List<GameObject>();
        for (int i = 1; i <= 9; i++)
        {
            var slot = Obj(side + "Slot" + i, panel);
            Picture("Selector", slot);
            Picture("ItemIcon", slot);
            Label("ItemName", slot);
            slots.Add(slot);
        }
        var trade = Obj(side + "Trade", bag);
        Picture("ItemIcon", trade);
        Label("ItemName", trade).text = "Item";
        // bagSprites starts as nine null entries, one per slot, so slot indexes 0 to 8 exist
        // before anything is picked up.
        return new (string, object)[] { ("itemObj", slots), ("tradeObj", trade), ("bagSprites", new List<Sprite>(new Sprite[9])),
            ("requiredItems", new List<Sprite> { Art<Sprite>(required) }), ("left", left), ("right", right), ("confirm", confirm) };
    }

    /// <summary>Yin's room at x = 0, Yang's at x = 1000, so the two never touch.</summary>
    static void RoomScene(bool yin)
    {
        string side = yin ? "Yin" : "Yang";
        var room = Obj(side + "Room", x: yin ? 0 : 1000);
        var prompt = Obj(side + "Prompt", room, active: false);
        var player = Obj(side, room, tag: "Player");
        // The player needs a box to meet the tagged objects below; they stand 3 apart and boxes
        // are 1 wide, so no two of them start overlapping.
        Box(player);
        var fields = new (string, object)[] { ("button", Tmp(side + "PromptText", prompt)), ("buttonUI", prompt), ("doorLockedUI", Obj(side + "DoorLocked", room)),
            ("noticeUI", Obj(side + "Notice", room)), ("waitUI", Obj(side + "Wait", room)) };
        // Both interactor types take the same field names, so one array serves either.
        if (yin) Add<Interactor>(player, fields);
        else Add<InteractorYang>(player, fields);
        // Each room holds the other side's item: Yin's room has the Lantern Yang needs, Yang's the
        // Teapot Yin needs; its sprite name is the lowercased object name.
        string item = yin ? "Lantern" : "Teapot";
        Box(Obj(item, room, x: 3, tag: "interactable")).gameObject.AddComponent<SpriteRenderer>().sprite = Art<Sprite>(item.ToLower());
        Box(Obj(side + "Door", room, x: 6, tag: "Door"));
        Box(Obj(yin ? "Brother" : "Father", room, x: 9, tag: "NPC"));
        Box(Obj("Avoid the Obstacles", room, x: 12, tag: "StartMinigame"));
        Box(Obj("Mahjong Memory", room, x: 15, tag: "StartMinigame"));
        Box(Obj("Rhythm Game", room, x: 18, tag: "StartMinigame"));
        // Only Yin's room gets the chest and the coin.
        if (!yin) return;
        Box(Obj("Chest", room, x: 21)).gameObject.AddComponent<InteractableObject>();
        var coin = Obj("Coin", room, x: 24);
        Box(coin);
        // One Item instance is shared by the pickup and the controller on the coin.
        var asset = new Item { name = "Coin", itemName = "Coin", icon = Art<Sprite>("coin") };
        Add<ItemPickup>(coin, ("Item", asset));
        Add<ItemController>(coin, ("Item", asset));
    }

    static void LumberjackScene()
    {
        var manager = Obj("LumberjackManager");
        var tutorial = Obj("Tutorial", manager);
        // The tutorial's pages are objects named 1 and 2, with Next on the first and Start on the
        // second.
        var start = Add<StartGame1>(manager, ("tutorial", tutorial), ("scene1", "LumberjackYin"), ("scene2", "LumberjackYang"), ("sceneBlank", "Blank"));
        Button("Next", Obj("1", tutorial), start.NextButton);
        Button("Start", Obj("2", tutorial), start.StartButton);
        var over = Obj("GameOver", active: false);
        // The timer starts at 60 seconds; Retry on the hidden GameOver panel calls
        // UIControl.RetryClicked.
        var ui = Add<UIControl>(manager, ("gameWonUI", Obj("GameWon", active: false)), ("gameOverUI", over), ("lumberjackScene", "Lumberjack"),
            ("timerText", Tmp("Timer")), ("remainingTime", 60f));
        Button("Retry", over, ui.RetryClicked);
    }

    static void LaneScene(bool yin)
    {
        string side = yin ? "Yin" : "Yang";
        var over = Obj(side + "GameOver");
        // Lane returns the detector as Component; with versus false it is a CollisionDetector, so
        // this cast matches.
        var detector = (CollisionDetector)Lane(yin, false, over, Obj(side + "Win"));
        Button(side + "Retry", over, detector.RetryClicked);
    }

    static void ShowcaseScene()
    {
        var over = Obj("GameOver");
        var result = Obj("Result");
        // Both versus lanes share one GameOver and one Result object; Retry is wired to Yin's
        // detector only, Again to UIControlShowcase.
        var yin = (CollisionDetector1)Lane(true, true, over, result);
        Lane(false, true, over, result);
        var ui = Add<UIControlShowcase>(Obj("UI"), ("gameWonUI", result), ("gameOverUI", over), ("winnerText", Tmp("Winner", result)));
        Button("Retry", over, yin.RetryClicked);
        Button("Again", result, ui.RetryClicked);
    }

    /// <summary>One player's lane. Obstacles spawn at x = -2 or 2 (Yang: 8 or 12) every 3 units up from y = 0,
    /// so the lanes' parent stands at x = 2 (12) and the character at y = 0 meets one row per key.
    /// Each win bar stands 5 left of its lanes' middle (x = -5, Yang: 5) and is wide enough to reach both of them.</summary>
    static Component Lane(bool yin, bool versus, GameObject gameOver, GameObject gameWon)
    {
        string side = yin ? "Yin" : "Yang";
        // The prefab root is inactive, so the obstacle and win bar templates under it are inactive
        // in the hierarchy.
        var prefabs = Obj(side + "Prefabs", active: false);
        var obstacle = Obj("Obstacle", prefabs, tag: "MG1Obstacle");
        Box(obstacle);
        Obj("Sprite", obstacle).AddComponent<SpriteRenderer>();
        var bar = Obj("WinBar", prefabs, tag: "MG1WinBar");
        // 16 wide and 3 tall: centred at x = -5 it spans -13 to 3 and covers both lanes at -2 and
        // 2; Yang's at 5 spans -3 to 13 over 8 and 12.
        Box(bar).size = new Vector3(16, 3, 1);
        var spawn = Obj(side + "Spawn", x: yin ? 0 : 10);
        var spawning = new (string, object)[] { ("obstacle", obstacle), ("winBar", bar), ("obsSprite", Art<Sprite>("log")) };
        Component spawner = yin ? Add<Spawner>(spawn, spawning) : Add<Spawner1>(spawn, spawning);
        // The character sits at local 0 under a lane parent at x = 2 (Yang 12), so it starts in
        // the right-hand obstacle column.
        var character = Obj(side, Obj(side + "Lane", x: yin ? 2 : 12));
        Box(character);
        var look = character.AddComponent<SpriteRenderer>();
        look.sprite = Art<Sprite>(side.ToLower() + "Left");
        var control = new (string, object)[] { ("leftSprite", look.sprite), ("rightSprite", Art<Sprite>(side.ToLower() + "Right")), ("spriteRenderer", look),
            ("left", yin ? KeyCode.A : KeyCode.LeftArrow), ("right", yin ? KeyCode.D : KeyCode.RightArrow), (yin ? "spawner" : "spawner1", spawner) };
        // The score text lives under the GameOver object.
        var detection = new (string, object)[] { ("gameOverUI", gameOver), ("gameWonUI", gameWon), ("spawn", spawn), ("scoreText", Tmp(side + "Score", gameOver)) };
        // Versus uses the scripts ending in 1; callers cast the result to the matching detector
        // type, and a mismatch throws InvalidCastException.
        if (versus)
        {
            Add<CharControl1>(character, control);
            return Add<CollisionDetector1>(character, detection);
        }
        Add<CharControl>(character, control);
        return Add<CollisionDetector>(character, detection);
    }

    static void PuzzleScene()
    {
        var manager = Obj("PuzzleManager");
        var tutorial = Obj("Tutorial", manager);
        var won = Obj("PuzzleWon", active: false);
        // The two halves are PuzzleYin and PuzzleYang over Blank, nextScene is Interlude, and
        // skipDelay is 5 seconds.
        var start = Add<StartPuzzle>(manager, ("tutorial", tutorial), ("scene1", "PuzzleYin"), ("scene2", "PuzzleYang"), ("sceneBlank", "Blank"),
            ("gameWonUI", won), ("nextScene", "Interlude"), ("skipDelay", 5f));
        Button("Next", Obj("1", tutorial), start.NextButton);
        Button("Start", Obj("2", tutorial), start.StartButton);
        Button("Continue", won, start.ContinueClicked);
        // skipBtn is assigned after Add returns, so it is unset while Add fills the other fields;
        // the skip button has no parent.
        start.skipBtn = Button("Skip", null, start.SkipClicked).gameObject;
    }

    /// <summary>Yin's tiles "Map1".."Map9" on W/A/S/D, Yang's "Map1Yang".."Map9Yang" on the arrow keys.</summary>
    static void PuzzleSideScene(bool yin)
    {
        string side = yin ? "Yin" : "Yang";
        // Both sides' tiles show the same shared sprites map1 to map9.
        Tiles(yin ? "" : "Yang");
        var canvas = Obj(side + "Canvas");
        Button reset = Button(side + "Reset", canvas), hint = Button(side + "HintButton", canvas);
        // Set matches field names exactly, so the capitalised names here must match the puzzle
        // scripts' spelling.
        var fields = new (string, object)[] { ("GameWonUI", Obj(side + "Solved")), ("ResetButton", reset.gameObject), ("hintMap", Obj(side + "Hint")), ("canvas", canvas),
            ("left", yin ? KeyCode.A : KeyCode.LeftArrow), ("right", yin ? KeyCode.D : KeyCode.RightArrow), ("up", yin ? KeyCode.W : KeyCode.UpArrow), ("down", yin ? KeyCode.S : KeyCode.DownArrow) };
        var board = Obj(side + "Puzzle");
        if (yin)
        {
            // The two branches differ only in script type, so each wires Reset and HintShow on its
            // own type.
            var pieces = Add<MovePieces>(board, fields);
            reset.onClick.AddListener(pieces.Reset);
            hint.onClick.AddListener(pieces.HintShow);
        }
        else
        {
            var pieces = Add<MovePiecesYang>(board, fields);
            reset.onClick.AddListener(pieces.Reset);
            hint.onClick.AddListener(pieces.HintShow);
        }
        var map = Obj(side + "Map");
        // The Animator records its last trigger, which Host's show prints in parentheses.
        map.AddComponent<Animator>();
        map.AddComponent<WinAnim>();
    }

    static void MoveTestScene()
    {
        // The test board reuses Yang's tile names, on the arrow keys.
        Tiles("Yang");
        Button reset = Button("TestReset", null);
        var puzzle = Add<MoveTest>(Obj("TestPuzzle"), ("GameWonUI", Obj("TestSolved")), ("ResetButton", reset.gameObject),
            ("left", KeyCode.LeftArrow), ("right", KeyCode.RightArrow), ("up", KeyCode.UpArrow), ("down", KeyCode.DownArrow));
        reset.onClick.AddListener(puzzle.Reset);
    }

    static void Tiles(string suffix)
    {
        for (int i = 1; i <= 9; i++)
        {
            // Map3 with suffix Yang becomes Map3Yang, with sprite map3.
            Obj("Map" + i + suffix).AddComponent<SpriteRenderer>().sprite = Art<Sprite>("map" + i);
        }
    }

    static void ButtonDialogueScene()
    {
        var canvas = Obj("Scene");
        // TextParse gets its three buttons as fields; no listeners are added here.
        Add<TextParse>(canvas, ("textBox", Tmp("Text", canvas)), ("typingClip", Art<AudioClip>("typing")), ("playDialogue1Button", Button("Play1", canvas)),
            ("playDialogue2Button", Button("Play2", canvas)), ("nextDialogueButton", Button("Next", canvas)), ("scene1Text", Lines("scene1.txt")),
            ("englishFont", Art<TMP_FontAsset>("English")));
    }

    static void NpcTalkScene()
    {
        var box = Obj("DialogueBox", active: false);
        // The dialogue box starts hidden; letters per second is 10.
        Add<DialogueManager>(Obj("DialogueManager"), ("dialogueBox", box), ("dialogueText", Tmp("DialogueText", box)), ("lettersPerSecond", 10));
        var dialogue = new Dialogue();
        // lines is set by reflection like a script field, so it may be private.
        Set(dialogue, "lines", new List<string> { "Welcome home. The lanterns are lit tonight.", "Go and find your sister." });
        var npc = Obj("Grandpa");
        // Grandpa gets a Button so Host's click Grandpa reaches NPCController.Interact.
        npc.AddComponent<Button>().onClick.AddListener(Add<NPCController>(npc, ("dialogue", dialogue)).Interact);
    }

    static void ChangEScene()
    {
        // The popup image has no parent and uses the placeholder named change; its title and hint
        // texts are its children.
        var popup = Picture("Popup", null, "change");
        Add<ChangEButton>(Obj("ChangE"), ("sceneName", "Showcase"), ("popupImage", popup),
            ("popupTexts", new TMP_Text[] { Tmp("PopupTitle", popup.gameObject, "Chang'e"), Tmp("PopupHint", popup.gameObject, "Press H again to follow her") }));
    }

    /// <summary>
    /// Host's wait 3 runs 150 frames of 0.02 seconds, matching the 3 second delay before Epilogue.
    /// </summary>
    static void InterludeScene() => Add<LoadLevelAfterTime>(Obj("Timer"), ("delayBeforeLoading", 3f), ("sceneNametoLoad", "Epilogue"));

    static void EpilogueScene()
    {
        var video = Obj("Video");
        // The clip is a named placeholder with a length of 5.
        video.AddComponent<VideoPlayer>().clip = new VideoClip { name = "ending", length = 5 };
        Add<EpilogueController>(video, ("mainMenuSceneName", "MainMenu"));
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, string tag = "Untagged", bool active = true)
    {
        // Every object gets a tag, Untagged unless one is given.
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        // Position is set after parenting, so x is local: a child at x = 3 under a room at 1000
        // stands at 1003.
        o.transform.localPosition = new Vector3(x, 0, 0);
        // Activeness is set last, after name, tag, parent and position are in place.
        o.SetActive(active);
        return o;
    }

    /// <summary>Adds a script with its Inspector fields set, public or serialized.</summary>
    static T Add<T>(GameObject o, params (string field, object value)[] fields) where T : Component, new()
    {
        // Fields are assigned only after AddComponent returns, in the order given.
        T script = o.AddComponent<T>();
        foreach ((string field, object value) in fields) Set(script, field, value);
        return script;
    }

    /// <summary>
    /// Finds an instance field of any visibility on the target's runtime type, though private
    /// fields declared on a base class are not found; an unknown name makes GetField return null
    /// and the call throw NullReferenceException, and the value must fit the field's type.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    static Button Button(string name, GameObject parent, UnityAction onClick = null)
    {
        var button = Obj(name, parent).AddComponent<Button>();
        // The listener is optional; callers that add it later use the returned button.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static TextMeshProUGUI Tmp(string name, GameObject parent = null, string text = "")
    {
        var tmp = Obj(name, parent).AddComponent<TextMeshProUGUI>();
        tmp.text = text;
        return tmp;
    }

    static Text Label(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();

    static Image Picture(string name, GameObject parent, string sprite = null)
    {
        var image = Obj(name, parent).AddComponent<Image>();
        if (sprite != null) image.sprite = Art<Sprite>(sprite);
        return image;
    }

    static BoxCollider Box(GameObject o) => o.AddComponent<BoxCollider>();

    /// <summary>
    /// Cache keyed by name alone, whatever the asset type; a name first made as one type and asked
    /// for as another fails the cast in Art.
    /// </summary>
    static readonly Dictionary<string, UnityEngine.Object> art = new Dictionary<string, UnityEngine.Object>();

    /// <summary>A blank placeholder asset, one per name, so the same name is the same asset in every scene.</summary>
    static T Art<T>(string name) where T : UnityEngine.Object, new()
    {
        // The first request for a name creates the asset and later ones return it, so the teapot
        // sprite in Yang's room and in Yin's bag is the same object.
        if (!art.TryGetValue(name, out UnityEngine.Object asset)) art[name] = asset = new T { name = name };
        return (T)asset;
    }

    /// <summary>
    /// Reads the file fresh on every build from the Dialogue folder beside the program; the asset
    /// is named after the file, e.g. room1.txt.
    /// </summary>
    static TextAsset Lines(string file) => new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Dialogue", file))) { name = file };
}
