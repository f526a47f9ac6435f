/*
 * Sets up the puzzle screen and moves UI panels. On Awake it reads the current stage and puzzle
 * and activates one puzzle object from the matching stage array. UIupper slides a panel between a
 * shown and a hidden position, and MoveTo steps a RectTransform toward a target each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class Chap1UIMng : MonoBehaviour
{
    public GameObject[] stage1Game;
    public GameObject[] stage2Game;
    public GameObject[] stage3Game;
    public GameObject[] stage4Game;
    public GameObject[] stage5Game;

    private bool isOn;

    private void Awake()
    {
        switch (SingleTon.GetInstance().CurrentStage)
        {
            case 1:
                {
                    // Puzzle numbers start at 1, so puzzle 4 of stage 3 activates stage3Game[3];
                    // each array needs at least as many entries as that stage has puzzles.
                    stage1Game[SingleTon.GetInstance().CurrentPuzzle - 1].SetActive(true);
                    break;
                }
            case 2:
                {
                    stage2Game[SingleTon.GetInstance().CurrentPuzzle - 1].SetActive(true);
                    break;
                }
            case 3:
                {
                    stage3Game[SingleTon.GetInstance().CurrentPuzzle - 1].SetActive(true);
                    break;
                }
            case 4:
                {
                    stage4Game[SingleTon.GetInstance().CurrentPuzzle - 1].SetActive(true);
                    break;
                }
            case 5:
                {
                    stage5Game[SingleTon.GetInstance().CurrentPuzzle - 1].SetActive(true);
                    break;
                }
        }

    }

    /// <summary>
    /// Alternates targets on each call: the first call tweens the panel up to y 370, the next back
    /// down to y -100, both at x 1215 over one second.
    /// </summary>
    public void UIupper(RectTransform mirrorMom)
    {
        if(isOn == false)
        {
            mirrorMom.DOMove(new Vector2(1215, 370), 1f);
        }
        else if(isOn == true)
        {
            mirrorMom.DOMove(new Vector2(1215, -100), 1f);
        }

        isOn = !isOn;
    }

    /// <summary>
    /// Moves at most speed units per step, waiting for the end of the frame before applying each
    /// step; it stops only when the position equals the target exactly, which MoveTowards reaches
    /// on the last step.
    /// </summary>
    IEnumerator MoveTo(RectTransform _game, Vector2 targetPosition, float speed = 5.0f)
    {
        while ((Vector2)_game.position != targetPosition)
        {
            Vector2 moveVec2 = Vector2.MoveTowards(_game.position, targetPosition, speed);


            yield return new WaitForEndOfFrame();

            _game.position = moveVec2;
        }
    }
    
}
