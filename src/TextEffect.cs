/*
 * Types dialogue one character at a time into a Text, with the speaker's name and face sprite.
 * StartPlayText cancels anything pending and starts the PlayText coroutine at once.
 * StartPlayNextText queues a later line: PlayNextText copies the queued fields, waits
 * allDelayTime, then loads them as the current line and restarts PlayText. allDelayTime holds the
 * total time of the lines queued so far, so each queued line starts after the ones before it.
 * Coroutines are started by name so the name-based StopCoroutine calls can cancel them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class TextEffect : MonoBehaviour
{
    /// <summary>
    /// Seconds waited after each typed character.
    /// </summary>
    public float delayTime;
    /// <summary>
    /// Pause added after a line before the next queued line starts.
    /// </summary>
    public float nextTextTime;

    /// <summary>
    /// Wait for the next queued line, counted from when the current line started. Example:
    /// delayTime 0.05, a 20-character line and nextTextTime 1 give 2 s; queuing a 10-character line
    /// adds 1.5, so a third line waits 3.5 s.
    /// </summary>
    public float allDelayTime;
    /// <summary>
    /// Extra delay from the second StartPlayText overload, added once to the wait of the first
    /// queued line.
    /// </summary>
    public float firstDelayTime;

    /// <summary>
    /// Reset to 1 for each new line and raised by each queued line; PlayNextText only logs it.
    /// </summary>
    public int nextCount;
    private string textStr;
    private string speakerName;
    private string nextName;

    string face;
    string nextFace;

    /// <summary>
    /// When true, PlayText leaves last false after typing, so more text is expected.
    /// </summary>
    bool ing;
    bool nextIng;
    public bool last;
    

    string nextTextStr;

    public const int defaultVar = 1;


    Text editText;
    public Text nameText;

    public Sprite faceNot;
    public Sprite[] evFaceKind;
    public Sprite[] yaFaceKind;
    public Image chracterImage;

    public Action callBack;


    void Start()
    {
        // Marks the component as finished before any text has played.
        last = true;
    }


    /// <summary>
    /// Shows the name and face first, then types textStr with a delayTime wait per character; an
    /// empty line finishes in the same frame. The callback runs after last is updated.
    /// </summary>
    IEnumerator PlayText(Action cal = null)
    {
        last = false;


        nameText.text = speakerName;
        GetFace(speakerName, face);

        foreach(char item in textStr)
        {
            // Appends, so callers clear editText before starting.
            editText.text += item;
            yield return new WaitForSeconds(delayTime);
        }

        // Cleared so later queued lines do not add the extra delay again.
        firstDelayTime = 0;

        if (!ing)
            last = true;

        if (cal != null)
        {
            SetCallBack(cal);
            callBack();
            
        }
    }

    /// <summary>
    /// Starts a line now and stops any line being typed and any queued line. ing defaults to false,
    /// so last becomes true when this line ends.
    /// </summary>
    public void StartPlayText(Text _editText, XmlInfo xmlInfo , bool _ing = false ,Action cal = null)
    {
        if(cal == null)
        {
            cal = SetNotCallBack;
        }

        nextCount = defaultVar;

        allDelayTime = 0;
        // Resets the running total to this line's own duration, which becomes the wait for the
        // first line queued after it.
        allDelayTime += (delayTime * xmlInfo.sentence.Length) + nextTextTime;

        editText = _editText;
        _editText.text = string.Empty;
        speakerName = xmlInfo.name;
        textStr = xmlInfo.sentence;
        ing = _ing;
        // A null face keeps the previous expression.
        if (xmlInfo.face != null)
        {
            face = xmlInfo.face;
        }
        // Name-based StopCoroutine only stops coroutines started by name, which is why every
        // StartCoroutine here passes a name.
        StopCoroutine("PlayNextText");
        StopCoroutine("PlayText");
        StartCoroutine("PlayText",cal);
    }

    /// <summary>
    /// Same as the other overload, but it also stores an extra delay for the first queued line, and
    /// ing defaults to true.
    /// </summary>
    public void StartPlayText(Text _editText, XmlInfo xmlInfo, float _delayTime, bool _ing = true, Action cal = null)
    {
        if (cal == null)
        {
            cal = SetNotCallBack;
        }

        nextCount = defaultVar;

        allDelayTime = 0;
        allDelayTime += (delayTime * xmlInfo.sentence.Length) + nextTextTime;
        firstDelayTime = _delayTime;
        editText = _editText;
        _editText.text = string.Empty;
        speakerName = xmlInfo.name;
        textStr = xmlInfo.sentence;
        ing = _ing;
        if(xmlInfo.face != null)
        {
            face = xmlInfo.face;
        }
        StopCoroutine("PlayNextText");
        StopCoroutine("PlayText");
        StartCoroutine("PlayText",cal);
    }

    /// <summary>
    /// Queues a line to start once every earlier line in the queue has had its time.
    /// </summary>
    public void StartPlayNextText(Text _editText, XmlInfo xmlInfo, bool _ing = true,Action cal = null)
    {
        if (cal == null)
        {
            cal = SetNotCallBack;
        }
        // Read by PlayNextText as soon as it starts, before a later call can overwrite them.
        nextTextStr = xmlInfo.sentence;
        nextName = xmlInfo.name;
        if(xmlInfo.face != null)
        {
            nextFace = xmlInfo.face;
        }
        nextCount++;

        if(xmlInfo.sentence == "뭐 몇 백 년이 지났는데 그럴 수 있죠!")
        {
            Debug.Log(_ing);
        }
        nextIng = _ing;

        // The first line's extra delay goes into the wait before the coroutine reads it, once.
        allDelayTime += firstDelayTime;
        firstDelayTime = 0;
        StartCoroutine("PlayNextText",cal);
        // Added after StartCoroutine because the coroutine runs to its first yield inside that
        // call and has already read allDelayTime; this line's time only delays lines queued after
        // it.
        allDelayTime += (delayTime * xmlInfo.sentence.Length) + nextTextTime;
    }

    /// <summary>
    /// Replaces the whole wait with waitTime instead of adding to it, and keeps nextFace and
    /// nextIng from the last queued call.
    /// </summary>
    public void StartPlayNextText(Text _editText, string afterText,string _name,float waitTime = 1)
    {
        nextTextStr = afterText;
        nextName = _name;
        allDelayTime = waitTime;
        nextCount++;
        StartCoroutine("PlayNextText", (Action)SetNotCallBack);
    }

    public IEnumerator PlayNextText(Action cal = null)
    {
        // Copied before waiting because later StartPlayNextText calls overwrite these fields
        // during the wait.
        string tempStr = nextTextStr;
        string tempName = nextName;
        string tempFace = nextFace;
        int _nextCount = nextCount;
        bool _nextIng = nextIng;
        Debug.Log(_nextCount);

        yield return new WaitForSeconds(allDelayTime);
        Debug.Log(11);
        // Cleared here because PlayText appends.
        editText.text = string.Empty;

        speakerName = tempName;
        textStr = tempStr;
        face = tempFace;

        Debug.Log(_nextIng);
        ing = _nextIng;

        // Stops a line still being typed so two lines do not type into the same Text.
        StopCoroutine("PlayText");
        StartCoroutine("PlayText",cal);
    }

    /// <summary>
    /// Stops only the typing: queued lines still start, and last stays false.
    /// </summary>
    public void StopPlayText()
    {
        StopCoroutine("PlayText");
    }

    public void SetCallBack(Action cal)
    {
        callBack = cal;
    }

    /// <summary>
    /// Does nothing; callers that pass no callback get this one, so PlayText always has one to run.
    /// </summary>
    static void SetNotCallBack()
    {

    }



    /// <summary>
    /// Picks chracterImage's sprite from the speaker and expression strings. Each speaker has an
    /// array of expressions, and an unknown or null expression gets that speaker's default entry.
    /// The indices used need 13 entries in evFaceKind and 14 in yaFaceKind.
    /// </summary>
    public void GetFace(string _name,string _face)
    {
        switch (_name)
        {
            case "이브":
                switch (_face)
                {
                    //곤란
                    case "곤란":
                        chracterImage.sprite = evFaceKind[0];
                        break;

                    //관심
                    case "관심":
                        chracterImage.sprite = evFaceKind[1];
                        break;

                    //기본
                    case "기본":
                        chracterImage.sprite = evFaceKind[2];
                        break;
                    //놀람
                    case "놀람":
                        chracterImage.sprite = evFaceKind[3];
                        break;
                    //떫은 웃음
                    case "떫은 웃음":
                        chracterImage.sprite = evFaceKind[4];
                        break;
                    //미안함
                    case "미안함":
                        chracterImage.sprite = evFaceKind[5];
                        break;
                    //싸늘
                    case "싸늘":
                        chracterImage.sprite = evFaceKind[6];
                        break;
                    //엷은 웃음
                    case "엷은 웃음":
                        chracterImage.sprite = evFaceKind[7];
                        break;
                    //울음
                    case "울음":
                        chracterImage.sprite = evFaceKind[8];
                        break;
                    //웃음
                    case "웃음":
                        chracterImage.sprite = evFaceKind[9];
                        break;
                    //짜증
                    case "짜증":
                        chracterImage.sprite = evFaceKind[10];
                        break;
                    //한숨
                    case "한숨":
                        chracterImage.sprite = evFaceKind[11];
                        break;
                    //혼잣말
                    case "혼잣말":
                        chracterImage.sprite = evFaceKind[12];
                        break;

                    // Unknown or null expression falls back to index 2, the same sprite as one
                    // named case.
                    default:
                        chracterImage.sprite = evFaceKind[2];
                        break;
                }
                break;

            case "야훼":
                switch (_face)
                {
                    //궁금
                    case "궁금":
                        chracterImage.sprite = yaFaceKind[0];
                        break;

                    //기본
                    case "기본":
                        chracterImage.sprite = yaFaceKind[1];
                        break;

                    //놀람
                    case "놀람":
                        chracterImage.sprite = yaFaceKind[2];
                        break;
                    //당황
                    case "당황":
                        // Shares index 2 with the case above.
                        chracterImage.sprite = yaFaceKind[2];
                        break;

                    //눈감이
                    case "눈감이":
                        chracterImage.sprite = yaFaceKind[3];
                        break;

                    //말냠
                    case "말냠":
                        chracterImage.sprite = yaFaceKind[4];
                        break;

                    //맑은 웃음
                    case "맑은 웃음":
                        chracterImage.sprite = yaFaceKind[5];
                        break;

                    //식은땀
                    case "식은땀":
                        chracterImage.sprite = yaFaceKind[6];
                        break;

                    //쓸쓸
                    case "쓸쓸":
                        chracterImage.sprite = yaFaceKind[7];
                        break;

                    //엄근진
                    case "엄근진":
                        chracterImage.sprite = yaFaceKind[8];
                        break;

                    //울음

                    case "울음":
                        chracterImage.sprite = yaFaceKind[9];
                        break;

                    //웃음
                    case "웃음":
                        chracterImage.sprite = yaFaceKind[10];
                        break;

                    //윙크
                    case "윙크":
                        chracterImage.sprite = yaFaceKind[11];
                        break;

                    //특수
                    case "특수":
                        chracterImage.sprite = yaFaceKind[12];
                        break;
                    //황당
                    case "황당":
                        chracterImage.sprite = yaFaceKind[13];
                        break;

                    // Unknown or null expression falls back to index 1.
                    default:
                        chracterImage.sprite = yaFaceKind[1];
                        break;
                }
                break;
            default:
                // Any other speaker gets faceNot.
                chracterImage.sprite = faceNot;
                break;
        }
    }
}
