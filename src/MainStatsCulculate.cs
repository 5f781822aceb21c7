/*
 * Runs the day-by-day simulation: it loads the saved stats and room levels, fills today's item
 * list, and turns each chosen option into changes to score, stats, time, room experience and
 * streak tracking. Start copies `_gameplayData` into local fields and spawns one room prefab per
 * area. UI clicks then call GetItemOptions, which sets `curItem` and `curChoosingArea`; the option
 * handlers read those fields. Every Change method writes its result back to `_gameplayData` at
 * once. When time runs out, ChangeDay recomputes the spirit band, which decides the next day's
 * items, music and chat.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class MainStatsCulculate : MonoBehaviour
{
    //计时器
    private float curTimeLeft;
    //当前情绪值
    public float curScore;
    //当前精神状态【4*5仅用于branch ending；更新了已解锁的区域】
    public int curSpriValue;
    //四个值
    private float curTiredValue;
    private float curJoyValue;
    private float curComfortValue;
    private float curHealthValue;
    //MainUIControl
    private MainSceneUIControl UIController;
    //selectChatTest
    private ChatSystem chatController;
    //PlayerController
    private PlayerInputControl playerCtrl;
    //outlineManager
    private OutlineManager outlineManager;

    //所有options列表
    private List<OptionAttri> optionListAll;
    //所有区域及等级
    private List<AreaLv> lvListAll;
    //今天可以选择的items及options
    public List<ItemToOpt> itemListOfCurDay;
    //现在开放的areaList 
    public List<CurAreaLvs> curAreaLvList;
    //当前选择的区域 
    public CurAreaLvs curChoosingArea;
    /// <summary>
    /// Room transform that SetCurAreaParent sets; the level-up animation and outline refresh act on
    /// it, so it must be set before AreaLevelUp runs.
    /// </summary>
    private Transform choosingAreaParent;
    /// <summary>
    /// Item last resolved by GetItemOptions; AreaExpGain and AreaLevelUp read its names.
    /// </summary>
    public ItemToOpt curItem;
    //currentOptionId连续选择计数[4*5用于将progressOption从动画转存]
    private int lastOpt;
    private int combo;
    private int repeatTime = 0;
    private int lastOptId;
    /// <summary>
    /// ChangeDay plays the ending instead of advancing once the saved day reaches this value.
    /// </summary>
    private int enddays = 9;//结束的天数


    /// <summary>
    /// Finds the scripts by fixed object names; each named object must exist in the scene before
    /// Awake.
    /// </summary>
    private void Awake()
    {
        //调用其他脚本
        UIController = GameObject.Find("EventSystem").GetComponent<MainSceneUIControl>();
        playerCtrl = GameObject.Find("EventSystem").GetComponent<PlayerInputControl>();
        chatController = GameObject.Find("EventSystem").GetComponent<ChatSystem>();
        outlineManager = GameObject.Find("Main Camera").GetComponent<OutlineManager>();
    }

    //游戏开始
    private void Start()
    {
        //非常重要，所有items和options的数据来自这里。
        optionListAll = gameObject.GetComponent<OptionsJsonToLists>().optionListAll;
        lvListAll = GetComponent<AreaLvJsonToList>().areaLvList;

        //update at 7th,后面就要放到胜利条件里
        if (_gameplayData._curBedroomLv == 0)
        {
            // A bedroom level of 0 is taken to mean nothing is loaded yet, so the saved data is
            // read before any field is copied from it.
            _gameplayData.LoadAllData();
        }

        //update at 7th，重要！ Load储存数据。

        curScore = _gameplayData._curScore;
        // Local copies of the saved stats; from here the Change methods keep both copies in step.
        curJoyValue = _gameplayData._curJoy;
        curComfortValue = _gameplayData._curComfort;
        curHealthValue = _gameplayData._curHealth;
        curSpriValue = _gameplayData._curSpirit;
        curTiredValue = _gameplayData._curTired;
        curTimeLeft = _gameplayData._curTime;

        //每天区域
        LoadAreaLvList();
        //读滚动条
        LoadGameScene();
    }

    //初始化读档场景内容
    private void LoadGameScene()
    {
        // Loading goes through StartNewDay(true), so the saved time left is kept rather than reset
        // to 16.
        UIController.ChangeDayAnim(_gameplayData._curDay);
        StartNewDay(true);
    }

    //加入并读当前可进入区域lvlist
    private void LoadAreaLvList()
    {
        // Each area has one config row per level. Only the row whose level equals the saved level
        // is added and instantiated, so each area id with a matching row gives one entry in
        // curAreaLvList.
        foreach (var i in lvListAll)//roomName
        {
            if (i.areaId == 1)
            {
                // Saved levels above 5 are capped and written back. Example: a saved bedroom level
                // of 7 becomes 5 and loads bedroom_5.
                if (_gameplayData._curBedroomLv>5){_gameplayData._curBedroomLv=5;}
                if (i.areaLv == _gameplayData._curBedroomLv)
                {
                    // The saved experience carries over, but the threshold comes from the config
                    // row; isLvUp false leaves curChoosingArea untouched.
                    AddAreaLvToList(i.areaId, i.areaLv, _gameplayData._curBedExp, i.areaLvUpExp, false);
                    var posgo =  GameObject.Find("bed");
                    var detName = "bedroom_" + i.areaLv; 
                    var roomPre = Resources.Load("Prefabs/RoomPre/"+detName) as GameObject;
                    Instantiate(roomPre, posgo.transform);
                    
                }
            }
            else if (i.areaId == 2)
            {
                if (_gameplayData._curLivingLv>5){_gameplayData._curLivingLv=5;}
                if (i.areaLv == _gameplayData._curLivingLv)
                {
                    AddAreaLvToList(i.areaId, i.areaLv, _gameplayData._curLivExp, i.areaLvUpExp, false);
                    var posgo =  GameObject.Find("tv");
                    var detName = "living_" + i.areaLv; 
                    var roomPre = Resources.Load("Prefabs/RoomPre/"+detName) as GameObject;
                    Instantiate(roomPre, posgo.transform);
                }
            }
            else if (i.areaId == 3)
            {
                if (_gameplayData._curReadingLv>5){_gameplayData._curReadingLv=5;}
                if (i.areaLv == _gameplayData._curReadingLv)
                {
                    AddAreaLvToList(i.areaId, i.areaLv, _gameplayData._curReadExp, i.areaLvUpExp, false);
                    var posgo =  GameObject.Find("computer");
                    var detName = "reading_" + i.areaLv;
                    var roomPre = Resources.Load("Prefabs/RoomPre/"+detName) as GameObject;
                    Instantiate(roomPre, posgo.transform);
                }

            }
            else if (i.areaId == 4)
            {
                if (_gameplayData._curKitchenLv>5){_gameplayData._curKitchenLv=5;}
                if (i.areaLv == _gameplayData._curKitchenLv)
                {
                    AddAreaLvToList(i.areaId, i.areaLv, _gameplayData._curKitExp, i.areaLvUpExp, false);
                    var posgo =  GameObject.Find("kitchen");
                    var detName = "kitchen_" + i.areaLv; 
                    var roomPre = Resources.Load("Prefabs/RoomPre/"+detName) as GameObject;
                    Instantiate(roomPre, posgo.transform);
                }
            }
            else if (i.areaId == 5)
            {
                if (_gameplayData._curExerciseLv>5){_gameplayData._curExerciseLv=5;}
                if (i.areaLv == _gameplayData._curExerciseLv)
                {
                    AddAreaLvToList(i.areaId, i.areaLv, _gameplayData._curExerExp, i.areaLvUpExp, false);
                    var posgo =  GameObject.Find("physics");
                    var detName = "exercise_" + i.areaLv;
                    var roomPre = Resources.Load("Prefabs/RoomPre/"+detName) as GameObject;
                    Instantiate(roomPre, posgo.transform);
                }
            }
        }
    }

    //存当前的区域【测试储存】
    private void SaveAreaLvs(int id, int lv, float exp)
    {
        // Ids map as 1 bedroom, 2 living, 3 reading, 4 kitchen, 5 exercise, the same mapping
        // LoadAreaLvList uses; any other id saves nothing.
        switch (id)
        {
            case 1:
                _gameplayData._ChangeCurBedroomLv(lv, exp);
                break;
            case 2:
                _gameplayData._ChangeCurLivingLv(lv, exp);
                break;
            case 3:
                _gameplayData._ChangeCurReadingLv(lv, exp);
                break;
            case 4:
                _gameplayData._ChangeCurKitchenLv(lv, exp);
                break;
            case 5:
                _gameplayData._ChangeCurExercisLv(lv, exp);
                break;
        }
    }


    //加入解锁的区域
    private void AddAreaLvToList(int id, int lv, float curExp, float allExp, bool isLvUp)
    {
        // A new CurAreaLvs is made on each call and appended. With isLvUp it also becomes
        // curChoosingArea, which is how AreaLevelUp swaps the selection to the new level.
        CurAreaLvs ca = new CurAreaLvs();
        ca.curAreaId = id;
        ca.curAreaLv = lv;
        ca.curAreaExp = curExp;
        ca.curAreaLvUpExpDmd = allExp;
        curAreaLvList.Add(ca);
        if (isLvUp)
        {
            curChoosingArea = ca;
        }
    }
    //创建产生房间中的道具    
    private void SpawnAreaAtBeginning(string itemName)
    {
        _roomItemSpawnAnim.DoSpawnRoomAnimation(itemName, choosingAreaParent);
    }
    //提高当前区域exp，查看是否要升级并作升级
    public void AreaExpGain(float exp)
    {
        // Needs curChoosingArea and curItem from GetItemOptions. Example: exp 2 of 3 plus 1
        // reaches 3, so below level 5 the room levels up and is saved with exp 0. At level 5 with
        // the threshold reached, neither branch below displays or saves.
        curChoosingArea.curAreaExp += exp;
        if (curChoosingArea.curAreaExp >= curChoosingArea.curAreaLvUpExpDmd)
        {
            if (curChoosingArea.curAreaLv < 5)
            {
                // AreaLevelUp replaces curChoosingArea, so the save below reads the new level.
                AreaLevelUp();
                //储存升级信息。
                SaveAreaLvs(curChoosingArea.curAreaId, curChoosingArea.curAreaLv, 0);
            }
        }
        else
        {
            // Progress bar value is exp over threshold. Example: 1 of 4 shows 0.25.
            UIController.DisplayAreaLv(curItem.itemDisName, curChoosingArea.curAreaExp / curChoosingArea.curAreaLvUpExpDmd);
            //存不升级的exp
            SaveAreaLvs(curChoosingArea.curAreaId, curChoosingArea.curAreaLv, curChoosingArea.curAreaExp);
        }
    }
    //提高当前区域选择Counting
    public void AreaCountGain()
    {
        int addOne = 1;//Count++,存
        // Adds one to the saved pick count of the current area; ids outside 1–5 change nothing.
        switch (curChoosingArea.curAreaId)
        {
            case 1:
                _gameplayData._ChangeCurBedroomCount(addOne);
                break;
            case 2:
                _gameplayData._ChangeCurLivingCount(addOne);
                break;
            case 3:
                _gameplayData._ChangeCurReadingCount(addOne);
                break;
            case 4:
                _gameplayData._ChangeCurKitchenCount(addOne);
                break;
            case 5:
                _gameplayData._ChangeCurExercisCount(addOne);
                break;

        }

    }

    //区域升级
    public void AreaLevelUp()
    {
        // Looks for the config row one level above the current one. If none exists, the list and
        // selection stay as they are, but the options are still reloaded.
        foreach (var i in lvListAll)
        {
            if (i.areaId == curChoosingArea.curAreaId && i.areaLv == curChoosingArea.curAreaLv + 1)
            {
                //移除旧的lv配置并添加新的，并重置exp
                curAreaLvList.Remove(curChoosingArea);
                // Exp restarts at 0 against the new level's threshold, and isLvUp makes this entry
                // curChoosingArea.
                AddAreaLvToList(i.areaId, i.areaLv, 0, i.areaLvUpExp, true);
                print("level up!");
                LevelingUp(i.roomPreName);
                break;
            }
        }
        // Reloads options so the item matching the new area level is picked up.
        GetItemOptions(curItem.itemName);
    }
    //升级用的
    private void LevelingUp(string newRoom)
    {
        // Destroys the old room visuals under choosingAreaParent and spawns the new prefab named
        // by roomPreName in the same place.
        _roomItemSpawnAnim.DoDestoryRoomAnimation(choosingAreaParent);
        _roomItemSpawnAnim.DoSpawnRoomAnimation(newRoom, choosingAreaParent);
        outlineManager.CurRoomLvUp(choosingAreaParent); //需要检测，显示并更新时候的OUTLINE。
        // Invoke finds the method by its string name one second later, so a rename of
        // ShowRoomCollItem must update this string.
        Invoke("ShowRoomCollItem", 1.0f);
    }
    //升级完后解锁家具显示
    private void ShowRoomCollItem()
    {
        UIController.ShowRoomCollItem();
    }


    //新一天开始
    public void StartNewDay(bool isLoading)
    {
        // Today's list is rebuilt from the full item list, keeping only items whose spiritDem
        // equals the current spirit band.
        itemListOfCurDay.Clear();
        List<ItemToOpt> itemLists = GetComponent<ItemJsonToList>().itemToOptListAll;
        //精力确定各日item列表
        foreach (var item in itemLists)
        {
            if (item.spiritDem == curSpriValue)
            {
                itemListOfCurDay.Add(item);
            }
        }
        //初始化ui界面
        if (!isLoading)
        {
            playerCtrl.isPlayingAnim = false;
            // Only a real new day resets time to 16 and saves it; a load keeps the saved time.
            curTimeLeft = 16;//新一天，时间恢复初始，存。
            _gameplayData._ChangeCurTime(curTimeLeft);
        }
        // Spirit values 1–5 choose music tracks 0–4.
        GameObject.Find("Main Camera").GetComponent<MusicSwitchLogic>().ChangeMusic(curSpriValue - 1);
        //手机上给出本周的闲聊消息
        chatController.ClearAllMsgOptions();
        chatController.GetIdleListOfCurSprit(curSpriValue);
        chatController.GetRandomIdleMsg();

    }

    //区点后得到对item的所有options
    public void GetItemOptions(string chosenName)//此处string为button。name
    {

        // Several items can share a name, one per area level. The loop keeps the first one whose
        // itemLv equals the level of its area. If none match, curItem keeps its earlier value, but
        // curChoosingArea still points at the last matched name's area.
        foreach (ItemToOpt item in itemListOfCurDay)
        {
            if (item.itemName == chosenName)
            {
                curChoosingArea = curAreaLvList.Find(area => area.curAreaId == item.areaId);
                if (item.itemLv == curChoosingArea.curAreaLv)
                {
                    curItem = item;
                    break;
                }
            }
        }
        //从当前的optionId里轮查。
        int[] optSet = new int[] { curItem.optionId1, curItem.optionId2, curItem.optionId3, curItem.optionId4, curItem.optionId5, curItem.optionId6 };

        List<OptionAttri> curOptionList = new List<OptionAttri>();
        foreach (var optId in optSet)//轮查找，找到id并赋值
        {
            // An option id of 0 marks an empty slot of the six.
            if (optId != 0)
            {
                OptionAttri t = optionListAll.Find(opt => opt.optionId == optId);
                curOptionList.Add(t);

            }
        }
        //清理上一个list?
        UIController.ClearCurOptMenu();
        // The old menu is cleared first so options do not pile up across clicks.
        UIController.DisplayItemOptions(curOptionList);
        UIController.DisplayAreaLv(curItem.itemDisName, curChoosingArea.curAreaExp / curChoosingArea.curAreaLvUpExpDmd);
    }

    public void SetCurAreaParent(Transform par)
    {
        // Also tells the outline manager which room is chosen.
        choosingAreaParent = par;
        outlineManager.ChoosingRoom(par);
    }

    //换天，到结束天数时结束。
    public void ChangeDay()
    {
        // Example: with enddays 9, day 8 advances to 9, and a later call on day 9 plays the
        // ending.
        int curDay = _gameplayData._curDay;
        //end the game.[click]
        if (curDay >= enddays)
        {
            UIController.PlayEnding();

        }


        else
        {
            curDay++;
            print("enddays++" + curDay);
            // Order matters: the spirit band is recomputed before StartNewDay, so the new day's
            // items, music and chat use the new value. The day is saved only after these steps
            // run.
            CulculateEndDayAttri();
            UIController.ChangeDayAnim(curDay);
            StartNewDay(false);
            _gameplayData._ChangeCurDay(curDay); //储存，新的一天从0开始。
            playerCtrl.isShowRoomName = false;
            outlineManager.CancelOutline(false);
        }
    }

    //动图界面选择按钮按下后减少时间23*/23=6min？。
    //当时间为0，触发换天。
    public void ChangeTimeLeft(float time)
    {
        // The saved time is the value after subtraction, before any zeroing below.
        curTimeLeft -= time;
        _gameplayData._ChangeCurTime(curTimeLeft); //储存
        // The 0.1 margin treats float leftovers as used up. Example: 16 minus costs of 6, 6 and
        // 3.95 leaves 0.05, which ends the day.
        if (curTimeLeft <= 0.1f)
        {
            playerCtrl.isPlayingAnim = true;
            curTimeLeft = 0;
            UIController.ClearCurOptMenu();
            outlineManager.CancelOutline(false);
            // Input stays locked while the change-day call waits one second.
            Invoke("ChangeDay", 1);
        }
    }

    //是Score多少多个dely分着计分
    public void ChangeScore(OptionAttri curOption)
    {
        // The score is pressureScore times timeCost, scaled by q. For each stat, the part of the
        // change that fits is the headroom to 100 if the sum goes above 100, the current value if
        // it goes below 0, and the size of the change otherwise. q is the fitted parts over the
        // sum of the requested sizes. Example: tired 90 +20 fits 10 and joy 50 −10 fits 10, so q =
        // 20/30; with pressure 3 and time 2, k = 6 × 0.667 = 4. It reads the stats before they
        // change, so callers run it first.
        float changeScore = curOption.pressureScore * curOption.timeCost;
        //疲劳度。注：增减additive，所以第一个身为负。
        float tireValue = curTiredValue + curOption.tiredChg > 100 ? 100 - curTiredValue : curTiredValue + curOption.tiredChg < 0 ? curTiredValue : Math.Abs(curOption.tiredChg);
        //愉悦度
        float joyValue = curJoyValue + curOption.joyChg > 100 ? 100 - curJoyValue : curJoyValue + curOption.joyChg < 0 ? curJoyValue : Math.Abs(curOption.joyChg);
        //舒适度
        float comfortValue = curComfortValue + curOption.comfortChg > 100 ? 100 - curComfortValue : curComfortValue + curOption.comfortChg < 0 ? curComfortValue : Math.Abs(curOption.comfortChg);
        //健康度
        float healthValue = curHealthValue + curOption.healthChg > 100 ? 100 - curHealthValue : curHealthValue + curOption.healthChg < 0 ? curHealthValue : Math.Abs(curOption.healthChg);
        //各项
        float q = (tireValue + joyValue + comfortValue + healthValue) / (Math.Abs(curOption.tiredChg) + Math.Abs(curOption.joyChg) + Math.Abs(curOption.comfortChg) + Math.Abs(curOption.healthChg));
        //总数
        float k = changeScore * q;
        // Passes k on to `_gameplayData`; curScore is not changed here.
        _gameplayData._ChangeCurScore(k);
    }

    //取消更新精神状态值【4*5】没更新，该功能开放，非核心功能。按精神状态不一样给ending。
    private void CulculateEndDayAttri()
    {
        // Ranges from −100 to 300 while each stat stays within 0–100.
        float totalValue = curHealthValue + curComfortValue + curJoyValue - curTiredValue;

        // Bands: below −20 gives spirit 1, below 60 gives 2, below 140 gives 3, below 220 gives 4,
        // up to 300 gives 5. Joy and comfort then fall by 5, 10, 15, 20 and 30 in turn. Example:
        // health 80, comfort 70, joy 60, tired 30 sum to 180, giving spirit 4, joy 40 and comfort
        // 50.
        if (totalValue < -20)
        {
            curSpriValue = 1;
            ChangeJoyValue(-5);
            ChangeComfortValue(-5);
        }
        else if (totalValue < 60)
        {
            curSpriValue = 2;
            ChangeJoyValue(-10);
            ChangeComfortValue(-10);
        }
        else if (totalValue < 140)
        {
            curSpriValue = 3;
            ChangeJoyValue(-15);
            ChangeComfortValue(-15);
        }
        else if (totalValue < 220)
        {
            curSpriValue = 4;
            ChangeJoyValue(-20);
            ChangeComfortValue(-20);
        }
        else if (totalValue <= 300)
        {
            curSpriValue = 5;
            ChangeJoyValue(-30);
            ChangeComfortValue(-30);
        }
        print("cursp" + curSpriValue);
        // Saves the band, then the tired adjustment runs after the joy and comfort drops.
        _gameplayData._CountCurSpirit(curSpriValue);
        CalculateEndDayTired();
    }

    private void CalculateEndDayTired()
    {
        //【胡扯但他说了算了这是】精神状态比较低就不用管了，100的时候自动扣叭。
        if (curTiredValue >= 50)
        {
            // Tiredness moves 10% of the way toward 50 overnight. Example: 80 drops by 3 to 77.
            float minusTiredValue = (curTiredValue - 50) * 0.1f;
            ChangeTiredValue(-minusTiredValue);
        }
        //精神状态比较高回复疲倦这方便7th.
        else
        {
            // Example: 20 rises by 3 to 23.
            float addTiredValue = (50 - curTiredValue) * 0.1f;
            ChangeTiredValue(addTiredValue);
        }
    }

    //00 01 01 03 03
    public void CountOptRepeatTimes(int id)
    {
        //用上一个id来判断连续选择的次数
        if (id == lastOptId)
        {
            // Picking the same option again counts a repeat. Example: A, A, A leaves repeatTime at
            // 0, then 1, then 2.
            repeatTime++;
            // The third pick in a row is the first to show the unhappy face.
            if (repeatTime >= 2)
            {
                print("连续选了3次以上，should - health");
                GameObject character = GameObject.Find("Char");
                GameObject unhappyObject = character.transform.Find("look/nohappy").gameObject;
                unhappyObject.SetActive(true);

                Invoke("hideUnhappy", 1.5f);

                // The health loss grows with the streak: 2 on the third pick, 3 on the fourth, and
                // so on.
                ChangeHealthValue(-repeatTime);
                UIController.RefreshAttValue();
            }
        }
        else
        {
            // A different option starts a new streak and hides any unhappy face at once.
            lastOptId = id;
            repeatTime = 0;
            GameObject unhappyObject = GameObject.Find("Char/look/nohappy");
            if (unhappyObject != null)
            {
                unhappyObject.SetActive(false);
            }
        }
    }



    private void hideUnhappy()
    {
        GameObject character = GameObject.Find("Char");
        GameObject unhappyObject = character.transform.Find("look/nohappy").gameObject;
        unhappyObject.SetActive(false);

    }

    //改变四个值
    public void ChangeJoyValue(float joy)
    {
        // Each of the four Change methods adds its delta, clamps to 0–100 and saves the clamped
        // value. Example: joy 95 + 10 stores 100.
        curJoyValue += joy;
        if (curJoyValue > 100)
        {
            curJoyValue = 100;
        }
        else if (curJoyValue < 0)
        {
            curJoyValue = 0;
        }
        _gameplayData._ChangeCurJoy(curJoyValue);
    }

    public void ChangeComfortValue(float comf)
    {
        curComfortValue += comf;
        if (curComfortValue > 100)
        {
            curComfortValue = 100;
        }
        else if (curComfortValue < 0)
        {
            curComfortValue = 0;
        }
        _gameplayData._ChangeCurComfort(curComfortValue);
    }

    public void ChangeTiredValue(float tir)
    {
        curTiredValue += tir;
        if (curTiredValue > 100)
        {
            curTiredValue = 100;
        }
        else if (curTiredValue < 0)
        {
            curTiredValue = 0;
        }
        _gameplayData._ChangeCurTired(curTiredValue);
    }

    public void ChangeHealthValue(float health)
    {
        curHealthValue += health;
        if (curHealthValue > 100)
        {
            curHealthValue = 100;
        }
        else if (curHealthValue < 0)
        {
            curHealthValue = 0;
        }
        _gameplayData._ChangeCurHealth(curHealthValue);
    }



}
