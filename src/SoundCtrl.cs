using UnityEngine;

/// <summary>
/// Plays the player's sound effects on this object's AudioSource.
/// </summary>
public class SoundCtrl : MonoBehaviour
{
    public AudioClip[] clips;

    public void PlayerEffect(int index)
    {
        GetComponent<AudioSource>().PlayOneShot(clips[index]);
    }
}
