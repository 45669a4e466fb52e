using UnityEngine;

/// <summary>
/// Whose turn it is among the ad networks on mission complete and pause. The default is Unity Ads,
/// the first branch GameplayManager tries.
/// </summary>
public enum CompletePauseEnum
{
    Unity,
    Hayzap,
    Admob
}

/// <summary>
/// Whose turn it is among the ad networks on mission fail. The default is Heyzap, which fail ads try
/// first.
/// </summary>
public enum FailEnum
{
    Hayzap,
    Unity,
    Admob
}

/// <summary>
/// The game's sounds and the ad rotation state. The first instance lives across scene loads, so every
/// level shares one rotation; a later copy, when the menu is loaded again, removes itself.
/// </summary>
public class SoundManager : MonoBehaviour {

    public static SoundManager instance;

    public AudioSource click;
    public AudioSource cheers;
    public AudioSource error;
    public AudioSource menuBG;

    public CompletePauseEnum CompletePauseEnum;
    public FailEnum failEnum;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
