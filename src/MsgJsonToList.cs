using System.Collections.Generic;
using UnityEngine;
using LitJson;

#if UNITY_EDITOR
using UnityEditor;
#endif

#region 原json
public class SendMsgRaw
{
    public string msgId;
    public string msgTitle;
    public string msgContent;
    public string msgReply;
}

public class ReplyMsgRaw
{
    public string replyId;
    public string replyContent;
}
#endregion

#region 预先数据序列化
[System.Serializable]
public class SendMsg
{
    public int msgId;
    public string msgTitle;
    public string msgContent;
    public int msgReId;
}

[System.Serializable]
public class ReplyMsg
{
    public int replyId;
    public string replyContent;
}

#endregion

public class MsgJsonToList : MonoBehaviour
{
    private void Awake()
    {
        LoadSendMsgToList();
        LoadReplyMsgToList();
    }

    private List<SendMsgRaw> sendMsgListRaw;
    private List<ReplyMsgRaw> replyListRaw;

    //把二次处理好的扪进来
    public List<SendMsg> sendMsgList;
    public List<ReplyMsg>  replyMsgList;

    //加载Json
    private void LoadSendMsgToList()
    {
        TextAsset sendMsg = Resources.Load("JsonData/chatSendMsg") as TextAsset;
        // 这些数据从json file读出来就是string
        string jsonString = sendMsg.text;
        // 传入数组的步骤要把普通的json文件就list化
        sendMsgListRaw = JsonMapper.ToObject<List<SendMsgRaw>>(jsonString);

        //预处理
        foreach (var t in sendMsgListRaw)
        {
            //创建临时变量，容器
            SendMsg msg = new SendMsg();
            msg.msgId = int.Parse(t.msgId);
            msg.msgTitle = t.msgTitle;
            msg.msgContent = t.msgContent;
            msg.msgReId = int.Parse(t.msgReply);

            //List添加这个预处理再保存
            sendMsgList.Add(msg);
        }

        sendMsgListRaw.Clear();
    }

    //加载Json
    private void LoadReplyMsgToList()
    {
        TextAsset replyMsg = Resources.Load("JsonData/chatReplyMsg") as TextAsset;
        // 这些数据从json file读出来就是string
        string jsonString = replyMsg.text;
        // 传入数组的步骤要把普通的json文件就list化
        replyListRaw = JsonMapper.ToObject<List<ReplyMsgRaw>>(jsonString);

        //预处理
        foreach (var t in replyListRaw)
        {
            //创建临时变量，容器
            ReplyMsg rm = new ReplyMsg();
            rm.replyId = int.Parse(t.replyId);
            rm.replyContent = t.replyContent;

            //List添加这个预处理再保存
            replyMsgList.Add(rm);
        }

        replyListRaw.Clear();
    }
}
