using UnityEngine;

// Game Manager Implementation
public class GameManager
{
    /// <summary>
    /// Created on first access to Instance. The private constructor keeps it the only instance.
    /// </summary>
    private static GameManager instance;

    public bool GameInitialized;

    /// <summary>
    /// Remaining objectives of the current level
    /// </summary>
    public int Objectives;

    /// <summary>
    /// Currently loaded level
    /// </summary>
    public int CurrentLevel = 1;

    /// <summary>
    /// Current Player (Only in Turnbased Mode)
    /// </summary>
    public int CurrentPlayer = 1;

    /// <summary>
    /// Next scene to load
    /// </summary>
    public Scenes NextSceneToLoad;

    /// <summary>
    /// Current Game State (GamePlaying, GameLoosing, GameWon, GamePaused, GameResumed)
    /// </summary>
    public GameState CurrentGameState;

    /// <summary>
    /// Internal Storage of GDK_GameController
    /// </summary>
    private GDK_GameController GC;

    /// <summary>
    /// This field defines what game mode the user is currently in
    /// </summary>
    public GameMode CurrentGameMode;

    public bool FirstLaunch = true;

    public Scenes SessionStartScene = Scenes.GamePlay;

    private GameManager()
    {
        // Do nothing in this block (Pure Singleton Declaration)
    }

    public static GameManager Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new GameManager();
            }

            return instance;
        }
    }

    // Initializes save data once
    public void InitializeGame()
    {
        // This guard keeps later calls from replacing SaveData.Instance and discarding data that
        // was already loaded.
        if (!GameInitialized)
        {
            SaveData.Instance = new SaveData();
            GDK_SaveLoad.LoadProgress();
            GameInitialized = true;
        }
    }

    /// <summary>
    /// Initializes the Game Controller only
    /// </summary>
    public void InitializeGC()
    {
        // This needs a GameObject tagged GameController that carries GDK_GameController, and it
        // must run before ObjectiveComplete, GameLoose or SwitchPlayer, which all use GC.
        GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GDK_GameController>();
    }

    /// <summary>
    /// This function serves as a central point loosing or completing the game
    /// (this function should not be called as a mere placed call, try using a bool state if it can be called multiple times)
    /// </summary>
    public void ObjectiveComplete()
    {
        // The decrement stops at zero. The check below therefore always holds, and every call
        // reaches CheckLevelStatus, even when no objectives remain.
        if (Objectives > 0)
            --Objectives;

        if (Objectives >= 0)
        {
            // Actual Broadcast is sent to GDK Controller
            GC.CheckLevelStatus();
        }
    }

    /// <summary>
    /// This function serves as a central point loosing or completing the game
    /// (this function should not be called as a mere placed call, try using a bool state if it can be called multiple times)
    /// </summary>
    public void GameLoose(int reasonIndex = 0)
    {
        // A loss is forwarded once. Until the state is set to something else elsewhere, further
        // calls only log a warning.
        if (!instance.CurrentGameState.Equals(GameState.GameLoose))
        {
            instance.CurrentGameState = GameState.GameLoose;
            GC.CheckLevelStatus(reasonIndex);
        }
        else
            Debug.LogWarning("Game loose is being called multiple times !");
    }

    public void SwitchPlayer(int index, bool active)
    {
        GC.SwitchPlayer(index, active);
    }

    //Timer Functions
    public void PauseTimer()
    {
        // Only the state changes here. Time.timeScale is left as it is.
        CurrentGameState = GameState.GamePaused;
    }

    public void ResumeTimer()
    {
        CurrentGameState = GameState.GameResumed;
    }

    // Check if sfx controller is available (sounds !)
    public bool IsSFXControllerAvailable()
    {
        if(GDK_SFXController.Instance)
        {
            return true;
        }
        return false;
    }
}
