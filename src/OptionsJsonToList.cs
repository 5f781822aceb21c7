using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using LitJson;

#if UNITY_EDITOR
using UnityEditor;
#endif

#region 预先数据序列化
[System.Serializable]
public class OptionAttriRaw
{
    public string optionId;
    public string optionName;
    public string timeCost;
    public string pressureScore;
    public string spiritChg;
    public string tiredChg;
    public string joyChg;
    public string comfortChg;
    public string healthChg;
    public string statChg;
    public string animPosX;
    public string animPosY;
    public string animId;
    public string optionContent;
    public string optionIcon;
    public string unlockAchieve;
    public string unlockCount;
}

[System.Serializable]
public class OptionAttri
{
    public int optionId;
    public string optionName;
    public float timeCost;
    public float pressureScore;
    public float spiritChg;
    public float tiredChg;
    public float joyChg;
    public float comfortChg;
    public float healthChg;
    public int statChg;
    public float animPosX;
    public float animPosY;
    public int animTrigId;
    public string optionContent;

    //为了记录解锁信息创建的变量
    public int[] unlockAchieve;
    public int[] unlockCount;
}

#endregion

public class OptionsJsonToLists : MonoBehaviour
{
    private void Awake()
    {
        LoadOptionDataFromJson();
    }

    private List<OptionAttriRaw> m_optionList;
    public List<OptionAttri> optionListAll;

    //加载Json
    private void LoadOptionDataFromJson()
    {
        TextAsset optionDataJson = Resources.Load("JsonData/options") as TextAsset;
        // 这些数据从json file读出来就是string
        string jsonString = optionDataJson.text;
        // 传入数组的步骤要把普通的json文件就list化
        m_optionList = JsonMapper.ToObject<List<OptionAttriRaw>>(jsonString);

        //预处理
        foreach (var i in m_optionList)
        {
            //创建临时变量，容器
            OptionAttri optList = new OptionAttri();
            optList.optionId = int.Parse(i.optionId);
            optList.optionName = i.optionName;
            optList.timeCost = float.Parse(i.timeCost, CultureInfo.InvariantCulture);
            optList.pressureScore = float.Parse(i.pressureScore, CultureInfo.InvariantCulture);
            optList.spiritChg = float.Parse(i.spiritChg, CultureInfo.InvariantCulture);
            optList.tiredChg = float.Parse(i.tiredChg, CultureInfo.InvariantCulture);
            optList.joyChg =float.Parse(i.joyChg, CultureInfo.InvariantCulture);
            optList.comfortChg = float.Parse(i.comfortChg, CultureInfo.InvariantCulture);
            optList.healthChg = float.Parse(i.healthChg, CultureInfo.InvariantCulture);
            optList.statChg = int.Parse(i.statChg);
            optList.animPosX = float.Parse(i.animPosX, CultureInfo.InvariantCulture);
            optList.animPosY = float.Parse(i.animPosY, CultureInfo.InvariantCulture);
            optList.animTrigId = int.Parse(i.animId);
            optList.optionContent = i.optionContent;

            string[] ac = i.unlockAchieve.Split(',');
            string[] unCs = i.unlockCount.Split(',');

            optList.unlockCount = new int[unCs.Length];
            optList.unlockAchieve = new int[unCs.Length];

            for (int j = 0; j < unCs.Length; j++)
            {
                optList.unlockCount[j] = int.Parse(unCs[j]);
                optList.unlockAchieve[j] = int.Parse(ac[j]);
            }

            //List添加这个预处理再保存
            optionListAll.Add(optList);
        }

        m_optionList.Clear();
    }
}
