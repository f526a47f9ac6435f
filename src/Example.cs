/*
 * Hides or shows one object per stage; stage n uses list entry n-1, so stage 0 or past the list
 * throws.
 */
using UnityEngine;
using System.Collections.Generic;
public class Example : MonoBehaviour
{
    public List<GameObject> SEXObj = new List<GameObject>();

	public void SEX1()
    {
        Debug.Log(ChapterMng.stagenum);
        SEXObj[ChapterMng.stagenum - 1].SetActive(false);
    }

    public void SEX()
    {
        SEXObj[ChapterMng.stagenum - 1].SetActive(true);
    }
}
