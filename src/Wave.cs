using DG.Tweening;
using UnityEngine;

public class Wave : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        GetComponent<SpriteRenderer>().DOFade(0, 0);
        GetComponent<SpriteRenderer>().DOFade(1, 2);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
