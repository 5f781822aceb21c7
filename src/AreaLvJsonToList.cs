using System.Collections.Generic;
using UnityEngine;
using LitJson;

#if UNITY_EDITOR
using UnityEditor;
#endif

#region 预先数据序列化
[System.Serializable]
public class AreaLvRaw
{
    public double areaId;
    public double lv;
    public double exp;
    public string prefabName;
}

[System.Serializable]
public class AreaLv
{
    public int areaId;
    public int areaLv;
    public float areaLvUpExp;
    public string roomPreName;
}

[System.Serializable]
public class CurAreaLvs
{
    public int curAreaId;
    public int curAreaLv;
    public float curAreaExp;
    public float curAreaLvUpExpDmd;
}
#endregion

public class AreaLvJsonToList : MonoBehaviour
{
    private void Awake()
    {
        LoadAreaList();
    }

    private List<AreaLvRaw> m_areaLvList;
    public List<AreaLv> areaLvList;

    //加载Json
    private void LoadAreaList()
    {
        TextAsset areaLV = Resources.Load("JsonData/itemLv") as TextAsset;
        // 这些数据从json file读出来就是string
        string jsonString = areaLV.text;
        // 传入数组的步骤要把普通的json文件就list化
        m_areaLvList = JsonMapper.ToObject<List<AreaLvRaw>>(jsonString);

        //预处理
        foreach (var l in m_areaLvList)
        {
            //创建临时变量，容器
            AreaLv lv = new AreaLv();
            lv.areaId = int.Parse(l.areaId.ToString());
            lv.areaLv = int.Parse(l.lv.ToString());
            lv.areaLvUpExp = float.Parse(l.exp.ToString());
            lv.roomPreName = l.prefabName;

            //List添加这个预处理再保存
            areaLvList.Add(lv);
        }

        m_areaLvList.Clear();

    }
}
