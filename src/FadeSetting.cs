/*
 * Serializable holder for three flags: fade in, fade out and touch start.
 */
using UnityEngine;
using System;

[Serializable]
public class FadeSetting
{
    public bool _fadeIn;
    public bool _fadeOut;
    public bool _touchStart;
}
