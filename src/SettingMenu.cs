/*
 * Declares mirror and fade setting types, and a component that sets the volume of every source in
 * the music list or the effects list at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public enum MirrorKind
{
	/// <summary>
	/// Numbering starts at 1, so the default value 0 matches no member.
	/// </summary>
	Mirror = 1,
	MirrorLink,
	MirrorDouble,
	Lens,
	DefaultLens
}

/// <summary>
/// Serializable so Unity can save and show it as a field of another component.
/// </summary>
[System.Serializable]
public struct FadeValue
{
	public Image _Image;
	public SpriteRenderer _sprite;
	public float fadeMax;
	public float fadeMin;
	public float fadeTime;
	public float delayTime;
	public bool noRepeat;
}

public class SettingMenu : MonoBehaviour 
{
	public List<AudioSource> BGMAudio;
	public List<AudioSource> EFXAudio;

	/// <summary>
	/// channel is 1 for background music and 2 for effects. Any other value does nothing.
	/// </summary>
	public void muteSound(int channel)
	{
		switch(channel)
		{
        case 1:
            foreach (AudioSource item in BGMAudio)
                item.volume = 0;
            break;
        case 2:
            foreach (AudioSource item in EFXAudio)
                item.volume = 0;
            break;
		}
	}

	/// <summary>
	/// Sets volume 1 for the channel, with the same channel numbers as muteSound; a level chosen
	/// earlier with SetBGMVolume or SetEFXVolume is not restored.
	/// </summary>
	public void DONTmuteSound(int channel)
	{
		switch(channel)
		{
		case 1:
            foreach(AudioSource item in BGMAudio)
                item.volume = 1;
            break;
		case 2:
            foreach (AudioSource item in EFXAudio)
                item.volume = 1;
            break;
		}
	}

	/// <summary>
	/// Gives every music source the same value; AudioSource clamps volume to the range 0 to 1.
	/// </summary>
	public void SetBGMVolume(float volume)
	{
        foreach (AudioSource item in BGMAudio)
            item.volume = volume;
	}

	public void SetEFXVolume(float volume)
	{
        foreach (AudioSource item in EFXAudio)
            item.volume = volume;
    }
}
