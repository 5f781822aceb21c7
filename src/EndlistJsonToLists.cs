using System.Collections.Generic;
using UnityEngine;
using LitJson;

#if UNITY_EDITOR
using UnityEditor;
#endif

#region 预先数据序列化
[System.Serializable]
public class EndlistAttriRaw
{
    public string endId;
    public string endType;
    public string endName;
    public string endContent;
    public string endImg;
    public string endCond0;
    public string endCond1;
    public string endCond2;
}

[System.Serializable]
public class EndlistAttri
{
    public int endId;
    public int endType;
    public string endName;
    public string endContent;
    public string endImg;
    public string endCond0;
    public int endCond1;
    public int endCond2;
}
#endregion

public class EndlistJsonToLists : MonoBehaviour
{
    private void Awake()
    {
        LoadCollDataFromJson();
    }

    private List<EndlistAttriRaw> m_EndlistList;
    public List<EndlistAttri> EndlistListAll;

    //加载Json
    private void LoadCollDataFromJson()
    {
        TextAsset StatDataJson = Resources.Load("JsonData/ending") as TextAsset;
        // 这些数据从json file读出来就是string
        string jsonString = StatDataJson.text;
        // 传入数组的步骤要把普通的json文件就list化
        m_EndlistList = JsonMapper.ToObject<List<EndlistAttriRaw>>(jsonString);

        //预处理
        foreach (var i in m_EndlistList)
        {
            //创建临时变量，容器
            EndlistAttri endList = new EndlistAttri();
            endList.endId = int.Parse(i.endId);
            endList.endType = int.Parse(i.endType);
            endList.endContent = i.endContent;
            endList.endName = i.endName;
            endList.endImg = i.endImg;
            endList.endCond0 = i.endCond0;
            endList.endCond1 = int.Parse(i.endCond1);
            endList.endCond2 = int.Parse(i.endCond2);

            //List添加这个预处理再保存
            EndlistListAll.Add(endList);
        }

        m_EndlistList.Clear();

    }
}
