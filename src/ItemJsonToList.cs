using System.Collections.Generic;
using UnityEngine;
using LitJson;

#if UNITY_EDITOR
using UnityEditor;
#endif

#region 预先数据序列化
[System.Serializable]
public class ItemToOptRaw
{
    public string itemId;
    public string areaId;
    public string itemName;
    public string itemDisName;
    public string itemLv;
    public string spiritDem;
    public string optionId1;
    public string optionId2;
    public string optionId3;
    public string optionId4;
    public string optionId5;
    public string optionId6;
}

[System.Serializable]
public class ItemToOpt
{
    public int itemId;
    public int areaId;
    public string itemName;
    public string itemDisName;
    public int itemLv;
    public int spiritDem;
    public int optionId1;
    public int optionId2;
    public int optionId3;
    public int optionId4;
    public int optionId5;
    public int optionId6;
}

#endregion

public class ItemJsonToList : MonoBehaviour
{
    private void Awake()
    {
        LoadItemToOptList();
    }

    //加载进来
    private List<ItemToOptRaw> m_itemToOptList;
    public List<ItemToOpt> itemToOptListAll;

    //加载Json
    private void LoadItemToOptList()
    {
        TextAsset itemToOption = Resources.Load("JsonData/itemsToOptions") as TextAsset;
        // 这些数据从json file读出来就是string
        string jsonString = itemToOption.text;
        // 传入数组的步骤要把普通的json文件就list化
        m_itemToOptList = JsonMapper.ToObject<List<ItemToOptRaw>>(jsonString);

        //预处理
        foreach (var i in m_itemToOptList)
        {
            //创建临时变量，容器
            ItemToOpt item = new ItemToOpt();
            item.itemId = int.Parse(i.itemId);
            item.areaId = int.Parse(i.areaId);
            item.itemName = i.itemName;
            item.itemDisName = i.itemDisName;
            item.itemLv = int.Parse(i.itemLv);
            item.spiritDem = int.Parse(i.spiritDem);
            item.optionId1 = int.Parse(i.optionId1);
            item.optionId2 = int.Parse(i.optionId2);

            //如果不为空，再给其赋值
            if (i.optionId3!=null)
            {
                item.optionId3 = int.Parse(i.optionId3);

                if (i.optionId4!=null)
                {
                    item.optionId4 = int.Parse(i.optionId4);

                    if (i.optionId5!=null)
                    {
                        item.optionId5 = int.Parse(i.optionId5);

                        if (i.optionId6 != null)
                        {
                            item.optionId6 = int.Parse(i.optionId6);
                        }
                    }
                }
            }

            //List添加这个预处理再保存
            itemToOptListAll.Add(item);
        }

        m_itemToOptList.Clear();

    }
}
