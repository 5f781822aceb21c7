using UnityEngine;
using UnityEngine.UI;

public class ChatBblAdaptor : MonoBehaviour
{
    //气泡里的消息
    public string msgStr;

    void Start()
    {
        GetComponentInChildren<Text>().text = msgStr;
    }
}
