/*
 * Drives one puzzle box. Trigger contacts with BackWater-tagged objects record that zone and its
 * direction code. Every frame, once the zone is installed, the box starts flows along links chosen
 * by that code. Each flow draws a wave sprite between two boxes and blends the linked box's color.
 * After waiting as many seconds as the boxes are apart, it adds this box's color index to the
 * linked box's, capped at 5. Code 3 can chain a flow on through the linked box to one more box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxOb : MonoBehaviour
{
    public Box myBox;
    public int boxBackWater;
    public BoxCon boxCon;
    public BackWater backWaterOb;
    public GameObject waterParticle;
    public GameObject waveGame;

    /// <summary>
    /// One flag per entry of myBox.linkArr; this file only ever sets them to true, each just before
    /// a flow along that link starts, so a link that has flowed is never picked again.
    /// </summary>
    private bool[] isMoveWater;

    public GameObject particleGame;

    public float waterParticleSpeed;

    // Use this for initialization
    void Start()
    {
        boxCon = GameObject.Find("BoxCon").GetComponent<BoxCon>();
        // Sized from myBox.linkCount, which must already be set here; every link index used below
        // indexes this array and myBox.linkArr alike.
        isMoveWater = new bool[myBox.linkCount];
    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("BackWater"))
        {
            Debug.Log("!!");
            backWaterOb = coll.GetComponent<BackWater>();
            // The direction code is copied at entry, so a later change to the zone's direcWater is
            // not seen until the box enters again.
            boxBackWater = backWaterOb.direcWater;
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.CompareTag("BackWater"))
        {
            Debug.Log("!!");
            backWaterOb = null;
            // Zero matches no case in CheckBackWater, so leaving the zone stops new flows while
            // flows already running carry on.
            boxBackWater = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        CheckBackWater();
    }

    public void CheckBackWater()
    {
        if (backWaterOb != null)
        {
            if (backWaterOb.isInstall)
            {
                // The switch repeats linkCount times per frame; StartCoroutine runs MoveWater at
                // once up to its first yield, which comes after it sets its flag, so the repeats
                // skip links already started.
                for (int i = 0; i < myBox.linkCount; i++)
                {
                    switch (boxBackWater)
                    {
                        // Code 1 sends water along every unflagged link whose verArrow is -1, code
                        // 2 along those whose verArrow is 1.
                        case 1:
                            {
                                for (int j = 0; j < myBox.linkCount; j++)
                                {
                                    if (!isMoveWater[j] && myBox.linkArr[j].verArrow == -1)
                                    {
                                        Debug.Log("!!!!");
                                        StartCoroutine("MoveWater", j);
                                    }
                                }
                            }
                            break;
                        case 2:
                            {
                                for (int j = 0; j < myBox.linkCount; j++)
                                {
                                    if (!isMoveWater[j] && myBox.linkArr[j].verArrow == 1)
                                    {
                                        Debug.Log("!!!!");
                                        StartCoroutine("MoveWater", j);
                                    }
                                }
                            }
                            break;
                        case 3:
                            {
                                CheckSpecialWater(1);
                            }
                            break;
                    }
                }
            }
        }
    }

    public int CheckSpecialWater(int _index)
    {
        // 20 means nothing was found. When nothing is found, or when the flow is started here, the
        // method returns -1.
        int _specialIndex = 20;
        int _howPriority = 5;

        for (int i = 0; i < myBox.linkCount; i++)
        {
            // Once any link has already flowed, the method returns -1 and no new flow starts.
            if (isMoveWater[i])
            {
                return -1;
            }
            else if (!isMoveWater[i])
            {
                // A link with horArrow 1 and verArrow 1 is taken at once; otherwise horArrow 1
                // ranks 1, verArrow 1 alone ranks 2, anything else 3. Example: links (hor 0, ver
                // 0), (0, 1), (1, 0) give index 0 at rank 3, then 1 at rank 2, then 2 at rank 1,
                // so link 2 is chosen.
                if (myBox.linkArr[i].horArrow == 1)
                {
                    if (myBox.linkArr[i].verArrow == 1)
                    {
                        if (_index == 1)
                        {
                            StartCoroutine("SpecialMoveWater", i);
                            return -1;
                        }
                        else
                        {
                            return i;
                        }
                    }
                    else
                    {
                        // This overwrites with no rank check, so among several horArrow-1 links
                        // the last one wins.
                        _specialIndex = i;
                        _howPriority = 1;
                    }
                }
                else
                {
                    if (myBox.linkArr[i].verArrow == 1)
                    {
                        // Ranks 2 and 3 replace the pick only when it ranks worse, so the first
                        // link of each of those ranks is kept.
                        if (_howPriority > 2)
                        {
                            _howPriority = 2;
                            _specialIndex = i;
                        }
                    }
                    else
                    {
                        if (_howPriority > 3)
                        {
                            _howPriority = 3;
                            _specialIndex = i;
                        }
                    }
                }
            }
        }
        if (_specialIndex != 20)
        {
            // With _index 1 the flow starts here and -1 is returned; any other value hands the
            // index back for the caller to start.
            if (_index == 1)
            {
                StartCoroutine("SpecialMoveWater", _specialIndex);
            }
            else
            {
                return _specialIndex;
            }
        }
        return -1;
    }

    IEnumerator MoveWater(int _linkArr)
    {
        // The link's linkArr field is the linked box's index in boxCon.box.
        int linkedArr = myBox.linkArr[_linkArr].linkArr;
        float angle = GetAngle(boxCon.box[linkedArr].box.transform.position, myBox.box.transform.position);

        isMoveWater[_linkArr] = true;
        Vector2 _distance = myBox.box.transform.position - boxCon.box[linkedArr].box.transform.position;
        // Euclidean distance in world units; it is also the wait in seconds, so boxes 3 apart take
        // 3 seconds.
        float nDistance = Mathf.Sqrt(Mathf.Pow(_distance.x, 2) + Mathf.Pow(_distance.y, 2));

        // The wave sits at the midpoint of the two boxes. GetAngle gives the direction to the
        // linked box minus 180, and the further -90 turns the sprite's y axis along the line
        // between the boxes.
        Transform tempWave = Instantiate(waveGame, myBox.box.transform.position + (boxCon.box[linkedArr].box.transform.position - myBox.box.transform.position) / 2, Quaternion.Euler(new Vector3(0, 0, angle - 90))).GetComponent<Transform>();
        // The y scale grows with the distance: boxes 6 apart give a y scale of 2.
        tempWave.localScale = new Vector3(2, nDistance / 3, 1);
        StartCoroutine(ChangeColor(nDistance, linkedArr));
        yield return new WaitForSeconds(nDistance);
        // Colors add as indices and cap at 5: a linked box at 3 fed from a box at 4 ends at 5, not
        // 7.
        boxCon.box[linkedArr].color += myBox.color;
        if (boxCon.box[linkedArr].color > 5)
        {
            boxCon.box[linkedArr].color = 5;
        }
        boxCon.box[linkedArr].box.GetComponent<SpriteRenderer>().color = DefaultColor.GetColor(boxCon.box[linkedArr].color);
    }

    IEnumerator SpecialMoveWater(int _linkArr)
    {
        int linkedArr = myBox.linkArr[_linkArr].linkArr;
        float angle = GetAngle(boxCon.box[linkedArr].box.transform.position, myBox.box.transform.position);

        isMoveWater[_linkArr] = true;
        Vector2 _distance = myBox.box.transform.position - boxCon.box[linkedArr].box.transform.position;
        float nDistance = Mathf.Sqrt(Mathf.Pow(_distance.x, 2) + Mathf.Pow(_distance.y, 2));

        Transform tempWave = Instantiate(waveGame, myBox.box.transform.position + (boxCon.box[linkedArr].box.transform.position - myBox.box.transform.position) / 2, Quaternion.Euler(new Vector3(0, 0, angle - 90))).GetComponent<Transform>();
        tempWave.localScale = new Vector3(2, nDistance / 3, 1);
        StartCoroutine(ChangeColor(nDistance, linkedArr));
        // The linked box chooses its own next link right away, so the second flow starts alongside
        // the first one and not after it; a box with no link left to flow ends the chain.
        int nextLink = boxCon.box[linkedArr].box.GetComponent<BoxOb>().CheckSpecialWater(2);
        if (nextLink >= 0)
        {
            StartCoroutine(SpecialSecondMoveWater(linkedArr, nextLink));
        }
        yield return new WaitForSeconds(nDistance);

        boxCon.box[linkedArr].color += myBox.color;
        if (boxCon.box[linkedArr].color > 5)
        {
            boxCon.box[linkedArr].color = 5;
        }
        boxCon.box[linkedArr].box.GetComponent<SpriteRenderer>().color = DefaultColor.GetColor(boxCon.box[linkedArr].color);
    }

    IEnumerator SpecialSecondMoveWater(int arr,int _linkArr)
    {
        // arr is the linked box's index in boxCon.box and _linkArr indexes that box's own links,
        // so this flow starts from the linked box.
        int linkedArr = boxCon.box[arr].linkArr[_linkArr].linkArr;
        float angle = GetAngle(boxCon.box[linkedArr].box.transform.position, boxCon.box[arr].box.transform.position);
        // The flag belongs to the linked box, whose link this is.
        boxCon.box[arr].box.GetComponent<BoxOb>().isMoveWater[_linkArr] = true;
        Vector2 _distance = boxCon.box[arr].box.transform.position - boxCon.box[linkedArr].box.transform.position;
        float nDistance = Mathf.Sqrt(Mathf.Pow(_distance.x, 2) + Mathf.Pow(_distance.y, 2));

        Transform tempWave = Instantiate(waveGame, boxCon.box[arr].box.transform.position + (boxCon.box[linkedArr].box.transform.position - boxCon.box[arr].box.transform.position) / 2, Quaternion.Euler(new Vector3(0, 0, angle - 90))).GetComponent<Transform>();
        tempWave.localScale = new Vector3(2, nDistance / 3, 1);
        StartCoroutine(ChangeColor(nDistance, linkedArr));
        yield return new WaitForSeconds(nDistance);
        
        // The index added is still this component's own box color, the one at the start of the
        // chain, not the color of box arr.
        boxCon.box[linkedArr].color += myBox.color;
        if (boxCon.box[linkedArr].color > 5)
        {
            boxCon.box[linkedArr].color = 5;
        }
        boxCon.box[linkedArr].box.GetComponent<SpriteRenderer>().color = DefaultColor.GetColor(boxCon.box[linkedArr].color);
    }

    IEnumerator ChangeColor(float _distance,int linkedArr)
    {
        Color changeColor = boxCon.box[linkedArr].box.GetComponent<SpriteRenderer>().color;
        int nColor = boxCon.box[linkedArr].color;
        // Sixty steps, each waiting a hundred-twentieth of the distance, take about half the
        // flow's wait: boxes 4 apart blend for about 2 of the 4 seconds. Each step moves only part
        // of the way, so the flow's last assignment sets the exact color.
        for (int i = 0; i < 60; i++)
        {
            changeColor = Color.Lerp(changeColor, DefaultColor.GetColor(nColor + myBox.color), Time.deltaTime * 2);
            boxCon.box[linkedArr].box.GetComponent<SpriteRenderer>().color = changeColor;
            yield return new WaitForSeconds(_distance / 120);
        }
    }

    float GetAngle(Vector2 vec1, Vector2 vec2)
    {
        Vector2 delta = vec1 - vec2;
        // Atan2 of vec1 minus vec2 in degrees, less 180: vec1 straight right of vec2 gives -180,
        // straight above gives -90.
        return Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg - 180f;
    }

    public void BoxBurst()
    {
        for(int i = 0; i < 40; i++)
        {
            GameObject _tempPaticle = Instantiate(particleGame, transform.position, Quaternion.identity);
            _tempPaticle.transform.GetChild(0).GetComponent<SpriteRenderer>().color = DefaultColor.GetColor(myBox.color);
            _tempPaticle.GetComponent<DynamicParticle>().color = myBox.color;
            // Random.Range with ints excludes the maximum, so x speed is -5 to 4 and y speed is 1
            // to 4, always upward.
            _tempPaticle.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-5,5), Random.Range(1, 5));
            _tempPaticle.GetComponent<DynamicParticle>().PlayMoveTarget(Mng.Instance.goalPos);
        }
        Destroy(gameObject);
    }
}
