// Sounds that GDK_SFXController plays
public enum SoundType
{
    ButtonPressed,
    VirtualItemPurchased
}
