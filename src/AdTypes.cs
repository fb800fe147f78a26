// Kinds of advertisement that AdsManager.ShowAds can show
public enum AdTypes
{
    NetworkAd,
    CrossPromo,
    Both
}
