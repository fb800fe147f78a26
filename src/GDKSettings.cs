// The game's settings
public static class GDKSettings
{
    public static float FadeDuration = 0.5f;
    public static int TotalTops;
    public static bool AdvertisementsEnabled = true;
    public static bool AmazonDevice = false;
    public static bool CrossPromoEnabled = true;

    public static float GetFadeDuration()
    {
        return FadeDuration;
    }

    public static void SetTotalTops(int totalTops)
    {
        TotalTops = totalTops;
    }

    public static bool IsAdvertisementsEnabled()
    {
        return AdvertisementsEnabled;
    }

    public static bool IsAmazonDevice()
    {
        return AmazonDevice;
    }

    public static bool IsCrossPromoEnabled()
    {
        return CrossPromoEnabled;
    }
}
