/*
 * Drives a chat panel where the player picks from up to three message buttons. Each pick posts a
 * left bubble, spends time through MainStatsCulculate, and 0.6 s later posts the matching reply as
 * a right bubble. sendMsgIdList holds the offered ids, with 0 marking an empty slot: slot 0 holds
 * an idle message from idleMsgList, and slots 1 and 2 hold triggered messages.
 * GetIdleListOfCurSprit must fill idleMsgList before an idle message is drawn. Start must find
 * MsgJsonToList and the GlobalController object before any message is sent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChatSystem : MonoBehaviour
{
    public Transform chatContent;
    public GameObject bblLeftPre;
    public GameObject bblRightPre;
    public MsgJsonToList msgLists;
    public List<SendMsg> idleMsgList;

    /// <summary>
    /// Offer slots; a value of 0 means the slot is free to refill.
    /// </summary>
    public int[] sendMsgIdList = new int[3];

    public Transform sendMsgOptionRect;
    public GameObject sendMsgOptBtnPre;

    /// <summary>
    /// Reply ids waiting for SendReplyMsg, one per send, consumed in send order.
    /// </summary>
    private Queue<int> curReplyIds = new Queue<int>();

    private GameObject globalController;
    void Start()
    {
        msgLists = gameObject.GetComponent<MsgJsonToList>();
        globalController = GameObject.Find("GlobalController");
    }
    /// <summary>
    /// Rebuilds idleMsgList from the send messages whose id lies in the thousand-block for spr: spr
    /// 1 keeps 11000–11999 and spr 5 keeps 15000–15999, so id 12045 is kept only for spr 2. Any
    /// other spr leaves the list empty.
    /// </summary>
    public void GetIdleListOfCurSprit(int spr)
    {
        idleMsgList.Clear();
        switch (spr)
        {
            case 1:
                foreach (SendMsg msg in msgLists.sendMsgList)
                {
                    if (msg.msgId >= 11000 && msg.msgId < 12000)
                    {
                        idleMsgList.Add(msg);
                    }
                }
                break;
            case 2:
                foreach (SendMsg msg in msgLists.sendMsgList)
                {
                    if (msg.msgId >= 12000 && msg.msgId < 13000)
                    {
                        idleMsgList.Add(msg);
                    }
                }
                break;
            case 3:
                foreach (SendMsg msg in msgLists.sendMsgList)
                {
                    if (msg.msgId >= 13000 && msg.msgId < 14000)
                    {
                        idleMsgList.Add(msg);
                    }
                }
                break;
            case 4:
                foreach (SendMsg msg in msgLists.sendMsgList)
                {
                    if (msg.msgId >= 14000 && msg.msgId < 15000)
                    {
                        idleMsgList.Add(msg);
                    }
                }
                break;
            case 5:
                foreach (SendMsg msg in msgLists.sendMsgList)
                {
                    if (msg.msgId >= 15000 && msg.msgId < 16000)
                    {
                        idleMsgList.Add(msg);
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount stays fixed while these loops
    /// run; sendMsgIdList is left unchanged.
    /// </summary>
    public void ClearAllMsgOptions()
    {
        for (int i = 0; i < sendMsgOptionRect.childCount; i++)
        {
            Destroy(sendMsgOptionRect.GetChild(i).gameObject);
        }
        for (int i = 0; i < chatContent.childCount; i++)
        {
            Destroy(chatContent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Picks a uniformly random idle message, stores it in slot 0 and shows its button; idleMsgList
    /// must not be empty.
    /// </summary>
    public void GetRandomIdleMsg()
    {
        int idleIndex = Random.Range(0, idleMsgList.Count);
        sendMsgIdList[0] = idleMsgList[idleIndex].msgId;
       
       
        GenerateSendMsgOptBtn(idleMsgList[idleIndex].msgId);
    }
    /// <summary>
    /// An empty slot 0 is refilled with an idle message first. The new id then takes slot 1, else
    /// slot 2; when both are full, slot 1's button is destroyed, slot 2 shifts to slot 1 and the
    /// new id takes slot 2. Example: {11003, 20001, 20002} plus 20003 gives {11003, 20002, 20003}.
    /// </summary>
    public void AddTriggeredMsgToList(int trigMsgId)
    {
        if (sendMsgIdList[0] == 0)
        {
            print("generate a new idle opt");
            GetRandomIdleMsg();
        }
        if (sendMsgIdList[1] == 0)
        {
            sendMsgIdList[1] = trigMsgId;
            GenerateSendMsgOptBtn(trigMsgId);
        }
        else if (sendMsgIdList[2] == 0)
        {
            sendMsgIdList[2] = trigMsgId;
            GenerateSendMsgOptBtn(trigMsgId);
        }
        //存放了至少两个选项，生成一个触发话题并且去掉第一个话题
        else
        {
            for (int i = 0; i < sendMsgOptionRect.childCount; i++)
            {
                SendMsgButton sb = sendMsgOptionRect.GetChild(i).gameObject.GetComponent<SendMsgButton>();
                // Only the first button carrying that id is removed.
                if (sb.msgId == sendMsgIdList[1])
                {
                    Destroy(sb.gameObject); break;
                }
            }
            sendMsgIdList[1] = sendMsgIdList[2];
            sendMsgIdList[2] = trigMsgId;
            GenerateSendMsgOptBtn(trigMsgId);
        }
    }

    /// <summary>
    /// Zeroes every slot holding delId so AddTriggeredMsgToList can refill it.
    /// </summary>
    public void ClearSendMsg(int delId)
    {
        for (int i = 0; i < sendMsgIdList.Length; i++)
        {
            if (sendMsgIdList[i] == delId)
            {
                sendMsgIdList[i] = 0;

            }
        }
    }

    /// <summary>
    /// Creates a button carrying id, labelled with the title of the first send message with that
    /// id.
    /// </summary>
    public void GenerateSendMsgOptBtn(int id)
    {
        GameObject msgPic = Instantiate(sendMsgOptBtnPre);


        msgPic.GetComponent<SendMsgButton>().msgId = id;
        string msgTitle = msgLists.sendMsgList.Find(msg => msg.msgId == id).msgTitle;
        msgPic.GetComponentInChildren<Text>().text = msgTitle;

        msgPic.transform.SetParent(sendMsgOptionRect);
        // SetParent keeps world scale by default, so localScale is reset to match the parent.
        msgPic.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Posts the message's content as a left bubble, charges 0.5 through ChangeTimeLeft, refreshes
    /// the attribute display, frees the message's slot and schedules the reply.
    /// </summary>
    public void SendNewMsgWithString(int msgId)
    {
        GameObject bblObj = Instantiate(bblLeftPre);
        SendMsg sendMsg = msgLists.sendMsgList.Find(se => se.msgId == msgId);
        // Queued for SendReplyMsg, which runs 0.6 s later, so each send gets its own reply in order.
        curReplyIds.Enqueue(sendMsg.msgReId);
        bblObj.GetComponent<ChatBblAdaptor>().msgStr = sendMsg.msgContent;
        bblObj.transform.SetParent(chatContent);
        bblObj.transform.localScale = Vector3.one;
        globalController.GetComponent<MainStatsCulculate>().ChangeTimeLeft(0.5f);
        transform.GetComponent<MainSceneUIControl>().RefreshAttValue();
        ClearSendMsg(msgId);
        Invoke("SendReplyMsg", 0.6f);
    }

    //new order msgId->replyMsgId  
    public void SendReplyMsg()
    {
        // Takes the oldest queued reply id, finds its reply text and posts it as a right bubble.
        GameObject bblObj = Instantiate(bblRightPre);
        int curReplyId = curReplyIds.Dequeue();
        ReplyMsg replyMsg = msgLists.replyMsgList.Find(re => re.replyId == curReplyId);
        bblObj.GetComponent<ChatBblAdaptor>().msgStr = replyMsg.replyContent;
        bblObj.transform.SetParent(chatContent);
        bblObj.transform.localScale = Vector3.one;

        print("should have reply msg sent");

    }
}
