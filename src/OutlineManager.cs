/*
 * Highlights a room by switching the cakeslice Outline color on the children of the room's first
 * child, and clears it again. ChoosingRoom is the tap entry point: the first tap outlines, a tap
 * on the same room clears the outline and the option menu, and a tap on another room moves the
 * outline. curRoom and isChoosingRoom carry the current selection between calls.
 */
using UnityEngine;

public class OutlineManager : MonoBehaviour
{
    Transform curRoom;
    Transform nextRoom;

    private MainSceneUIControl uiController;

    bool isChoosingRoom = false;

    // Start is called before the first frame update
    void Start()
    {
        // Requires a GameObject named EventSystem that has a MainSceneUIControl.
        uiController = GameObject.Find("EventSystem").GetComponent<MainSceneUIControl>();
    }

    public void ChoosingRoom(Transform room)
    {
        // The room must have at least one child, or GetChild(0) throws.
        nextRoom = room.GetChild(0);

        if (!isChoosingRoom)
        {
            DoOutline();
        }
        else
        {
            if (nextRoom == curRoom)
            {
                isChoosingRoom = false;
                CancelOutline(false);
            }
            else
            {
                CancelOutline(true);
            }
            
        }
    }
    /// <summary>
    /// 取消当前房间的轮廓线，newRoom为真时给下一个房间加轮廓线
    /// </summary>
    /// <param name="newRoom"></param>
    public void CancelOutline(bool newRoom)
    {
        if (curRoom != null)
        {
            for (int i = 0; i < curRoom.childCount; i++)
            {
                if (curRoom.GetChild(i).GetComponent<cakeslice.Outline>())
                {
                    // Children without an Outline are skipped.
                    curRoom.GetChild(i).GetComponent<cakeslice.Outline>().color = 0;
                }
            }
        }

        if (newRoom)
        {
            DoOutline();
        }
        else
        {
            uiController.ClearCurOptMenu();
            // Resetting curRoom means the next ChoosingRoom call outlines afresh instead of
            // comparing against the old room.
            curRoom = null;
            isChoosingRoom = false;

        }
        

    }
    /// <summary>
    /// 开始轮廓线，给nextRoom加轮廓线
    /// </summary>
    void DoOutline()
    {
        for (int i = 0; i < nextRoom.childCount; i++)
        {
            if (nextRoom.GetChild(i).GetComponent<cakeslice.Outline>())
            {
                nextRoom.GetChild(i).GetComponent<cakeslice.Outline>().color = 1;
            }
        }
        isChoosingRoom = true;

        // The group just outlined becomes the one the next tap is compared with and the one
        // CancelOutline clears.
        curRoom = nextRoom;

    }

    public void CurRoomLvUp(Transform r)
    {
        // Unlike ChoosingRoom, r is outlined directly rather than its first child, and the
        // previous outline is not cleared first.
        nextRoom = r;
        DoOutline();
        
    }




}
