/*
 * Reads touches each frame, spawns a hit effect, and sends taps that are not over UI to the 2D
 * collider under the finger. ClickOnItem then loads that item's options and area parent from
 * MainStatsCulculate, plays a sound and shows the room name once. The isTouching latch makes a tap
 * act only on the frame fingers first land, until every finger is lifted.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class PlayerInputControl : MonoBehaviour
{
    /// <summary>
    /// Static, so all instances share it; each Awake and Start overwrites it.
    /// </summary>
    private static MainStatsCulculate statsManager;

    [SerializeField]
    private SoundEffectManager soundManager;

    //中了东西，点击后出现在该位置的特效
    public GameObject hitEffect;

    private bool isTouching = false;

    //判断区分是否没有点击屏幕后不显示房间名称
    public bool isShowRoomName = false;

    public bool isPlayingAnim = false;

    private MainSceneUIControl UIController;

    void Start()
    {
        statsManager = GameObject.Find("GlobalController").GetComponent<MainStatsCulculate>();

        UIController = GameObject.Find("EventSystem").GetComponent<MainSceneUIControl>();
        

        // Ensures RoomContainer carries an EventTrigger, adding one when it is missing.
        EventTrigger eventT = GameObject.Find("RoomContainer").GetComponent<EventTrigger>();
        if (eventT == null)
        {
            eventT = GameObject.Find("RoomContainer").AddComponent<EventTrigger>();
        }

    }

    /// <summary>
    /// Awake runs before any Start, so the references are set early and looked up again in Start.
    /// </summary>
    private void Awake()
    {
        statsManager = GameObject.Find("GlobalController").GetComponent<MainStatsCulculate>();

        UIController = GameObject.Find("EventSystem").GetComponent<MainSceneUIControl>();
    }

    /// <summary>
    /// These handlers and clickMe only print test messages.
    /// </summary>
    public void OnClickFuncOne1()
    {
        print("Test Click----------fun 11");
    }


    public void OnClickFuncOne(BaseEventData arg0)
    {
        print("Test Click----------fun 1");
    }

    public void OnClickFuncTwo(BaseEventData arg0)
    {
        print("Test Click----------->fun 2");

    }
    // Update is called once per frame
    void Update()
    {
        // Touches are ignored while a week ends.
        if (isPlayingAnim) return;
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                // The latch is set inside the loop, so only the first touch of the frame is
                // handled; with two fingers landing together, touch 1 is skipped.
                if (!isTouching)
                {

                    // The effect is spawned at z -10 once for every touch, even over UI or empty space.
                    Vector3 pos = new Vector3(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position).x, Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position).y, -10);
                     Instantiate(hitEffect, pos, hitEffect.transform.rotation);
                    isTouching = true;


                    if (ClickIsOverUI.Instance.IsPointerOverUIObject(Input.GetTouch(i).position) == true)
                    {

                        print("用手机点，点到了UI");
                    }
                    else
                    {

                        // Only the first 2D collider at the point is used.
                        Collider2D c = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position));
                        // Taps on empty space end here after the hit effect has already been
                        // spawned.
                        if (c != null)
                        {
                            ClickOnItem(c.transform);
                        }
                        else
                        {
                            print("c is null");
                        }
                    }

                }
            }
        }
        else
        {
            // The latch resets only once touchCount reaches zero.
            isTouching = false;
        }

    }

    void ClickOnItem(Transform clickOnItem)
    {
        // Options are listed first, so a second tap on the chosen room clears them with its outline.
        statsManager.GetItemOptions(clickOnItem.name);
        statsManager.SetCurAreaParent(clickOnItem);

        // Plays sound effect index 1 on every item tap.
        soundManager.PlaySoundEffect(1);

        // The room name is shown on the first item tap only; the flag stays true unless other code
        // resets it.
        if (!isShowRoomName)
        {
            isShowRoomName = true;
            UIController.ShowRoomName();
        }

    }


    public void clickMe(string obj)
    {
        print(obj);
    }

    /// <summary>
    /// Unity calls this when the mouse is released over the same collider on this object that it
    /// was pressed on.
    /// </summary>
    private void OnMouseUpAsButton()
    {
        Debug.Log("OnClick");
    }
}
