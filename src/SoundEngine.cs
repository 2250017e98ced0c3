/*
 * Plays sounds through the static, most recently awoken instance. PlaySound uses the enum value as
 * an index into clips and plays that clip once on the AudioSource of the same object.
 */
using UnityEngine;

public class SoundEngine : MonoBehaviour
{
    public enum Sound
    {
        MenuButton,
        LevelFinish,
        ElementPlaced,
        ModeCompleted,
    }

    public static SoundEngine Instance;
    /// <summary>
    /// One clip per Sound, in the enum's order.
    /// </summary>
    public AudioClip[] clips;

    void Awake()
    {
        Instance = this;
    }

    public static void PlaySound(Sound sound, float volume = 1f)
    {
        // clips must have an entry for every Sound value, so ModeCompleted needs index 3.
        Instance.GetComponent<AudioSource>().PlayOneShot(Instance.clips[(int)sound], volume);
    }
}
