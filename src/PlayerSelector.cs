/*
 * Builds the top selection shop and keeps the chosen top active. On start it first pads the saved
 * unlock list to one flag per top prefab, then creates one Table button per prefab, and after 1.5
 * s activates the saved top. Tables call back into SetPlayerTop and ResetHighlightTop when tapped,
 * and InitializePlayer hands the active top to the AI manager and to the camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerSelector : MonoBehaviour
{
    public GameObject[] PlayerPrefabs;
    public GameObject TopPrefab;
    public Transform TopParent;
    public TableProperties[] Tops;
    public List<Table> TopButtons = new List<Table>();

    private GameObject CurrentPlayer;

    //Start;
    void Start()
    {
        // Must run before InitializeTops, because each Table's price check indexes isTopUnlocked
        // by its own index.
        InitializeTopsPlayers();
        InitializeTops();
        StartCoroutine(Activeplayer());
    }

    IEnumerator Activeplayer()
    {
        yield return new WaitForSeconds(1.5f);
        SetPlayerTop(SaveData.Instance.CurrentTop);
    }

    void InitializeTops()
    {
        if (TopButtons.Count > 0)
        {
            TopButtons.Clear();
            TopButtons.TrimExcess();
        }

        for (int i = 0; i < PlayerPrefabs.Length; i++)
        {
            GameObject Obj = Instantiate(TopPrefab, TopParent);
            Obj.transform.localScale = new Vector3(1, 1, 1);
            TopButtons.Add(Obj.GetComponent<Table>());
            // Tops is indexed in step with PlayerPrefabs, so it needs at least as many entries.
            Obj.GetComponent<Table>().SetProperties(Tops[i], i, null, this);
        }
    }

    public void InitializePlayer()
    {
        RB_AIManager.Instance.AddToAI(CurrentPlayer.GetComponent<RB_Collision>());
        // The camera component sits on a parent of the object tagged MainCamera, so it is looked
        // up upward from there.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponentInParent<CameraFollow>().Target = CurrentPlayer.transform;
    }

    public void SetPlayerTop(int index)
    {
        for (int i = 0; i < PlayerPrefabs.Length; i++)
        {
            // Deactivating every prefab first leaves exactly one top active; index must lie within
            // PlayerPrefabs.
            PlayerPrefabs[i].SetActive(false);
        }

        PlayerPrefabs[index].SetActive(true);
        CurrentPlayer = PlayerPrefabs[index];
        RB_AIManager.Instance.ButtonPressedSFX();
    }

    public void ResetHighlightTop()
    {
        for (int i = 0; i < TopButtons.Count; i++)
        {
            TopButtons[i].ResetButton();
        }
    }
    void InitializeTopsPlayers()
    {
        GDKSettings.SetTotalTops(PlayerPrefabs.Length);
        // A fresh save unlocks only the first top, e.g. three prefabs give [true, false, false].
        if (SaveData.Instance.isTopUnlocked.Count == 0)
        {
            for (int i = 0; i < PlayerPrefabs.Length; i++)
            {
                if (i == 0)
                {
                    SaveData.Instance.isTopUnlocked.Add(true);
                }
                else
                {
                    SaveData.Instance.isTopUnlocked.Add(false);
                }
            }
        }
        else
        {
            if (SaveData.Instance.isTopUnlocked.Count < PlayerPrefabs.Length)
            {
                for (int i = 0; i < PlayerPrefabs.Length; i++)
                {
                    // Appends locked flags for newly added prefabs, e.g. a saved list of 2 with 4
                    // prefabs gains false at indices 2 and 3.
                    if (i > SaveData.Instance.isTopUnlocked.Count - 1)
                    {
                        SaveData.Instance.isTopUnlocked.Add(false);
                    }
                }
            }
        }
        GDK_SaveLoad.SaveProgress();
    }
}
