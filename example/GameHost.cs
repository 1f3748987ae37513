/*
 * Launch resets EngineHost, empties the two object lists and passes build to EngineHost.LoadScene.
 * Build makes every object through make, so parentless scene objects go into m_roots in creation
 * order and templates move to m_prefabs. Execute splits a command into at most three words. The
 * verbs frames, key, pause, land and show act on the whole engine; any other verb looks up the
 * object named by its second word with Find and hands both to act. Input commands then run a frame
 * through Frames so that polling scripts see the input, while message commands call the scripts
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using AnimationOrTween;
using PelbeLor;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Plays Unity's part for the game's scripts, and no game rule: it builds the scene they look up
/// (blank named objects, no art), runs its frames, and turns typed commands into the player's
/// input and the physics' messages.
/// </summary>
public class GameHost
{
    /// <summary>
    /// Fixed step that Frames hands to EngineHost.Frame and also uses to pace the frames against
    /// the wall clock.
    /// </summary>
    private const float m_kFrameSeconds = 1f / 60f;
    /// <summary>
    /// Items of the language popup list; "select Language &lt;item&gt;" sets one of them as the
    /// list's value.
    /// </summary>
    private static readonly string[] m_kLanguages = { "English", "한국어", "French", "español", "português", "简体中文", "日本語", "русский" };

    /// <summary>
    /// Parentless scene objects in creation order; Show walks this list to print the open panels.
    /// </summary>
    private readonly List<GameObject> m_roots = new List<GameObject>();
    /// <summary>
    /// Templates made by prefab, kept out of m_roots so Show never lists them.
    /// </summary>
    private readonly List<GameObject> m_prefabs = new List<GameObject>();
    /// <summary>
    /// The ninja's starting height, set by build; land never puts the ninja lower than this.
    /// </summary>
    private float m_groundY;

    public void Launch()
    {
        EngineHost.Reset();
        // Cleared so that objects from an earlier Launch are not listed again; build refills both
        // lists.
        m_roots.Clear();
        m_prefabs.Clear();
        EngineHost.LoadScene(build);
    }

    /// <summary>Runs one command; false once the application has quit.</summary>
    public bool Execute(string line)
    {
        // The limit of three keeps everything after the second word as the third, so "select
        // Language X Y" passes "X Y" whole.
        string[] words = line.Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        // A blank line gives no words and matches the empty case, which does nothing.
        switch (words.Length == 0 ? string.Empty : words[0])
        {
            case "":
                break;
            case "frames":
                // "frames N" runs N frames; a count of zero or less runs none, because the loop in
                // Frames never starts.
                Frames(int.Parse(words[1]));
                break;
            case "key":
                // Any words after "key" are ignored: it always presses Escape, then runs one frame
                // so that scripts polling input during it see the key.
                EngineHost.SetKey(KeyCode.Escape);
                Frames(1);
                break;
            case "pause":
                // Only a pause (true) is broadcast; no command sends the resume.
                EngineHost.Broadcast("OnApplicationPause", true);
                break;
            case "land":
                land();
                break;
            case "show":
                Console.Write(Show());
                break;
            default:
                // Unknown verbs also need a found target: if Find prints "no active object", act
                // never runs and no "unknown command" is printed.
                GameObject target = words.Length > 1 ? Find(words[1]) : null;
                if (target != null)
                {
                    act(words, target);
                }
                break;
        }
        // False ends Program's read loop.
        return !EngineHost.IsQuit;
    }

    private void act(string[] words, GameObject target)
    {
        switch (words[0])
        {
            case "tap":
                // The press lands at the target's screen point for one frame, the same path a
                // player's tap takes.
                EngineHost.SetMouseDown(screenPoint(target.transform.position));
                Frames(1);
                break;
            case "click":
                // The third word, if given, names the message, e.g. "click UIGift OnClickBackBtn";
                // otherwise OnClick is sent.
                target.SendMessage(words.Length > 2 ? words[2] : "OnClick");
                break;
            case "select":
                UIPopupList list = target.GetComponent<UIPopupList>();
                // The value is written while the list is open, between the two isOpen writes; a
                // target without a UIPopupList stops here with a null reference.
                list.isOpen = true;
                list.value = words[2];
                list.isOpen = false;
                break;
            case "trigger":
                // The second object is found by the same nearest-to-ninja rule; for example,
                // "trigger Ninja Deadline" passes the deadline's Collider2D to the ninja.
                GameObject other = Find(words[2]);
                if (other != null)
                {
                    EngineHost.Send(target, "OnTriggerEnter2D", other.GetComponent<Collider2D>());
                }
                break;
            default:
                Console.WriteLine("unknown command: " + string.Join(" ", words));
                break;
        }
    }

    /// <summary>Runs frames of 1/60 s, paced to the clock.</summary>
    public void Frames(int count)
    {
        // Frame k is due at k × 16.67 ms after the start. At frame 3 (due at 50 ms) with 42 ms
        // gone, it sleeps 8 ms; when it is behind, it skips the sleep until it catches up.
        Stopwatch clock = Stopwatch.StartNew();
        // A quit during a frame stops the loop before the count is reached.
        for (int frame = 1; frame <= count && !EngineHost.IsQuit; ++frame)
        {
            EngineHost.Frame(m_kFrameSeconds);
            int wait = (int)(frame * m_kFrameSeconds * 1000f - clock.ElapsedMilliseconds);
            if (wait > 0)
            {
                System.Threading.Thread.Sleep(wait);
            }
        }
    }

    /// <summary>What the screen shows: the open panels, every active label's text, the ninja's look.</summary>
    public string Show()
    {
        StringBuilder text = new StringBuilder("panels:");
        foreach (GameObject root in m_roots)
        {
            if (root.activeSelf)
            {
                UITweener tweener = root.GetComponent<UITweener>();
                // A tweener's direction is shown unless it is Toggle, e.g. "UIResult(Forward)".
                text.Append(" " + root.name + (tweener != null && tweener.direction != Direction.Toggle ? "(" + tweener.direction + ")" : string.Empty));
            }
        }
        text.AppendLine();
        foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
        {
            // Each label is printed with its parent path, e.g. "UIStart/Labels/LabelScoreNum: 12".
            string path = label.name;
            for (Transform parent = label.transform.parent; parent != null; parent = parent.parent)
            {
                path = parent.name + "/" + path;
            }
            text.AppendLine(path + ": " + label.text);
        }
        // Needs an object named Ninja with an Animator; the controller is the one ChangeNinja last
        // loaded, if any.
        Animator animator = GameObject.Find("Ninja").GetComponent<Animator>();
        text.AppendLine("ninja: " + animator.runtimeAnimatorController);
        return text.ToString();
    }

    /// <summary>Of several active objects of that name, the one nearest the ninja's height; null when there is none.</summary>
    public GameObject Find(string name)
    {
        // Needs the Ninja object, since the choice is by vertical distance to it. With the ninja
        // at -3.5 and copies at -2 and 1, the distances are 1.5 and 4.5, so the copy at -2 wins.
        float ninjaY = GameObject.Find("Ninja").transform.position.y;
        GameObject found = null;
        foreach (Transform candidate in Object.FindObjectsOfType<Transform>())
        {
            // The strict comparison keeps the earlier of two equally near copies, so ties fall to
            // FindObjectsOfType order.
            if (candidate.name == name && (found == null || Math.Abs(candidate.position.y - ninjaY) < Math.Abs(found.transform.position.y - ninjaY)))
            {
                found = candidate.gameObject;
            }
        }
        if (found == null)
        {
            Console.WriteLine("no active object " + name);
        }
        return found;
    }

    // The ninja comes down on the highest wall whose score zone it has crossed, else on the ground.
    private void land()
    {
        // A wall counts as crossed once its ScoreZone child is inactive. With crossed walls at 0
        // and 2.5, the ninja lands at 3.0; with none crossed, it lands at -3.5.
        float y = m_groundY;
        foreach (Wall wall in Object.FindObjectsOfType<Wall>())
        {
            if (!wall.transform.Find("ScoreZone").gameObject.activeSelf)
            {
                y = Math.Max(y, wall.transform.position.y + 0.5f);
            }
        }
        GameObject ninja = GameObject.Find("Ninja");
        ninja.transform.position = new Vector3(ninja.transform.position.x, y);
        // Zeroing velocity starts the ninja at rest on the landing height instead of keeping its
        // earlier motion.
        ninja.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    private static Vector3 screenPoint(Vector3 world)
    {
        // Orthographic mapping, with the y axis from the bottom and z ignored. On a 720x1280
        // screen with size 6.4, the half-width is 3.6, so the PauseButton at (3, 5.9) maps to
        // (660, 1230).
        Camera camera = Camera.main;
        Vector3 local = world - camera.transform.position;
        return new Vector3((local.x / (camera.orthographicSize * Screen.width / Screen.height) + 1f) / 2f * Screen.width,
            (local.y / camera.orthographicSize + 1f) / 2f * Screen.height);
    }

    /// <summary>
    /// Components are added in the order given; only parentless objects go into m_roots.
    /// </summary>
    private GameObject make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        if (parent == null)
        {
            m_roots.Add(go);
        }
        foreach (Type component in components)
        {
            go.AddComponent(component);
        }
        return go;
    }

    /// <summary>
    /// Made as a root first, then moved to m_prefabs so that the MakePrefab loop in build covers
    /// it.
    /// </summary>
    private GameObject prefab(string name, params Type[] components)
    {
        GameObject go = make(name, null, components);
        m_roots.Remove(go);
        m_prefabs.Add(go);
        return go;
    }

    /// <summary>
    /// An empty named asset standing in for art; T needs a parameterless constructor.
    /// </summary>
    private T blank<T>(string name) where T : Object, new()
    {
        T asset = new T();
        asset.name = name;
        return asset;
    }

    private void build()
    {
        // Prefabs and assets.
        GameObject wall = prefab("Wall", typeof(Wall));
        // Children are made on the prefab, so every wall cloned from it carries them, including
        // the ScoreZone that land checks.
        foreach (string child in new string[] { "Best", "Guide", "Cloud_Left", "Cloud_Right" })
        {
            make(child, wall.transform);
        }
        make("ScoreZone", wall.transform, typeof(ScoreZone), typeof(Collider2D)).tag = "ScoreZone";
        for (int index = 1; index <= 3; ++index)
        {
            GameObject jewel = prefab("Jewel" + index, typeof(Jewel), typeof(AudioSource), typeof(Animator), typeof(Collider2D));
            make("Text", jewel.transform, typeof(SpriteRenderer));
            // Each jewel is registered under "Prefabs/Jewel1" to "Prefabs/Jewel3".
            EngineHost.RegisterAsset("Prefabs/Jewel" + index, jewel);
        }
        EngineHost.RegisterAsset("Prefabs/NinjaWood", prefab("NinjaWood", typeof(NinjaWood), typeof(AudioSource), typeof(Animator), typeof(Collider2D)));
        GameObject follower = prefab("Follower", typeof(FollowerNinja), typeof(Animator));
        GameObject explosion = prefab("explosion");
        // Id 7 registers "Animation/Ninja/07/Ninja_07", the same path that UserManager.ChangeNinja
        // builds from a two-digit id.
        for (int ninjaId = 1; ninjaId <= 40; ++ninjaId)
        {
            string fileName = ninjaId.ToString("00");
            EngineHost.RegisterAsset("Animation/Ninja/" + fileName + "/Ninja_" + fileName, blank<RuntimeAnimatorController>("Ninja_" + fileName));
        }
        // Runs only after all prefabs have their children attached.
        foreach (GameObject go in m_prefabs)
        {
            EngineHost.MakePrefab(go);
        }

        // The scene; GameScene wakes first, as it closes the panels before they wake.
        GameScene scene = make("GameScene", null, typeof(GameScene)).GetComponent<GameScene>();
        scene.ios_leaderboard = blank<Sprite>("ios_leaderboard");
        scene.ios_acheieve = blank<Sprite>("ios_acheieve");
        scene.aos_leaderboard = blank<Sprite>("aos_leaderboard");
        scene.aos_acheieve = blank<Sprite>("aos_acheieve");

        GameObject camera = make("Main Camera", null, typeof(Camera));
        // The MainCamera tag is what Camera.main looks up, and screenPoint depends on it.
        camera.tag = "MainCamera";
        // A 720x1280 screen at 100 pixels a unit.
        camera.GetComponent<Camera>().orthographicSize = 6.4f;
        camera.transform.position = new Vector3(0f, 0f, -10f);

        GameObject gameLayer = make("GameLayer", null);
        make("Walls", gameLayer.transform, typeof(Walls)).GetComponent<Walls>().Wall = wall;
        make("Cloud", gameLayer.transform, typeof(Cloud)).transform.position = new Vector3(0f, 3f);
        GameObject deadline = make("Deadline", gameLayer.transform, typeof(Collider2D));
        deadline.tag = "Deadline";
        // At -6.4, exactly the bottom edge of the view, since the camera is at 0 with size 6.4.
        deadline.transform.position = new Vector3(0f, -6.4f);

        GameObject ninja = make("Ninja", null, typeof(Ninja), typeof(Animator), typeof(Rigidbody2D), typeof(Collider2D));
        ninja.tag = "Ninja";
        // The same value seeds the ninja's position and land's floor.
        m_groundY = -3.5f;
        ninja.transform.position = new Vector3(0f, m_groundY);
        make("Dust", ninja.transform);
        foreach (string sound in new string[] { "JumpSound", "DoubleJumpSound", "DyingSound", "HitSound", "FloorSound" })
        {
            make(sound, ninja.transform, typeof(AudioSource));
        }
        ninja.GetComponent<Ninja>().Follower = follower;
        ninja.GetComponent<Ninja>().m_explosion = explosion;

        GameObject floor = make("Floor", null, typeof(Collider2D));
        floor.tag = "Floor";
        make("bg_object01", floor.transform).transform.localPosition = new Vector3(0f, -3.97f);

        make("UITitle", null, typeof(UITweener));
        GameObject start = make("UIStart", null);
        make("LabelChoco", make("BtChoco", start.transform).transform, typeof(UILabel));
        Transform labels = make("Labels", start.transform).transform;
        foreach (string label in new string[] { "LabelBestScoreNum", "LabelScoreNum", "LabelRankNum" })
        {
            make(label, labels, typeof(UILabel));
        }
        GameObject bottom = make("UIBottom", null, typeof(UITweener));
        make("BtLeaderboard", bottom.transform, typeof(UI2DSprite));
        make("BtAchivement", bottom.transform, typeof(UI2DSprite));
        make("LabelTime", make("BtGiftBox", bottom.transform).transform, typeof(UILabel));
        make("Bubble", make("BtShopNinja", bottom.transform, typeof(BubbleIcon)).transform);

        GameObject game = make("UIGame", null);
        make("BtJump", game.transform, typeof(TouchAllObject));
        // Placed at (3, 5.9) so that "tap PauseButton" presses near the top right corner, at (660,
        // 1230).
        GameObject pause = make("PauseButton", game.transform, typeof(TouchColliderObject), typeof(BoxCollider));
        pause.transform.position = new Vector3(3f, 5.9f);
        pause.GetComponent<TouchColliderObject>().m_camera = camera.GetComponent<Camera>();
        GameObject inGame = make("UIInGame", null);
        foreach (string label in new string[] { "Rank", "Best", "CurrentFloor" })
        {
            make(label, inGame.transform, typeof(UILabel));
        }

        // The UITweener lets Show print this panel's direction.
        GameObject result = make("UIResult", null, typeof(UITweener), typeof(UIResult));
        make("Score", result.transform, typeof(UILabel));
        make("NewBest", result.transform, typeof(UILabel));
        make("BtContinue", result.transform);
        make("UIReward", null);
        make("GiftCoin", make("UIGift", null, typeof(UIGift)).transform, typeof(UILabel));
        make("BtBack", make("UIShop", null, typeof(ShopUI)).transform);
        GameObject shopNinja = make("UIShopNinja", null);
        for (int ninjaId = 1; ninjaId <= 40; ++ninjaId)
        {
            // Names run from ShopNinja01 to ShopNinja40; ShopItemNinja looks up the Price and
            // Selected children made next.
            GameObject item = make("ShopNinja" + ninjaId.ToString("00"), shopNinja.transform, typeof(ShopItemNinja));
            item.GetComponent<ShopItemNinja>().NinjaId = ninjaId;
            make("Price", item.transform, typeof(UILabel));
            make("Selected", item.transform);
        }
        // A second LabelChoco, besides the one under BtChoco; Find on this name settles by
        // distance to the ninja, then by order.
        make("LabelChoco", shopNinja.transform, typeof(UILabel), typeof(LabelChoco));

        make("PopUpPause", null);
        make("PopUpExit", null);
        GameObject option = make("PopUpOption", null);
        make("Label", make("BtSound", option.transform).transform, typeof(UILabel));
        scene.m_popupList = make("Language", option.transform, typeof(UIPopupList)).GetComponent<UIPopupList>();
        scene.m_popupList.items.AddRange(m_kLanguages);
        // Wired so that the select command reaches GameScene.OnLanguageValueChange.
        scene.m_popupList.onChange = scene.OnLanguageValueChange;
        make("PopUpBuy", null);
        make("UIHowTo", null);
        // A second object named "Label", besides the one under BtSound, so Find's tie rule applies
        // to it too.
        make("Label", make("PauseTimer", null, typeof(PauseTimer)).transform, typeof(UILabel));
        scene.m_objNotReady = make("NotReady", null, typeof(UILabel));
    }
}
