/*
 * Reports a lit goal to Chap1GameMng once per frame, while lastLight is set and its Reflect is
 * clear.
 */
using UnityEngine;

public class Goal : MonoBehaviour
{
    public Reflect lastLight;
    private void Start()
    {
        
    }
    private void Update()
    {
        GoalCheck();
    }

    private void GoalCheck()
    {
        if(lastLight != null)
        { 
            if (lastLight.isClear)
            {
                Chap1GameMng.Instance.clearCount++;
            }
            // Cleared after each check, so the goal counts only if lastLight is assigned again
            // before the next check.
            lastLight = null;
        }
    }
}
