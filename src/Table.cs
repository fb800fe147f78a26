/*
 * Shop button for either a table or a top, shared by TableSelector and PlayerSelector. Whichever
 * selector SetProperties receives decides whether CurrentPlayer and isPlayerUnlocked or CurrentTop
 * and isTopUnlocked are used. SetProperties copies the price and image, highlights and applies the
 * saved choice, and CheckPrice shows the price button for locked items, enabled only when coins
 * cover the price. Selecting clears every highlight through the owning selector before
 * highlighting this one, and purchasing deducts coins, unlocks, selects and saves.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable so that each entry's price and images can be set in the inspector.
/// </summary>
[System.Serializable]
public class TableProperties
{
    public int Price;
    public Sprite Image;
    public Texture TableTexture;
}

public class Table : MonoBehaviour {
    public TableProperties Property;
    private TableSelector selector;
    private PlayerSelector playerSelector;
    public bool CanBuy;
    public Text PriceText;
    public Image TableIcon;
    public GameObject PriceButton;
    public int TableIndex;
    public GameObject HighlightState;
    public Button TableButton;

    public void SetProperties(TableProperties prop, int index, TableSelector ts = null, PlayerSelector ps = null)
    {
        selector = ts;
        playerSelector = ps;
        TableIndex = index;
        Property.Image = prop.Image;
        Property.Price = prop.Price;
        PriceText.text = Property.Price.ToString();
        TableIcon.sprite = Property.Image;

        // A non-null TableSelector selects the table branch; otherwise the top branch runs, which
        // needs a PlayerSelector.
        if (selector != null)
        {
            if (SaveData.Instance.CurrentPlayer == index)
            {
                HighlightState.SetActive(true);
                // Applying the saved choice here shows it as soon as the buttons are built.
                selector.SetPlayerTable(index);
            }
            else
            {
                HighlightState.SetActive(false);
            }
        }
        else
        {
            if (SaveData.Instance.CurrentTop == index)
            {
                HighlightState.SetActive(true);
                playerSelector.SetPlayerTop(index);
            }
            else
            {
                HighlightState.SetActive(false);
            }
        }
        CheckPrice();
    }

    void OnEnable()
    {
        // Rechecks each time the button is shown, so coin changes since setup update the price
        // button.
        CheckPrice();
    }

    void CheckPrice()
    {
        if(selector != null)
        {
            // Unlocked or free items need no purchase; TableIndex must lie within the unlock list.
            if (SaveData.Instance.isPlayerUnlocked[TableIndex] || Property.Price == 0)
            {
                PriceButton.SetActive(false);
                TableButton.interactable = true;
            }
            else
            {
                PriceButton.SetActive(true);
                CanBuy = true;
                // E.g. a price of 500 with 300 coins leaves the price button disabled, while 500
                // coins or more enables it.
                if (SaveData.Instance.Coins < Property.Price)
                {
                    PriceButton.GetComponent<Button>().interactable = false;
                }

                if (SaveData.Instance.Coins < Property.Price)
                {
                    PriceButton.GetComponent<Button>().interactable = false;
                }
                else
                {
                    PriceButton.GetComponent<Button>().interactable = true;
                }
                // Locked items cannot be selected until they are bought.
                TableButton.interactable = false;
            }
        }
        else
        {
            if (SaveData.Instance.isTopUnlocked[TableIndex] || Property.Price == 0)
            {
                PriceButton.SetActive(false);
                TableButton.interactable = true;
            }
            else
            {
                PriceButton.SetActive(true);
                CanBuy = true;
                if (SaveData.Instance.Coins < Property.Price)
                {
                    PriceButton.GetComponent<Button>().interactable = false;
                }

                if (SaveData.Instance.Coins < Property.Price)
                {
                    PriceButton.GetComponent<Button>().interactable = false;
                }
                else
                {
                    PriceButton.GetComponent<Button>().interactable = true;
                }
                TableButton.interactable = false;
            }
        }
    }

    public void SelectTable()
    {
        if (selector != null) 
        {
            // Clears every button's highlight before this one is highlighted, leaving one
            // highlighted per selector.
            selector.ResetHighlight();
            selector.SetPlayerTable(TableIndex);
            SaveData.Instance.CurrentPlayer = TableIndex;
        }
        else
        {
            playerSelector.ResetHighlightTop();
            playerSelector.SetPlayerTop(TableIndex);
            SaveData.Instance.CurrentTop = TableIndex;
        }
        HighlightState.SetActive(true);
        GDK_SaveLoad.SaveProgress();
    }

    public void ResetButton()
    {
        HighlightState.SetActive(false);
        // Refreshes buy availability after coins have changed, e.g. after another purchase.
        if (SaveData.Instance.Coins < Property.Price) {
            PriceButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            PriceButton.GetComponent<Button>().interactable = true;
        }
    }

    public void PurchaseTable()
    {
        RB_AIManager.Instance.TablePurchasedSFX();
        // There is no coin check here; the price button is interactable only when coins cover the
        // price.
        SaveData.Instance.Coins = SaveData.Instance.Coins - Property.Price;
        TableButton.interactable = true;
        PriceButton.SetActive(false);
        CanBuy = false;

        if(selector != null)
        {
            selector.ResetHighlight();
            SaveData.Instance.isPlayerUnlocked[TableIndex] = true;
        }
        else
        {
            playerSelector.ResetHighlightTop();
            SaveData.Instance.isTopUnlocked[TableIndex] = true;
        }
        // Selects the new purchase, which also highlights it and saves the choice.
        SelectTable();
        // Refreshes the menu's coin display after the deduction.
        FindObjectOfType<GDK_MainMenu>().SetCoins();
        GDK_SaveLoad.SaveProgress();
    }
}
