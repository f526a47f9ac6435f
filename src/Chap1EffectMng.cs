/*
 * Spawns effect prefabs at a position, picking the prefab by the Kind value used as an array
 * index.
 */
using UnityEngine;

public class Chap1EffectMng : MonoBehaviour
{
    public enum Kind
    {
        Hit,
        LightStart
    }
    public GameObject[] effects;

    public GameObject CreateEffect(Kind effectKind, Vector3 _position)
    {
        // Kind maps to effects by index (Hit is 0, LightStart is 1), so the array order must match
        // the enum order.
        return Instantiate(effects[(int)effectKind], _position, Quaternion.identity);
    }
}
