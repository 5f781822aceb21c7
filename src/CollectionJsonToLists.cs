using System.Collections.Generic;
using UnityEngine;
using LitJson;

#if UNITY_EDITOR
using UnityEditor;
#endif

#region 预先数据序列化
[System.Serializable]
public class CollectionAttriRaw
{
    public string id;
    public string name;
    public string collContent;
    public string countDmd;
    public string areaLv;
    public string disArea;
}

[System.Serializable]
public class CollectionAttri
{
    public int collId;
    public string collName;
    public string collContent;
    public int needCount;
    public int[] areaLv;
    public int disArea;
}
#endregion

public class CollectionJsonToLists : MonoBehaviour
{
    private void Awake()
    {
        LoadCollDataFromJson();
    }

    private List<CollectionAttriRaw> m_CollectionList;
    public List<CollectionAttri> CollectionListAll;

    //加载Json
    private void LoadCollDataFromJson()
    {
        TextAsset StatDataJson = Resources.Load("JsonData/collection") as TextAsset;
        // 这些数据从json file读出来就是string
        string jsonString = StatDataJson.text;
        // 传入数组的步骤要把普通的json文件就list化
        m_CollectionList = JsonMapper.ToObject<List<CollectionAttriRaw>>(jsonString);

        //预处理
        foreach (var i in m_CollectionList)
        {
            //创建临时变量，容器
            CollectionAttri collList = new CollectionAttri();
            collList.collId = int.Parse(i.id);
            collList.collName = i.name;
            collList.collContent = i.collContent;
            collList.needCount = int.Parse(i.countDmd);
            collList.disArea = int.Parse(i.disArea);
            //重头戏，预处理areaLv
            collList.areaLv = new int[5];
            string[] alStrArr = new string[5]{i.areaLv.Substring(0,1),i.areaLv.Substring(1,1),i.areaLv.Substring(2,1),i.areaLv.Substring(3,1),
            i.areaLv.Substring(4,1)};

            //将这个字符串转化成list
            for (int j = 0; j < 5; j++)
            {
                collList.areaLv[j] = int.Parse(alStrArr[j]);
            }

            //List添加这个预处理再保存
            CollectionListAll.Add(collList);
        }

        m_CollectionList.Clear();

    }
}
