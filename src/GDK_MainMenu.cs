using UnityEngine;
using UnityEngine.UI;

public class GDK_MainMenu : MonoBehaviour
{
    public Text CoinsText;

    void Start()
    {
        SetCoins();
    }

    public void SetCoins()
    {
        CoinsText.text = SaveData.Instance.Coins.ToString();
    }
}
