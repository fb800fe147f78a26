using UnityEngine;
using UnityEngine.UI;

// The level's controller, on the object tagged GameController; GameManager forwards to it
public class GDK_GameController : MonoBehaviour
{
    public GameObject LevelCompletePanel;
    public GameObject LevelFailedPanel;
    public Text FailReasonText;
    public string[] FailReasons;
    public GameObject[] PlayerTurns;

    void Awake()
    {
        GameManager.Instance.InitializeGame();
        GameManager.Instance.InitializeGC();
    }

    // The level is won when no objectives remain
    public void CheckLevelStatus()
    {
        if (GameManager.Instance.Objectives == 0)
        {
            GameManager.Instance.CurrentGameState = GameState.GameWin;
            AdsManager.LevelCompletedEvent(GameManager.Instance.CurrentLevel);
            LevelCompletePanel.SetActive(true);
        }
    }

    // The level is lost, for the reason that reasonIndex picks
    public void CheckLevelStatus(int reasonIndex)
    {
        AdsManager.LevelFailedEvent(GameManager.Instance.CurrentLevel);
        FailReasonText.text = FailReasons[reasonIndex];
        LevelFailedPanel.SetActive(true);
    }

    public void SwitchPlayer(int index, bool active)
    {
        PlayerTurns[index].SetActive(active);
        if (active)
        {
            GameManager.Instance.CurrentPlayer = index;
        }
    }
}
