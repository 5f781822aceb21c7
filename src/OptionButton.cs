/*
 * Handles one option button's two-step choice: the first click previews the option, and the second
 * click commits it. A preview highlights the button, fills the text, shows stat-change arrows and
 * adds a play icon. A commit applies collection unlocks, then hands the option to
 * MainStatsCulculate for stats, time, room experience and streaks. The selection state lives in
 * `_isSelectingThis`, with OptionGroup resetting the other buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class OptionButton : MonoBehaviour
{
    public OptionAttri curOption;

    public Text optionText;

    public Text optionTitle;
    public int showOptionId;
    public float playPosx;
    private MainStatsCulculate statsManager;
    private MainSceneUIControl uiController;
    private OutlineManager outlineManager;
    private Button thisBtn;
    private GameObject player;
    private GameObject dialogBox;
    private Animation anim;
    private SoundEffectManager soundManager;
    
    private GameObject OptionPnl;
    private Transform optionPlaytran;

    /// <summary>
    /// True between a preview click and a commit click; it decides which branch OnClick takes.
    /// </summary>
    private bool _isSelectingThis = false;//远处选项和此区域既选择状态才会返回多选
    // Use this for initialization
    void Start()
    {
        // Finds the scene objects by fixed names; each must exist when Start runs.
        thisBtn = gameObject.GetComponent<Button>();
        player = GameObject.Find("Char");
        uiController = GameObject.Find("EventSystem").GetComponent<MainSceneUIControl>();
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundEffectManager>();
        outlineManager = GameObject.Find("Main Camera").GetComponent<OutlineManager>();

        GameObject MainCanvas = GameObject.Find("MainCanvas");
        dialogBox = MainCanvas.transform.Find("dialogBox").gameObject;

        thisBtn.onClick.AddListener(OnClick);


    }

    /// <summary>
    /// Write-only; other scripts such as OptionGroup can clear the preview state through it.
    /// </summary>
    public bool isSelected
    {
        set { _isSelectingThis = value; }

    }

    private void OnClick()//输出，
    {
        // Every option background is reset first, so only the clicked button can end up
        // highlighted.
        cleanChoose();
        Image img = gameObject.GetComponent<Image>();
        if (!_isSelectingThis)
        {
            //change colors 图片写死了路径和名字
            img.sprite = Resources.Load("UI/options/bg2", typeof(Sprite)) as Sprite;
            //load texts
            optionText.text = curOption.optionContent;
            optionTitle.text = curOption.optionName;
            isSelected = true;
            // The group deselects the other buttons by id, so a later click on one of them starts
            // a fresh preview.
            GetComponentInParent<OptionGroup>().ResetUnselectButtons(curOption.optionId);



            //属性条显示
            AttriHint();

            //声音
            soundManager.PlaySoundEffect(1);

            //添加动画按键
           optionPlaytran = uiController.optionGroup.Find("optionbg/optionPlaybtn");
            // The lookup finds the icon only if this button is the optionGroup child named
            // optionbg. Destroy takes effect at the end of the frame.
            if (optionPlaytran!=null )
            {//如果存在，清除这个按钮
                Destroy(optionPlaytran.gameObject);
 
            }
            //生成动画按键
            GameObject optionPlaybtn = new GameObject();
            optionPlaybtn.name = "optionPlaybtn";
            //添加组件
            Image playbtn = optionPlaybtn.AddComponent<Image>();
            // Adding the Image gives the new object a RectTransform, which is why it can be
            // fetched here. The icon is centred at 150 by 150.
            optionPlaybtn.GetComponent<RectTransform>().SetParent(gameObject.transform);
            //初始化大小，自身大小启用RectTransform，位置为optionbg
            optionPlaybtn.transform.localScale = Vector3.one;
            //添加控件,图片获取单独图片
            playbtn.sprite = Resources.Load("UI/options/play", typeof(Sprite)) as Sprite;
            playbtn.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(150,150);
            optionPlaybtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
        }
        else if (_isSelectingThis) //选择第二次选择按钮
        {
             // While OptionGroup reports an animation is playing, the commit is refused and the
             // button stays selected.
             if (!GetComponentInParent<OptionGroup>().isPlayingAnim)//如果选择别的动画
            {
                
                // Unlocks and all stat effects are applied before the preview state is cleared.
                calAchieve();
                isSelected = false;

                soundManager.PlaySoundEffect(2);
                optionPlaytran = uiController.optionGroup.Find("optionbg/optionPlaybtn");
                Destroy(optionPlaytran.gameObject);
                optionText.text = "接下来做点什么好呢..？";
                optionTitle.text = " ";
                img.sprite = Resources.Load("UI/options/bg", typeof(Sprite)) as Sprite;
                

                
            }else
            {
                print("正在播放动画");
            }

        }

    }
    private void calAchieve()
    {
        //update at 7th ,计算解锁的家具
        for (int i=0;i< curOption.unlockAchieve.Length;i++){
            int collid =curOption.unlockAchieve[i];
            // A negative id ends the list, so entries after it are not read.
            if (curOption.unlockAchieve[i] <0){
                print("cold <0");
                break;
            }else{
            // The count is stored as a string, so it is parsed back after adding.
            _gameplayData.addCollNum(collid,curOption.unlockCount[i]);
            //read num
            int curNum = int.Parse( _gameplayData._collectArray[collid]);
            // 999 marks an item as obtained. Because it lies above 900, later passes skip the
            // popup and keep 999 unless addCollNum raises it.
            if (curNum>=uiController.collListAll[collid].needCount && curNum<900)
            {
                curNum=999;
              
                //此处弹窗
                dialogBox.SetActive(true);
                Text content = dialogBox.transform.Find("content").GetComponent<Text>();
                content.text="获得了<color=#FFE992FF>"+uiController.collListAll[collid].collName+"</color>！";
                
                Transform image = dialogBox.transform.Find("image");
                 image.GetComponent<Image>().sprite = Resources.Load("UI/Collection/icon/"+collid, typeof(Sprite)) as Sprite;
                 image.gameObject.SetActive(true);
                outlineManager.CancelOutline(false);//可选。
                _gameplayData._ChangeHaveNewColl(1);
                uiController.newColl.SetActive(true);
                //分room level，解锁房间
                CollectionAttri curCollStats = uiController.collListAll[collid];
                // The five requirements are checked in the order bedroom, exercise, reading,
                // kitchen, living; this differs from the area ids used in MainStatsCulculate.
                if (curCollStats.areaLv[0]<=_gameplayData._curBedroomLv&&
                    curCollStats.areaLv[1]<=_gameplayData._curExerciseLv&&
                    curCollStats.areaLv[2]<=_gameplayData._curReadingLv&&
                    curCollStats.areaLv[3]<=_gameplayData._curKitchenLv&&
                    curCollStats.areaLv[4]<=_gameplayData._curLivingLv
                )//解锁房间内询问
                {
                     //save equeip
                    _gameplayData.SaveEquieColl(collid);
                    dialogBox.transform.Find("notnow").gameObject.SetActive(false);
                    var detName= "coll_"+collid;  
                    GameObject curColl = GameObject.Find(detName);
                    SpriteRenderer curCollRenderer=curColl.GetComponent<SpriteRenderer>();

                    // The item is already in the scene as coll_ plus its id; it is shown by
                    // turning on its renderer and any outline.
                    if (curColl.GetComponent<cakeslice.Outline>())
                    {
                       curColl.GetComponent<cakeslice.Outline>().enabled=true;
                    }
                    curCollRenderer.enabled=true;
                }else{
                     dialogBox.transform.Find("notnow").gameObject.SetActive(true);
                }

                //2秒后隐藏dialogBox
                Sequence sequence = DOTween.Sequence();
                // Closes the popup after two seconds using a DOTween sequence instead of Invoke.
                sequence.AppendInterval(2f)
                    .AppendCallback(()=>{
                        dialogBox.SetActive(false);
                    });
                
            }else
            {
                print("并不大于");
            }
            //save collect.
            _gameplayData._collectArray[collid]= curNum+"";
        } }
        // Collection counts are written before the option's stat effects, then saved once after
        // them.
        ChooseThisOpt();
        _gameplayData.SaveColl();
    }
    private void HideDialogBox()
    {
        print("hide dia");
        dialogBox.SetActive(false);
    }

    IEnumerator HideDialogBox2()
    {
        yield return new WaitForSeconds(1f);
        print("hide dia2");
        dialogBox.SetActive(false);
    }

    private void cleanChoose()//点击sinem其他按钮亮起并取消选择状态
    {
        Transform optionGroup = uiController.optionGroup;
        // Every child except one named disableOption gets the plain background back.
        for (int i = 0; i < optionGroup.childCount; i++)
        {
            GameObject option = optionGroup.GetChild(i).gameObject;
            if (option.name != "disableOption")
            {
                Image image = option.GetComponent<Image>();
                image.sprite = Resources.Load("UI/options/bg", typeof(Sprite)) as Sprite;
                
                
            }
        }

    }

    private void AttriHint()
    {
        // A change of zero shows no arrow for that stat; the time hint is always shown.
        uiController.ClearHints();
        //加载属性变动
        //取向关系
        if (curOption.healthChg < 0)
        {
            uiController.ShowHealthHint(false);
        }
        else if (curOption.healthChg > 0)
        {
            uiController.ShowHealthHint(true);
        }
        if (curOption.comfortChg < 0)
        {
            uiController.ShowComfortHint(false);
        }
        else if (curOption.comfortChg > 0)
        {
            uiController.ShowComfortHint(true);
        }
        if (curOption.tiredChg < 0)
        {
            uiController.ShowTiredHint(false);
        }
        else if (curOption.tiredChg > 0)
        {
            uiController.ShowTiredHint(true);
        }
        if (curOption.joyChg < 0)
        {
            uiController.ShowJoyHint(false);
        }
        else if (curOption.joyChg > 0)
        {
            uiController.ShowJoyHint(true);
        }
        uiController.ShowTimeHint(curOption.timeCost);
    }


    private void ChooseThisOpt()
    {

        statsManager = GameObject.Find("GlobalController").GetComponent<MainStatsCulculate>();
        //更新局势分
        if (curOption.pressureScore != 0)
        {
            // Must come before the four stat changes, because ChangeScore measures headroom from
            // the current values.
            statsManager.ChangeScore(curOption);
        }
        //更新四值
        if (curOption.tiredChg != 0)
        {
            // Each stat change is skipped when zero, and each is clamped and saved by the manager.
            statsManager.ChangeTiredValue(curOption.tiredChg);
        }
        if (curOption.joyChg != 0)
        {
            statsManager.ChangeJoyValue(curOption.joyChg);
        }
        if (curOption.comfortChg != 0)
        {
            statsManager.ChangeComfortValue(curOption.comfortChg);
        }
        if (curOption.healthChg != 0)
        {
            statsManager.ChangeHealthValue(curOption.healthChg);
        }
        //剩余时间
        statsManager.ChangeTimeLeft(curOption.timeCost);
        //player移位
        Vector3 playerPos = new Vector3(curOption.animPosX, curOption.animPosY, -6f);
        // ChangeTimeLeft may already have scheduled the day change. The player move, room
        // experience, count and streak updates below still run this frame, against the area and
        // item set by GetItemOptions.
        player.transform.localPosition = playerPos;
        //清空属性变动的箭头图标
        uiController.ClearHints();
        //更新属性栏数值，这个地方开始不要清空属性显示图标
        uiController.RefreshAttValue();
        //更新当前区域经验值。enum-1,in statsmanager
        statsManager.AreaExpGain(1);
        //更新当前区域选择count。→decoallevel
        statsManager.AreaCountGain();
        //连续选择同一个item次数计算
        statsManager.CountOptRepeatTimes(curOption.optionId);
    }



}
