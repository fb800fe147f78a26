// The start: does the Unity host's part and no more. It builds the GamePlay scene as a designer sets it up,
// runs the host loop of stubs/ and turns typed lines into touches and physics contacts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using BrireLio.EasyMonetizer;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
    // Prefabs lie under this inactive holder, so that their scripts run only in their clones
    static Transform prefabs;

    public static void Main()
    {
        Start();
        Console.WriteLine("commands: tap NAME, drag DX DY, hit A B, out A, blast A, wait SECONDS, show");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Start()
    {
        SceneManager.Builder = Build;
        SceneManager.LoadScene("GamePlay");
        Host.Run(0.1f);
    }

    public static void Command(string line)
    {
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            if (w.Length == 0) return;
            else if (w[0] == "show" && w.Length == 1) Show();
            else if (w[0] == "wait" && w.Length == 2) Host.Run(Number(w[1]));
            else if (w[0] == "tap" && w.Length == 2) Tap(w[1]);
            else if (w[0] == "drag" && w.Length == 3) Drag(Number(w[1]), Number(w[2]));
            else if (w[0] == "hit" && w.Length == 3) Hit(TopNamed(w[1]), TopNamed(w[2]));
            else if (w[0] == "out" && w.Length == 2) Touch(TopNamed(w[1]), GameObject.FindGameObjectWithTag("Out"));
            else if (w[0] == "blast" && w.Length == 2) Blast(TopNamed(w[1]));
            else throw new FormatException();
        }
        catch (FormatException)
        {
            Console.WriteLine("cannot read: " + line);
        }
        catch (ArgumentException e)
        {
            Console.WriteLine(e.Message);
        }
    }

    static float Number(string s)
    {
        return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    // Objects that share a name are told apart by their order: NAME#1, NAME#2, ...
    static IEnumerable<KeyValuePair<string, T>> Named<T>(IEnumerable<T> all) where T : Component
    {
        foreach (IGrouping<string, T> same in all.Where(c => !InPrefab(c.transform)).GroupBy(c => c.name))
        {
            int n = 0;
            foreach (T c in same)
            {
                yield return new KeyValuePair<string, T>(same.Count() == 1 ? same.Key : same.Key + "#" + ++n, c);
            }
        }
    }

    static IEnumerable<KeyValuePair<string, T>> Shown<T>() where T : Component
    {
        return Named(Object.FindObjectsOfType<T>(true)).Where(c => c.Value.gameObject.activeInHierarchy);
    }

    static bool InPrefab(Transform t)
    {
        return t != null && (t == prefabs || InPrefab(t.parent));
    }

    static void Show()
    {
        foreach (KeyValuePair<string, Text> t in Shown<Text>())
        {
            Console.WriteLine("text " + t.Key + ": " + t.Value.text);
        }
        foreach (KeyValuePair<string, Button> b in Shown<Button>())
        {
            Console.WriteLine("button " + b.Key + (b.Value.interactable ? "" : " (off)"));
        }
        foreach (RB_Collision top in Object.FindObjectsOfType<RB_Collision>())
        {
            Console.WriteLine("top " + top.name + " at " + top.transform.position);
        }
    }

    static void Tap(string name)
    {
        Button button = Shown<Button>().Where(b => string.Equals(b.Key, name, StringComparison.OrdinalIgnoreCase)).Select(b => b.Value).FirstOrDefault();
        if (button == null) throw new ArgumentException("no button " + name + " is shown");
        if (!button.interactable) throw new ArgumentException("button " + name + " is off");
        button.onClick.Invoke();
    }

    // A drag across the drag surface by that screen offset
    static void Drag(float dx, float dy)
    {
        PlayerEvent surface = Object.FindObjectOfType<PlayerEvent>();
        if (surface == null) throw new ArgumentException("no drag surface is shown");
        PointerEventData data = new PointerEventData { pointerEnter = surface.gameObject, position = new Vector2(0f, 0f) };
        surface.OnPointerDown(data);
        surface.OnBeginDrag(data);
        data.position = new Vector2(dx, dy);
        surface.OnDrag(data);
        surface.OnEndDrag(data);
        surface.OnPointerUp(data);
    }

    static GameObject TopNamed(string name)
    {
        RB_Collision top = Object.FindObjectsOfType<RB_Collision>().FirstOrDefault(t => string.Equals(t.name, name, StringComparison.OrdinalIgnoreCase));
        if (top == null) throw new ArgumentException("no top " + name + " is in play");
        return top.gameObject;
    }

    static void Hit(GameObject a, GameObject b)
    {
        Touch(a, b);
        Touch(b, a);
    }

    // The physics engine's report of a contact: a touches other, halfway between them
    static void Touch(GameObject a, GameObject other)
    {
        Vector3 point = (a.transform.position + other.transform.position) * 0.5f;
        a.SendMessage("OnCollisionEnter", new Collision { gameObject = other, contacts = new[] { new ContactPoint { point = point } } });
    }

    static void Blast(GameObject top)
    {
        ExplosionManager bomb = Object.FindObjectOfType<ExplosionManager>();
        if (!bomb.sphereCol.enabled) throw new ArgumentException("the bomb's sphere is off");
        bomb.gameObject.SendMessage("OnTriggerEnter", top.GetComponent<Collider>());
    }

    // The scene, as the designer set it up in the editor
    static void Build(string scene)
    {
        prefabs = Make("Prefabs", null).transform;
        prefabs.gameObject.SetActive(false);

        GDK_GameController controller = Make("GameController", null, typeof(GDK_GameController)).GetComponent<GDK_GameController>();
        controller.gameObject.tag = "GameController";
        controller.LevelCompletePanel = Panel("LevelComplete", controller.transform, "LEVEL COMPLETE");
        controller.FailReasonText = Label("LevelFailed", controller.transform, "");
        controller.LevelFailedPanel = Panel("LevelFailed", controller.transform, null, controller.FailReasonText.gameObject);
        controller.FailReasons = new[] { "OUT OF MOVES", "OUT OF TIME" };
        controller.PlayerTurns = new[] { Panel("Player1Turn", controller.transform, "PLAYER 1"), Panel("Player2Turn", controller.transform, "PLAYER 2") };
        Make("EasyMonetizer", null, typeof(EasyMonetizer));
        GDK_SFXController sfx = Make("SFXController", null, typeof(AudioSource), typeof(GDK_SFXController)).GetComponent<GDK_SFXController>();
        sfx.Source = sfx.GetComponent<AudioSource>();
        sfx.Clips = Enum.GetNames(typeof(SoundType)).Select(n => new AudioClip { name = n }).ToArray();

        GameObject table = Make("Table", null, typeof(Renderer));
        Make("Edge", table.transform).tag = "Out";
        CameraFollow follow = Make("CameraRig", null, typeof(CameraFollow)).GetComponent<CameraFollow>();
        follow.DefaultTarget = table.transform;
        follow.targetOffset = new Vector3(0f, -20f, 12f);
        follow.transform.position = table.transform.position - follow.targetOffset;
        Make("Main Camera", follow.transform, typeof(Camera)).tag = "MainCamera";

        RB_AIManager manager = Make("AIManager", null, typeof(RB_AIManager)).GetComponent<RB_AIManager>();
        manager.AICount = 3;
        GameObject ai = Top("AI", prefabs, typeof(RB_AI));
        manager.AIPrefabs = new[] { ai, ai, ai };
        manager.AISpawns = new[] { Spot(-8f, -8f), Spot(8f, -8f), Spot(8f, 8f), Spot(-8f, 8f) };
        manager.DummyNames = new[] { "Ace", "Blaze", "Comet", "Drift", "Echo", "Flash" };

        GameObject play = Make("GamePlayCanvas", null, typeof(RectTransform));
        manager.GPCanvas = play;
        manager.CountDown = Label("CountDown", play.transform, "");
        manager.Counter = Panel("Counter", play.transform, null, manager.CountDown.gameObject);
        manager.LogText = Label("Log", play.transform, "");
        manager.Log = Panel("Log", play.transform, null, manager.LogText.gameObject);
        manager.PocketsText = Label("Kills", play.transform, "0");
        manager.BallsLeft = Label("BallsLeft", play.transform, "0");
        PlayerEvent surface = Make("DragSurface", play.transform, typeof(RectTransform), typeof(PlayerEvent)).GetComponent<PlayerEvent>();

        GameObject complete = Make("GameComplete", null, typeof(RectTransform));
        manager.GameComplete = complete;
        manager.KillsFinal = Label("KillsFinal", complete.transform, "");
        manager.RewardCoins = Label("RewardCoins", complete.transform, "");
        manager.GameLooseText = Label("GameLoose", complete.transform, "");
        manager.GameLooseObj = Panel("GameLoose", complete.transform, null, manager.GameLooseText.gameObject);
        manager.GameWinObj = Panel("GameWin", complete.transform, "YOU WIN");
        manager.DoubleCoins = Button("DoubleCoins", complete.transform, manager.SHowRewardedVideo).gameObject;
        Button("Restart", complete.transform, manager.LoadCurrentLevel);

        ExplosionManager bomb = Make("Bomb", null, typeof(AudioSource), typeof(SphereCollider), typeof(ExplosionManager)).GetComponent<ExplosionManager>();
        bomb.GetComponent<SphereCollider>().enabled = false;
        bomb.Explosion = bomb.transform;
        bomb.Crosshair = Label("Crosshair", bomb.transform, "(+)").gameObject;
        bomb.ExplosionEffect = Panel("Blast", bomb.transform, "BOOM");
        bomb.WarningObj = Label("Warning", play.transform, "BOMB INCOMING").gameObject;
        bomb.BlastSound = new AudioClip { name = "Blast" };

        GameObject menu = Make("MainMenu", null, typeof(RectTransform), typeof(GDK_MainMenu));
        manager.MMCanvas = menu;
        menu.GetComponent<GDK_MainMenu>().CoinsText = Label("Coins", menu.transform, "");
        PlayerSelector tops = Make("TopShop", menu.transform, typeof(RectTransform), typeof(PlayerSelector)).GetComponent<PlayerSelector>();
        tops.TopParent = tops.transform;
        tops.TopPrefab = ShopItem("Top", prefabs);
        tops.Tops = Items(0, 500, 1000);
        tops.PlayerPrefabs = tops.Tops.Select(t => Top("YOU", null, typeof(RB_Player))).ToArray();
        foreach (GameObject top in tops.PlayerPrefabs)
        {
            top.GetComponent<RB_Player>().p_event = surface;
            top.SetActive(false);
        }
        TableSelector tables = Make("TableShop", menu.transform, typeof(RectTransform), typeof(TableSelector)).GetComponent<TableSelector>();
        tables.TableParent = tables.transform;
        tables.TablePrefab = ShopItem("Table", prefabs);
        tables.Tables = Items(0, 300);
        tables.Arena = table.GetComponent<Renderer>();
        Button playButton = Button("Play", menu.transform, tops.InitializePlayer, manager.StartMatch);

        GameTutorial tutorial = Make("Tutorial", menu.transform, typeof(GameTutorial)).GetComponent<GameTutorial>();
        Set(tutorial, "TimeScale", 1f);
        Set(tutorial, "TutorialPanel", Make("TutorialPanel", menu.transform, typeof(RectTransform)));
        Set(tutorial, "Instructions", new List<GameTutorial.Tutorial> {
            Instruction(menu.transform, "Step1", "BUY OR PICK A TOP", tops.transform),
            Instruction(menu.transform, "Step2", "PRESS PLAY", playButton.transform) });

        play.SetActive(false);
        complete.SetActive(false);
        bomb.WarningObj.SetActive(false);
    }

    static GameObject Make(string name, Transform parent, params Type[] types)
    {
        GameObject obj = new GameObject(name, types);
        obj.transform.SetParent(parent);
        return obj;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text label = Make(name, parent, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    // A hidden object: a label of its own, or the one given
    static GameObject Panel(string name, Transform parent, string text, GameObject obj = null)
    {
        obj = obj ?? Label(name, parent, text).gameObject;
        obj.SetActive(false);
        return obj;
    }

    static Button Button(string name, Transform parent, params UnityAction[] calls)
    {
        Button button = Make(name, parent, typeof(RectTransform), typeof(Button)).GetComponent<Button>();
        foreach (UnityAction call in calls) button.onClick.AddListener(call);
        return button;
    }

    static Transform Spot(float x, float z)
    {
        Transform spot = Make("Spawn", null).transform;
        spot.position = new Vector3(x, 0f, z);
        return spot;
    }

    static GameObject Top(string name, Transform parent, Type kind)
    {
        GameObject top = Make(name, parent, kind, typeof(Rigidbody), typeof(AudioSource), typeof(SphereCollider));
        top.tag = "RB";
        RB_Collision collision = top.GetComponent<RB_Collision>();
        collision.CollisionSounds = new[] { new AudioClip { name = "Clash" } };
        collision.PocketSound = new AudioClip { name = "Pocket" };
        Set(collision, "BallObject", Make("Ball", top.transform).transform);
        return top;
    }

    static GameObject ShopItem(string kind, Transform parent)
    {
        Table item = Make(kind + "Item", parent, typeof(RectTransform), typeof(Table)).GetComponent<Table>();
        item.Property = new TableProperties();
        item.PriceText = Label(kind + "PriceText", item.transform, "");
        item.TableIcon = Make(kind + "Icon", item.transform, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        item.PriceButton = Button(kind + "Price", item.transform, item.PurchaseTable).gameObject;
        item.HighlightState = Label(kind + "Selected", item.transform, "SELECTED").gameObject;
        item.TableButton = Button(kind + "Button", item.transform, item.SelectTable);
        return item.gameObject;
    }

    static TableProperties[] Items(params int[] prices)
    {
        return prices.Select(p => new TableProperties { Price = p, Image = new Sprite(), TableTexture = new Texture() }).ToArray();
    }

    static GameTutorial.Tutorial Instruction(Transform parent, string name, string text, Transform target)
    {
        Text panel = Label(name, parent, text);
        Button(name + "Next", panel.transform);
        return new GameTutorial.Tutorial { Instruction = panel.gameObject, TargetObject = target };
    }

    // Sets a field as the inspector does, then runs its OnValueChanged method
    static void Set(object target, string field, object value)
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        FieldInfo f = target.GetType().GetField(field, Any);
        f.SetValue(target, value);
        OnValueChangedAttribute changed = f.GetCustomAttribute<OnValueChangedAttribute>();
        if (changed != null) target.GetType().GetMethod(changed.MethodName, Any).Invoke(target, null);
    }
}
