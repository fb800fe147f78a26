/*
 * Singleton that runs a match. StartMatch shuffles names, switches to the gameplay canvas and
 * starts a countdown, during which AIs are spawned one by one and the explosion cycle begins; one
 * second after GO every registered top is released to move. RB_AIs holds the player and the live
 * AIs, so the balls-left text shows its count minus one, and removing an AI that leaves one entry
 * ends the match as a win. Win and lose compute a coin reward from Pockets, add it to the save and
 * show the results panel; a completed rewarded video adds the same reward again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RB_AIManager : MonoBehaviour {
    public GameState CurrentState;
    
    //UI Controllers;
    public GameObject Counter;
    public Text CountDown;
    public Text PocketsText;
    public Text BallsLeft;

    //Construct;
    public GameObject Log;
    public Text LogText;
    public GameObject MMCanvas;
    public GameObject GPCanvas;
    public GameObject GameComplete;
    public Text KillsFinal;
    public Text RewardCoins;
    public GameObject GameLooseObj;
    public GameObject GameWinObj;
    public Text GameLooseText;
    //Ai Prop;
    public int AICount;
    public GameObject[] AIPrefabs;
    public GameObject[] AIPrefabs2;
    public Transform[] AISpawns;
    public List<string> ShuffledNames = new List<string>();
    public string[] DummyNames;
    private bool StartLoadNextScene;

    //Reward Rel;
    public GameObject DoubleCoins;
    public int Pockets;
    public int Reward;

    public List<RB_Collision> RB_AIs = new List<RB_Collision>();

    private static RB_AIManager _instance;

    public static RB_AIManager Instance {
        get {
            return _instance;
        }
        private set {
            _instance = value;
        }
    }

    //Awake;
    void Awake() {
        // A second instance destroys its own object, so Instance keeps the first one.
        if (_instance != null) {
            DestroyImmediate(this.gameObject);
            return;
        } 
        Instance = this;
    }

    //Get Random Names for player;
    void GetRandomNames() {
        if (ShuffledNames.Count > 0) {
            ShuffledNames.Clear();
            ShuffledNames.TrimExcess();
        }
        // Popping the shuffled stack until empty leaves ShuffledNames in random order, in upper
        // case.
        Stack<string> deck = CreateShuffledDeck(DummyNames);
        while (deck.Count > 0) {
            string name = deck.Pop();
            ShuffledNames.Add(name.ToUpper());
        }
    }

    void RewardedVideoCompleted()
    {
        Debug.Log("Rewarded video call back Received. You can give your rewards here !");
        // Coins already received Reward when the match ended; adding it again and doubling the
        // shown figure makes the total twice as much, e.g. 290 shows as 580.
        SaveData.Instance.Coins += Reward;
        Reward = Reward * 2;
        RewardCoins.text = Reward.ToString();
        GDK_SaveLoad.SaveProgress();
    }

    //Start Match Event;
    public void StartMatch() {
        GetRandomNames();
        CurrentState = GameState.None;
        MMCanvas.SetActive(false);
        GPCanvas.SetActive(true);
        StartCoroutine(StartSpawner());
        // The double-coins offer is shown only if a rewarded video can play right now.
        if (BrireLio.EasyMonetizer.EasyMonetizer.Instance.IsRewardedVideoAvailable())
        {
            DoubleCoins.SetActive(true);
        }
        else
        {
            DoubleCoins.SetActive(false);
        }
    }

    public void SHowRewardedVideo()
    {
        DoubleCoins.SetActive(false);
        BrireLio.EasyMonetizer.EasyMonetizer.Instance.ShowRewardedVideoAd();
    }

    private void OnEnable()
    {
        // Subscribed in OnEnable and removed in OnDisable, so a disabled or destroyed manager gets
        // no callback.
        BrireLio.EasyMonetizer.EasyMonetizer.OnRewardedVideoCompleted += RewardedVideoCompleted;
    }

    private void OnDisable()
    {
        BrireLio.EasyMonetizer.EasyMonetizer.OnRewardedVideoCompleted -= RewardedVideoCompleted;
    }

    //Start Spawner;

    IEnumerator StartSpawner() {
        Counter.SetActive(true);
        Log.SetActive(true);
        CountDown.text = "3";
        yield return new WaitForSeconds(1f);
        // Spawning starts at 1 s and runs in parallel with the rest of the countdown.
        StartCoroutine(Spawner());
        CountDown.text = "2";
        FindObjectOfType<ExplosionManager>().InitExplosion();
        yield return new WaitForSeconds(1f);
        CountDown.text = "1";
        yield return new WaitForSeconds(1f);
        CountDown.text = "GO";
        yield return new WaitForSeconds(1f);
        Counter.SetActive(false);

        yield return new WaitForSeconds(1f);
        // Released at 5 s; only tops registered by then are switched on by this loop.
        for (int i = 0; i < RB_AIs.Count; i++) {
            RB_AIs[i].ResumeAutoMove();
        }
        Log.SetActive(false);
    }

    //Spawner;
    IEnumerator Spawner() {
        bool target_type = Random.value > 0.5f;
        // AICount must not exceed the lengths of AIPrefabs, AISpawns or ShuffledNames, which are
        // all indexed by i; with 0.2 to 0.5 s after each spawn, 5 AIs take 1 to 2.5 s.
        for (int i = 0; i < AICount; i++) {
            GameObject obj = Instantiate(AIPrefabs[i], AISpawns[i].position, AISpawns[i].rotation);
            // This name later appears as the killer in the lose message, through RB_Collision's
            // LastCollidedObject.
            obj.name = ShuffledNames[i];
            LogText.text = "<color=red>" + obj.name + "</color> JOINED (" + (i + 1) + "/" + AICount + ")";
            float randWait = Random.Range(0.2f, 0.5f);
            yield return new WaitForSeconds(randWait);
        }
        LogText.text = "<color=red>LOBBY FULL !</color>";
    }

    //Add Game Object To AI holder;
    public void AddToAI(RB_Collision ai) {
        RB_AIs.Add(ai);
        // Minus one leaves out the player, e.g. the player plus 5 AIs shows 5.
        BallsLeft.text = (RB_AIs.Count - 1).ToString();
    }

    //Remove Game Object from AI holder;
    public void RemoveFromAI(RB_Collision ai, bool isPlayer = false) {
        RB_AIs.Remove(ai);
        BallsLeft.text = (RB_AIs.Count - 1).ToString();
        // Removing the player never triggers a win.
        if (!isPlayer) {
            if (RB_AIs.Count == 1) {
                GameWin();
            }
        }
    }

    //Add to Pocket Counter;
    public void AddToPocket() {
        Pockets++;
        PocketsText.text = Pockets.ToString();
    }

    //Game Lose Event;
    public void GameLose(string killer) {
        AdsManager.ShowAdvertisement(1, "GamePlay");
        KillsFinal.text = "KILLS : " + Pockets.ToString();
        Reward = 0;
        // 30 coins per knock-out, e.g. 3 gives 90; Reward is 0 when there were none, which hides
        // the double-coins offer.
        Reward = Pockets * 30;
        if (Reward == 0) {
            DoubleCoins.SetActive(false);
        }
        RewardCoins.text = Reward.ToString();
        SaveData.Instance.Coins += Reward;
        GDK_SaveLoad.SaveProgress();
        // The camera returns to its default target, since the player's top is being destroyed.
        FindObjectOfType<CameraFollow>().SwitchDefault();
        CurrentState = GameState.GameLoose;
        GameComplete.SetActive(true);
        GameLooseObj.SetActive(true);
        // An empty killer name means the player went out without having hit another top.
        if (killer != string.Empty)
        {
            GameLooseText.text = "YOU WERE KNOCKED OUT BY <color=red>" + killer + "</color>";
        }
        else
        {
            GameLooseText.text = "YOU KNOCKED YOURSELF OUT";
        }
    }

    //Game Win Event;
    public void GameWin() {
        AdsManager.ShowAdvertisement(1, "GamePlay");
        KillsFinal.text = "KILLS : " + Pockets.ToString();
        CurrentState = GameState.GameWin;
        Reward = 0;
        // A win adds 200 to the per-kill bonus, e.g. 3 kills give 290.
        Reward = 200 + (Pockets * 30);
        if (Reward == 0) {
            DoubleCoins.SetActive(false);
        }
        RewardCoins.text = Reward.ToString();
        SaveData.Instance.Coins += Reward;
        GDK_SaveLoad.SaveProgress();
        GameComplete.SetActive(true);
        GameWinObj.SetActive(true);
    }

    //Load Current Level;
    public void LoadCurrentLevel() {
        // The flag stops repeat taps from starting a second reload.
        if (!StartLoadNextScene) {
            Time.timeScale = 1f;
            ButtonPressedSFX();
            StartLoadNextScene = true;
            // Reloads the active scene between a fade in and a fade out, both using the configured
            // fade duration.
            Fader.Instance.FadeIn(GDKSettings.GetFadeDuration()).LoadLevel(SceneManager.GetActiveScene().name).FadeOut(GDKSettings.GetFadeDuration());
        }
    }

    //Button Pressed SFX;
    public void ButtonPressedSFX()
    {
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed);
        }
    }

    //Purchase Item SFX;
    public void TablePurchasedSFX()
    {
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.VirtualItemPurchased);
        }
    }

    static Stack<T> CreateShuffledDeck<T>(IEnumerable<T> values) {
        // Repeatedly draws a random remaining element and pushes it, so the stack holds a random
        // permutation; e.g. from [A, B, C], drawing B, then A, then C pushes B, A, C, and popping
        // yields C, A, B.
        System.Random rng = new System.Random();
        List<T> valueList = new List<T>(values);
        Stack<T> stack = new Stack<T>();
        while (valueList.Count > 0) {
            int index = rng.Next(0, valueList.Count);
            T value = valueList[index];
            valueList.RemoveAt(index);
            stack.Push(value);
        }
        return stack;
    }
}
