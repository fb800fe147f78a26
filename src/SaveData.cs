using System.Collections.Generic;

// The player's progress, saved and loaded by GDK_SaveLoad
[System.Serializable]
public class SaveData
{
    public static SaveData Instance;

    public int Coins;
    public bool Vibration = true;
    public int CurrentPlayer;
    public int CurrentTop;
    public List<bool> isPlayerUnlocked = new List<bool>();
    public List<bool> isTopUnlocked = new List<bool>();
    public bool RemoveAds;
    public int RavenAdsCounter = 1;
    public int RavenAdsConditionalCounter = 1;
}
