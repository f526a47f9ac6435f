/*
 * While the linked node is not flagged ishaSand, its sprite is reset to opaque white every frame.
 * SetLastNode fades a flagged node to transparent instead.
 */
using UnityEngine;
using System.Collections;

public class ads : MonoBehaviour
{
    bool hi;
    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update ()
    {
        // Each check fetches the components again, and the null check stops Update from reaching a
        // missing node.
        if(GetComponent<NodeScript>().inNode != null  && !GetComponent<NodeScript>().inNode.GetComponent<DragAndDrop>().ishaSand)
        {
            GetComponent<NodeScript>().inNode.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }
    }

    public void SetLastNode()
    {
        if(GetComponent<NodeScript>().inNode == null)
            return;

        if(GetComponent<NodeScript>().inNode.GetComponent<DragAndDrop>().ishaSand)
        {
            StartCoroutine(SetAlphaState());
            return;
        }

        Debug.Log("HIHH");
    }

    IEnumerator SetAlphaState()
    {
        // 256 steps from alpha 255 to 0; each waits at least one frame, so at 60 fps the fade
        // takes about 4.3 s.
        for(int i = 255 ; i >= 0 ; i -- )
        {
            yield return new WaitForSeconds(0.005f);
            GetComponent<NodeScript>().inNode.GetComponent<SpriteRenderer>().color = new Color32(255,255,255,(byte)i);
        }
    }
}
