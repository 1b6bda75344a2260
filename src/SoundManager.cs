using UnityEngine;

/// <summary>
/// Plays the game's sound effects by index: 5 is the click, 20 a hit, and each gun has its own.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public AudioSource audioSource;
    public AudioClip[] clips;

    void Awake()
    {
        instance = this;
    }

    public void PlaySound(int index)
    {
        audioSource.PlayOneShot(clips[index]);
    }
}
