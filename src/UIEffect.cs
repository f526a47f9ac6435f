/*
 * Fades a SpriteRenderer or UI Image with DOTween, stepping the tweens from a coroutine chosen at
 * Start. FadeInOut waits delayTime, then pulses alpha up to fadeMax and down to fadeMin, once or
 * forever depending on noRepeat. FadeIn hides the target, waits delayTime and fades it up to
 * fadeMax once. type decides which component Start stores in fadeValue before the coroutine
 * begins.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System;

public class UIEffect : MonoBehaviour
{
    public Type type;
    public Kind kind;
    public FadeValue fadeValue;
    public enum Kind
    {
        FadeInOut,
        FadeIn
    }

    public enum Type
    {
        Sprite,
        Image
    }
    // Use this for initialization
    void Start()
    {
        if (type == Type.Sprite)
            fadeValue._sprite = transform.GetComponent<SpriteRenderer>();

        else if (type == Type.Image)
            fadeValue._Image = transform.GetComponent<Image>();
        if (kind == Kind.FadeInOut)
        {
            StartCoroutine("PlayFadeInOut", fadeValue);
        }

        if (kind == Kind.FadeIn)
        {
            StartCoroutine("PlayFadeIn", fadeValue);
        }

    }

    IEnumerator PlayFadeInOut(FadeValue _fadeValue)
    {
        yield return new WaitForSeconds(fadeValue.delayTime);

        if (type == Type.Sprite)
        {
            while (true)
            {
                // Each tween gets its full fadeTime before the next starts, so one pulse takes two
                // fadeTimes, for example 1 s at fadeTime 0.5.
                fadeValue._sprite.DOFade(fadeValue.fadeMax, fadeValue.fadeTime);
                yield return new WaitForSeconds(fadeValue.fadeTime);
                fadeValue._sprite.DOFade(fadeValue.fadeMin, fadeValue.fadeTime);
                yield return new WaitForSeconds(fadeValue.fadeTime);

                // Checked after a full up-and-down, so one pulse plays even with noRepeat.
                if (fadeValue.noRepeat == true)
                {
                    break;
                }
            }

        }

        else if (type == Type.Image)
        {
            while (true)
            {
                fadeValue._Image.DOFade(fadeValue.fadeMax, fadeValue.fadeTime);
                yield return new WaitForSeconds(fadeValue.fadeTime);
                fadeValue._Image.DOFade(fadeValue.fadeMin, fadeValue.fadeTime);
                yield return new WaitForSeconds(fadeValue.fadeTime);

                if (fadeValue.noRepeat == true)
                {
                    break;
                }
            }
        }
    }

    IEnumerator PlayFadeIn(FadeValue _fadeValue)
    {
        if (type == Type.Sprite)
        {
            // A zero-length fade sets alpha to 0 at once, keeping the target hidden through the
            // delay.
            fadeValue._sprite.DOFade(0f, 0f);
        }

        else if (type == Type.Image)
        {
            fadeValue._Image.DOFade(0f, 0f);
        }

        yield return new WaitForSeconds(fadeValue.delayTime);

        if (type == Type.Sprite)
        {
            // Alpha is zeroed again just before the tween, so the fade always starts from
            // transparent.
            fadeValue._sprite.DOFade(0f, 0f);
            fadeValue._sprite.DOFade(fadeValue.fadeMax, fadeValue.fadeTime);
            yield return new WaitForSeconds(fadeValue.fadeTime);

        }

        else if (type == Type.Image)
        {
            fadeValue._Image.DOFade(0f, 0f);
            fadeValue._Image.DOFade(fadeValue.fadeMax, fadeValue.fadeTime);
            yield return new WaitForSeconds(fadeValue.fadeTime);
        }
        
    }
}
