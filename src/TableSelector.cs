using System.Collections.Generic;
using UnityEngine;

// The table shop, as PlayerSelector is the top shop
public class TableSelector : MonoBehaviour
{
    public GameObject TablePrefab;
    public Transform TableParent;
    public TableProperties[] Tables;
    public List<Table> TableButtons = new List<Table>();
    // The arena whose texture shows the chosen table
    public Renderer Arena;

    void Start()
    {
        // The first table is free
        for (int i = SaveData.Instance.isPlayerUnlocked.Count; i < Tables.Length; i++)
        {
            SaveData.Instance.isPlayerUnlocked.Add(i == 0);
        }

        for (int i = 0; i < Tables.Length; i++)
        {
            GameObject Obj = Instantiate(TablePrefab, TableParent);
            TableButtons.Add(Obj.GetComponent<Table>());
            Obj.GetComponent<Table>().SetProperties(Tables[i], i, this);
        }
    }

    public void SetPlayerTable(int index)
    {
        Arena.material.mainTexture = Tables[index].TableTexture;
    }

    public void ResetHighlight()
    {
        for (int i = 0; i < TableButtons.Count; i++)
        {
            TableButtons[i].ResetButton();
        }
    }
}
