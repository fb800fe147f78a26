using UnityEngine;

// Plays the game's sounds
public class GDK_SFXController : MonoBehaviour
{
    public static GDK_SFXController Instance;
    public AudioSource Source;
    // One clip for each SoundType, in its order
    public AudioClip[] Clips;

    void Awake()
    {
        Instance = this;
    }

    public void PlaySingleSFX(SoundType type)
    {
        Source.PlayOneShot(Clips[(int)type]);
    }
}
