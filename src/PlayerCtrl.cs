/*
 * Drives a 2D player from the shared joystick input: each frame it sets the rigidbody velocity,
 * feeds the animator facing values and orders the sprite by height. A looping coroutine plays a
 * footstep sound while the stick is held and is stopped when input returns to zero. When
 * isOpercity is set, trigger contacts fade Tree objects and restore them on exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCtrl : MonoBehaviour {

    public SoundCtrl soundCtrl;
    public bool isOpercity;
    public bool isPuzzle;
    public IngameCtrl ingameCtrl;
    public Item.ItemKind wearingItem;
    public InGameUIMng uiMng;
    public float heroSpeed;
    Rigidbody2D rb;

    public Animator playerAnim;
    private float playerY;
    private float playerX;

    private bool isMove;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update () {

        // Debug keys: each C press adds 2 to the speed, so 2 becomes 4 then 6, and V resets it to
        // 2.
        if(Input.GetKeyDown(KeyCode.C)) {
            heroSpeed += 2f;
        }
        if(Input.GetKeyDown(KeyCode.V)) {
            heroSpeed = 2f;
        }

        // heroSpeed is in units per second; the body moves by its velocity alone.
        rb.velocity = new Vector2(JoyStickSetting.instance.inputVector.x * heroSpeed, JoyStickSetting.instance.inputVector.y * heroSpeed);

        // isMove stops a second footstep loop from starting while one is already running.
        if(!isMove && JoyStickSetting.instance.inputVector != Vector3.zero) {
            isMove = true;
            StartCoroutine("PlayMoveSound");
        }

        if (JoyStickSetting.instance.inputVector.x != 0 && JoyStickSetting.instance.inputVector.y != 0) {
            playerX = JoyStickSetting.instance.inputVector.x;
            playerY = JoyStickSetting.instance.inputVector.y;
            playerAnim.SetFloat("Player X", playerX);
            playerAnim.SetFloat("Player Y", playerY);
        }
        // Stopping by name matches the string-based start above.
        if (JoyStickSetting.instance.inputVector == Vector3.zero) {
            StopCoroutine("PlayMoveSound");
            isMove = false;
        }
        // Lower objects draw on top: a y of 3.7 truncates to 3, giving order -3, which draws above
        // an object at y 5 with order -5.
        GetComponent<SpriteRenderer>().sortingOrder = -(int)transform.position.y;

    }

    /// <summary>
    /// Plays footstep effect 0 every half second until Update stops it.
    /// </summary>
    IEnumerator PlayMoveSound() {
        while (true) {
            soundCtrl.PlayerEffect(0);
            yield return new WaitForSeconds(0.5f);
        }
    }
   
    private void OnTriggerEnter2D(Collider2D coll) {
        if(isOpercity) {
            SetObjectOpacity(coll.transform.parent, 0.5f);    
        }
    }

    private void OnTriggerExit2D(Collider2D coll) {
       
        if (isOpercity) {
            SetObjectOpacity(coll.transform.parent, 1f);
        }
    }

    /// <summary>
    /// Only a parent with an ObjectKind of kind Tree changes, and it must have a SpriteRenderer;
    /// only the alpha of its color is replaced.
    /// </summary>
    void SetObjectOpacity(Transform trans, float alpha) {
        if (trans != null && trans.GetComponent<ObjectKind>() != null) {
            if (trans.GetComponent<ObjectKind>().kind == ObjectKind.Kind.Tree) {
                Color color = trans.GetComponent<SpriteRenderer>().color;
                color.a= alpha;
                trans.GetComponent<SpriteRenderer>().color = color;
            }
        }
    }
        
    

    private void OnCollisionStay2D(Collision2D coll) {
        
    }

    private void OnCollisionExit2D(Collision2D coll) {
       
    }
}
