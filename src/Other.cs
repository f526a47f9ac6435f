/*
 * BackWaterKind starts at 1, so its default 0 names no member.
 */
using UnityEngine;

internal enum _Arrow
{
    Left,
    Right
}

internal enum BackWaterKind
{
    BBlue = 1,
    WBlue,
    Mint
}
