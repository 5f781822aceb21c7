/*
 * Runs the main-scene HUD: attribute bars and their change arrows, the option buttons for an area,
 * the week-change transition, the four-page ending sequence and the saved list of endings. Game
 * state comes from the static _gameplayData and from PlayerPrefs, and this class writes back only
 * the ending id, the saved ending list and the calls made on _gameplayData. Awake must cache the
 * unit widths before RefreshAttValue or ShowTimeHint scale any bar. PlayEnding fills endgameids,
 * and ShowNextEnd, TotalPage and SaveEvent then read it, so PlayEnding has to run first. Pages
 * advance only while the canShowNextEnd gate is open.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class MainSceneUIControl : MonoBehaviour
{
    public GameObject RoomContainer;
    public Text dateDis;
    public GameObject DialogBox;
    public GameObject AchievementController;
    public GameObject newColl;
    public List<CollectionAttri> collListAll;
    [SerializeField] private RectTransform timeRect, comfortRect, joyRect, tireRect, healthRect;
    [SerializeField] private HeadIconSwitch spirDis;
    [SerializeField] private Transform healthUp, healthDn, comfortUp, comfortDn, tiredUp, tiredDn, joyUp, joyDn;
    [SerializeField] private RectTransform timeCostRect;
    /// <summary>
    /// Unit widths cached in Awake. widthPerTime is the time bar's starting width split into 16
    /// units. widthPerPoint is the comfort bar's width split into 100 points, and it is reused for
    /// the joy, tired and health bars, so those bars are assumed to be as wide as the comfort bar.
    /// Example: a 300-wide comfort bar gives 3 per point, so comfort 50 draws 150 wide.
    /// </summary>
    private float widthPerTime, widthPerPoint;
    public float animLength;
    public GameObject roomNameBox;
    public CanvasGroup areaNameDis;
    public Text areaNameText;
    public RectTransform areaExpRect;
    private float areaExpOriWidth;
    private float areaExpOriHeight;
    public GameObject optionBtn;
    public Transform optionGroup;
    public Text optionText, optionTitle;
    public CanvasGroup changeDayPanel;
    public Image changeDayBg;
    public CanvasGroup nextDayPanel;
    public Text changeDayDateText;
    public Transform endGamePnl;
    public Image endGameBg, endTextBg;
    public Text endStory, endName, endContent;
    public Image endPage1, endPage2, endPage3, endPage4;
    /// <summary>
    /// The 1-based number of the ending page now shown. PlayEnding sets it to 1 and ShowNextEnd
    /// raises it up to 4.
    /// </summary>
    private int nowShowEndNum;
    public Button dropButton;
    public Button saveButton;
    private List<EndlistAttri> endListAll;
    private GameObject endImage1, endImage2, endImage3, endImage4;
    private GameObject dropDialog;
    /// <summary>
    /// Built from the last option handled in DisplayItemOptions and kept after that loop, because
    /// the placeholder slots take their id prefix from it.
    /// </summary>
    private string optionidstr;

    /// <summary>
    /// The four ending page ids in page order. Each is used both as a sprite name under UI/EndImage
    /// and, after int.Parse, as an index into endListAll, so the list position must equal the id's
    /// number ("08" reads entry 8).
    /// </summary>
    private string[] endgameids = new string[4] { "", "", "", "" };

    private PlayerInputControl playerCtrl;
    private RectTransform expparent;
    /// <summary>
    /// Opens only after a page's fade-in and hold have finished, so ShowNextEnd ignores clicks made
    /// while a page is still animating.
    /// </summary>
    bool canShowNextEnd = false;

    // Start is called before the first frame update
    void Start()
    {
        // Start runs after every Awake in the scene, so the coll_i objects already exist when
        // GameObject.Find looks them up.
        ShowRoomCollItem();
    }

    void Awake()
    {
        // These widths are read from the bars' rects once, here. If a bar is later resized in the
        // layout, the cached unit widths keep the old scale.
        endListAll = gameObject.GetComponent<EndlistJsonToLists>().EndlistListAll;
        expparent = areaExpRect.parent.GetComponent<RectTransform>();
        widthPerTime = timeRect.rect.width / 16; //刚开始有16个周
        widthPerPoint = comfortRect.rect.width / 100;
        areaExpOriWidth = areaExpRect.rect.width;
        areaExpOriHeight = areaExpRect.rect.height;

        // Scales the room so that a portrait screen whose height/width rounds to 1.77 gets scale
        // 1. Example: 2340x1080 gives 2.1667, rounded to 2.17, and 1.77/2.17 is 0.8157, rounded to
        // 0.82. A 1920x1080 portrait screen gives 1.78, then 0.99.
        var curaspc = System.Math.Round(1.77 / System.Math.Round((float)Screen.height / (float)Screen.width, 2), 2);
        RoomContainer.transform.localScale = new Vector3((float)curaspc, (float)curaspc, 1f);

        collListAll = gameObject.GetComponent<CollectionJsonToLists>().CollectionListAll;

        // The new-collection badge appears only when the flag is exactly 1. ShowAchieve hides it
        // again and passes 0 to _ChangeHaveNewColl.
        if (_gameplayData._haveNewColl == 1)
        {
            newColl.SetActive(true);
        }
    }

    /// <summary>
    /// Outlines and shows the scene object "coll_i" for every slot whose flag is "1" and turns the outline
    /// off for every other slot, so returning to the scene never leaves a stale highlight.
    /// </summary>
    public void ShowRoomCollItem()
    {
        // Slot index i maps to the object name "coll_" + i, so slot 3 is "coll_3". Names that are
        // not found, and objects with no Outline, are skipped silently.
        for (int i = 0; i < _gameplayData._collectEquieArray.Length; i++)
        {
            if (_gameplayData._collectEquieArray[i] == "1")
            {
                string objname = "coll_" + i;
                GameObject collItem = GameObject.Find(objname);
                if (collItem && collItem.GetComponent<cakeslice.Outline>())
                {
                    collItem.GetComponent<cakeslice.Outline>().enabled = true;
                    collItem.GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            else
            {
                //回到场景时，重置colitem状态
                string objname = "coll_" + i;
                // This branch only turns the outline off. It leaves the SpriteRenderer in whatever
                // state it already has.
                GameObject collItem = GameObject.Find(objname);
                if (collItem && collItem.GetComponent<cakeslice.Outline>())
                {
                    collItem.GetComponent<cakeslice.Outline>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Each of the four hint methods only activates one arrow and never hides its opposite. Call
    /// ClearHints first, or both the up and down arrows can stay visible together.
    /// </summary>
    public void ShowHealthHint(bool up)
    {
        if (up)
        {
            healthUp.gameObject.SetActive(true);
        }
        else
        {
            healthDn.gameObject.SetActive(true);
        }

    }

    public void ShowComfortHint(bool up)
    {
        if (up)
        {
            comfortUp.gameObject.SetActive(true);
        }
        else
        {
            comfortDn.gameObject.SetActive(true);
        }
    }

    public void ShowTiredHint(bool up)
    {
        if (up)
        {
            tiredUp.gameObject.SetActive(true);
        }
        else
        {
            tiredDn.gameObject.SetActive(true);
        }
    }

    public void ShowJoyHint(bool up)
    {
        if (up)
        {
            joyUp.gameObject.SetActive(true);
        }
        else
        {
            joyDn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Draws the time-cost overlay at once (tween duration 0) with the time bar's height. Example:
    /// a 320-wide time bar gives 20 per unit, so t = 2 draws 40 wide.
    /// </summary>
    public void ShowTimeHint(float t)
    {
        timeCostRect.gameObject.SetActive(true);
        timeCostRect.DOSizeDelta(new Vector2(t * widthPerTime, timeRect.rect.height), 0);
    }

    public void ClearHints()
    {
        healthUp.gameObject.SetActive(false);
        healthDn.gameObject.SetActive(false);
        comfortUp.gameObject.SetActive(false);
        comfortDn.gameObject.SetActive(false);
        tiredUp.gameObject.SetActive(false);
        tiredDn.gameObject.SetActive(false);
        joyUp.gameObject.SetActive(false);
        joyDn.gameObject.SetActive(false);
        timeCostRect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each bar's width tweens over animLength toward value × unit width, so the bars lag behind
    /// the data for that long.
    /// </summary>
    public void RefreshAttValue()
    {
        float tempTime = _gameplayData._curTime;
        // Sixteen time units fill the starting width, so curTime 8 draws half of it and larger
        // values draw past it.
        timeRect.DOSizeDelta(new Vector2(widthPerTime * tempTime, timeRect.rect.height), animLength);

        float tempComfort = _gameplayData._curComfort;
        comfortRect.DOSizeDelta(new Vector2(widthPerPoint * tempComfort, comfortRect.rect.height), animLength);
        comfortRect.GetComponent<AttriColorChg>().RefreshColor(tempComfort);

        float tempJoy = _gameplayData._curJoy;
        joyRect.DOSizeDelta(new Vector2(widthPerPoint * tempJoy, joyRect.rect.height), animLength);
        joyRect.GetComponent<AttriColorChg>().RefreshColor(tempJoy);

        float tempTired = _gameplayData._curTired;
        tireRect.DOSizeDelta(new Vector2(widthPerPoint * tempTired, tireRect.rect.height), animLength);
        // Tiredness is passed inverted to the colour component, so tired 30 is coloured as 70, the
        // same way as the other bars.
        tireRect.GetComponent<AttriColorChg>().RefreshColor(100 - tempTired);

        float tempHealth = _gameplayData._curHealth;
        healthRect.DOSizeDelta(new Vector2(widthPerPoint * tempHealth, healthRect.rect.height), animLength);
        healthRect.GetComponent<AttriColorChg>().RefreshColor(tempHealth);
    }

    private void RefreshSpiritDis(){
        print("RefreshSpiritDis");
        spirDis.ChangeHeadIcon(_gameplayData._curSpirit);
    }

    /// <summary>
    /// The sequence fades the panel in (0.5 s), fades nextDayPanel in (0.5 s), holds 0.5 s and
    /// fades the panel out (0.5 s). Only after about 2 s does it refresh the bars and head icon and
    /// deactivate the panel, so the new values appear behind the fade.
    /// </summary>
    public void ChangeDayAnim(int curDate)
    {
        ClearCurOptMenu();
        roomNameBox.SetActive(false);
        changeDayPanel.gameObject.SetActive(true);
        print("ChangeDayAnim");
        changeDayDateText.text = curDate.ToString();
        Sequence seq = DOTween.Sequence();
        seq.Append(changeDayPanel.DOFade(1, 0.5f))
        .Append(nextDayPanel.DOFade(1f, 0.5f))
        .AppendInterval(0.5f)
        .Append(changeDayPanel.DOFade(0, 0.5f))
        .AppendCallback(RefreshAttValue)
        .AppendCallback(RefreshSpiritDis)
        .AppendCallback(DisableChangedayPanel);

        // The week label is set at once, while the transition is still running, not at the end of
        // the sequence.
        this.dateDis.text = "第" + curDate.ToString() + "周";
    }

    private void DisableChangedayPanel()
    {
        changeDayPanel.gameObject.SetActive(false);
    }

    void showRoomContainer()
    {
        RoomContainer.SetActive(true);
    }

    public void ClearCurOptMenu()
    {
        // Destroy only takes effect at the end of the frame, so childCount does not change during
        // this loop and every child is reached. The old buttons are still children for the rest of
        // this frame.
        for (int i = 0; i < optionGroup.childCount; i++)
        {
            Destroy(optionGroup.GetChild(i).gameObject);
        }

        areaNameDis.gameObject.SetActive(false);
        ClearHints();
        optionText.text = "接下来做点什么好呢。。？";
        optionTitle.text = " ";
    }

    /// <summary>
    /// Each option becomes a background Image placed under optionGroup, with an icon Image as its
    /// child. The background gets an OptionButton holding the option, the text targets and its x
    /// position, plus a Button. Free slots up to six are then filled with placeholders that have no
    /// Button.
    /// </summary>
    public void DisplayItemOptions(List<OptionAttri> options)
    {
        int cnt = 0;
        foreach (OptionAttri o in options)
        {
            GameObject optionItem = new GameObject();
            optionItem.name = "option" + o.optionId;
            Image optionItemImg = optionItem.AddComponent<Image>();

            GameObject optionBgItem = new GameObject();
            optionBgItem.name = "optionbg";
            Image optionBgItemImg = optionBgItem.AddComponent<Image>();

            optionBgItem.GetComponent<RectTransform>().SetParent(optionGroup);
            optionBgItem.transform.localScale = Vector3.one;
            optionBgItemImg.sprite = Resources.Load("UI/options/bg", typeof(Sprite)) as Sprite;
            optionBgItem.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(1, 1);

            optionItem.GetComponent<RectTransform>().SetParent(optionBgItem.transform);

            // Keeps the first two characters of the id, puts "0" in place of the third and keeps
            // the fourth. Example: 1234 gives "120", then "1204", so the icon is option_1204_icon.
            // The id string needs at least four characters or Substring throws.
            optionidstr = o.optionId.ToString().Substring(0, 2) + "0";
            string optionCompleteid = optionidstr + o.optionId.ToString().Substring(3, 1);
            string imgpath = "UI/options/option_" + optionCompleteid + "_icon";
            optionItemImg.sprite = Resources.Load(imgpath, typeof(Sprite)) as Sprite;


            optionItem.transform.localScale = Vector3.one;
            optionItem.transform.position = new Vector3(0, 0, 0);
            optionItem.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);

            optionBgItem.AddComponent<OptionButton>();
            optionBgItem.AddComponent<Button>();
            optionBgItem.GetComponent<OptionButton>().curOption = o;
            optionBgItem.GetComponent<OptionButton>().optionText = optionText;
            optionBgItem.GetComponent<OptionButton>().optionTitle = optionTitle;

            // The slot's x position is its index times one sixth of the parent width. With a
            // 600-wide parent, the slots sit at 0, 100, 200 and so on.
            float playPosx = cnt * (expparent.rect.width / 6);
            optionBgItem.GetComponent<OptionButton>().playPosx = playPosx;

            cnt++;
        }

        // Places the area level bar just past the last real option. Three options with a 600-wide
        // parent put it at x = 300.
        float exprectposx = options.Count * (expparent.rect.width / 6);
        areaExpRect.anchoredPosition = new Vector2(exprectposx, 0);

        if (options.Count < 6)
        {
            for (int i = options.Count; i < 6; i++)
            {
                // Uses the first character of optionidstr, then the slot index, then "01". With
                // optionidstr "120", slot 3 becomes "1301". This needs optionidstr to have been
                // set by at least one option, in this call or an earlier one.
                string disableoptionid = optionidstr.Substring(0, 1) + i + "01";

                GameObject optionDisableItem = new GameObject();
                optionDisableItem.name = "option" + disableoptionid;
                Image optionDisableItemImg = optionDisableItem.AddComponent<Image>();

                GameObject optionDisableBgItem = new GameObject();
                optionDisableBgItem.name = "disableOption";
                Image optionDisableBgItemImg = optionDisableBgItem.AddComponent<Image>();

                optionDisableBgItem.GetComponent<RectTransform>().SetParent(optionGroup);
                optionDisableBgItem.transform.localScale = Vector3.one;
                string imgpath;
                // The first free slot gets the normal background and icon. Every later free slot
                // uses the gray variants.
                if (i == options.Count)
                {
                    imgpath = "UI/options/bg";
                }
                else
                {
                    imgpath = "UI/options/gray/bg2";
                }
                optionDisableBgItemImg.sprite = Resources.Load(imgpath, typeof(Sprite)) as Sprite;
                optionDisableBgItem.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(1, 1);

                optionDisableItem.GetComponent<RectTransform>().SetParent(optionDisableBgItem.transform);

                if (i == options.Count)
                {
                    imgpath = "UI/options/option_" + disableoptionid + "_icon";
                }
                else
                {
                    imgpath = "UI/options/gray/option_" + disableoptionid + "_icon";
                }
                optionDisableItemImg.sprite = Resources.Load(imgpath, typeof(Sprite)) as Sprite;

                optionDisableItem.transform.localScale = Vector3.one;
                optionDisableItem.transform.position = new Vector3(0, 0, 0);
                optionDisableItem.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
            }
        }
        areaNameDis.gameObject.SetActive(true);
        ClearHints();
    }

    /// <summary>
    /// The fill runs from 0.85 at percent 0 down to 0.15 at percent 1. Example: 0.4 gives 0.6 × 0.7
    /// + 0.15 = 0.57.
    /// </summary>
    public void DisplayAreaLv(string areaName, float expDisPercent)
    {
        areaNameText.text = areaName;
        //larger the amount is ,smaller the progress bar is
        areaExpRect.GetComponent<Image>().fillAmount = (float)((1 - expDisPercent) * 0.7 + 0.15);
    }

    public void ShowRoomName()
    {
        Vector3 initPos = roomNameBox.transform.position;
        Vector3 origPos = initPos;
        float initPosX=initPos.x;
        float initPosY=initPos.y;
        float initPosZ=initPos.z;
        // The start x is x − |x|/2, in world space. For x = 400 the box starts at 200 and slides
        // back to 400 over 1 s. For x = −400 it starts at −600.
        float dis = (float)(initPosX - System.Math.Abs(initPosX * 0.5));
        Vector3 endPos = new Vector3(dis, initPosY, initPosZ);
        roomNameBox.SetActive(true);
        roomNameBox.transform.position = endPos;
        roomNameBox.transform.DOMove(origPos, 1f);
    }

    /// <summary>
    /// Builds the four ending page ids: from the previous ending, the most-used area, the score and
    /// the strongest spirit entry. It loads each page sprite and starts the first page's animation.
    /// </summary>
    public void PlayEnding()
    {
        ClearCurOptMenu();
        endGamePnl.gameObject.SetActive(true);
        print("endid" + _gameplayData._lastGameEnding);

        //生成edningid端数组
        string endid1 = "";
        // Previous endings 16–20 and 21–25 both map to "01"–"05", so 16 and 21 both give "01". A
        // value of zero or below gives "00".
        if (_gameplayData._lastGameEnding > 0)
        {
            switch (_gameplayData._lastGameEnding)
            {
                case 16:
                    endid1 = "01";
                    break;
                case 17:
                    endid1 = "02";
                    break;
                case 18:
                    endid1 = "03";
                    break;
                case 19:
                    endid1 = "04";
                    break;
                case 20:
                    endid1 = "05";
                    break;
                case 21:
                    endid1 = "01";
                    break;
                case 22:
                    endid1 = "02";
                    break;
                case 23:
                    endid1 = "03";
                    break;
                case 24:
                    endid1 = "04";
                    break;
                case 25:
                    endid1 = "05";
                    break;
            }
        }
        else
        {
            endid1 = "00";
        }



        this.endPage1.sprite = Resources.Load("UI/EndImage/" + endid1, typeof(Sprite)) as Sprite;
        endgameids[0] = endid1;

        //找到最高话动id：
        print("exp " + PlayerPrefs.GetInt("CurExerciseCount") + " read " + PlayerPrefs.GetInt("CurReadingCount") + " bed " + PlayerPrefs.GetInt("CurBedroomCount") + " live " + PlayerPrefs.GetInt("CurLivingCount") + " kit " + PlayerPrefs.GetInt("CurKitchenCount"));
        // The index order is bedroom, living, reading, kitchen, exercise. Missing keys read as 0.
        int[] areapointsarray = new int[] { PlayerPrefs.GetInt("CurBedroomCount"), PlayerPrefs.GetInt("CurLivingCount"), PlayerPrefs.GetInt("CurReadingCount"), PlayerPrefs.GetInt("CurKitchenCount"), PlayerPrefs.GetInt("CurExerciseCount") };
        print(areapointsarray);
        int maxIndex = 0;
        for (int i = 1; i <= 4; i++)
        {
            // The comparison is strict, so on a tie the earlier area in the order keeps the win.
            if (areapointsarray[i] > areapointsarray[maxIndex])
            {
                maxIndex = i;
            }
        }

        string endid2;
        // Indices 0–3 become "06"–"09" and exercise becomes "10". For example, reading (index 2)
        // gives "08".
        if (maxIndex == 4)
        {
            endid2 = "10";
        }
        else
        {
            endid2 = "0" + (maxIndex + 6);
        }


        endPage2.sprite = Resources.Load("UI/EndImage/" + endid2, typeof(Sprite)) as Sprite;
        endgameids[1] = endid2;

        float curScore = PlayerPrefs.GetFloat("CurScore");
        int endid3 = -1;
        // The thresholds rise in steps of 100. A score of 250 gives 12, 500 or more gives 15, and
        // a missing key reads 0.0 and gives 11.
        if (curScore < 200)
        {
            endid3 = 11;
        }
        else if (curScore < 300)
        {
            endid3 = 12;
        }
        else if (curScore < 400)
        {
            endid3 = 13;
        }
        else if (curScore < 500)
        {
            endid3 = 14;
        }
        else
        {
            endid3 = 15;
        }

        endPage3.sprite = Resources.Load("UI/EndImage/" + endid3, typeof(Sprite)) as Sprite;
        endgameids[2] = endid3.ToString();

        //**find end priority

        int endid4 = -1;

        print(_gameplayData._curSpiritArray);
        print(_gameplayData._curSpiritArray[0] + " " + _gameplayData._curSpiritArray[1] + " " + _gameplayData._curSpiritArray[2] + " " + _gameplayData._curSpiritArray[3] + " " + _gameplayData._curSpiritArray[4]);
        int spiritMaxIndex = 0;
        // As with the areas, ties keep the lower index. Each branch below then picks between two
        // ids from one stat. Example: index 1 with comfort 75 gives 17, and with comfort 85 gives
        // 22.
        for (int i = 1; i <= 4; i++)
        {
            if (_gameplayData._curSpiritArray[i] > _gameplayData._curSpiritArray[spiritMaxIndex])
            {
                spiritMaxIndex = i;
            }
        }

        switch (spiritMaxIndex)
        {
            case 0: //tired
                if (_gameplayData._curTired > 20)
                {
                    endid4 = 16;
                }
                else
                {
                    endid4 = 21;
                }
                break;
            case 1:
                if(_gameplayData._curComfort < 80)
                {
                    endid4 = 17;
                }
                else
                {
                    endid4 = 22;
                }
                break;
            case 2:
                if(_gameplayData._curJoy < 80)
                {
                    endid4 = 18;
                }
                else
                {
                    endid4 = 23;
                }
                break;
            case 3:
                if(_gameplayData._curHealth < 80)
                {
                endid4 = 19;
                }
                else{
                    endid4 = 24;
                }
                break;
            case 4:
                if(_gameplayData._curJoy < 94){
                endid4 = 20;
                }
                else{
                endid4 = 25;
                }
                break;
        }

        endPage4.sprite = Resources.Load("UI/EndImage/" + endid4, typeof(Sprite)) as Sprite;
        endgameids[3] = endid4.ToString();

        // The value stored here is always in the range 16–25, the same range the endid1 switch
        // above handles.
        PlayerPrefs.SetInt("LastGameEnding", endid4);

        canShowNextEnd = false;
        Image direnditem = endGamePnl.Find("nextend").GetComponent<Image>();
        // Pages 2–4 and the arrow are hidden instantly. The text is set to page 1's content, the
        // background fades in over 1 s and page 1 over 0.2 s. After a 2 s hold the gate opens and
        // the arrow appears.
        Sequence seq = DOTween.Sequence();
        seq.Append(endPage2.DOFade(0f, 0f))
        .Append(endPage3.DOFade(0f, 0f))
        .Append(endPage4.DOFade(0f, 0f))
        .Append(direnditem.DOFade(0f, 0f))
        .AppendCallback(() =>
        {
            endContent.text = endListAll[int.Parse(endgameids[0])].endContent;
        })
        .Append(endGameBg.DOFade(1f, 1f))
        .Append(endPage1.DOFade(1f, 0.2f))
        .AppendInterval(2f)
        .AppendCallback(() =>
        {
            canShowNextEnd = true;
        })
        .Append(direnditem.DOFade(1f, 0.1f));

        // This is set at once, while the gate stays closed for about 3.2 s until the sequence
        // opens it.
        nowShowEndNum = 1;
        _gameplayData._ChangeIsGaming(0);
        _gameplayData._ChangeGameRoundCount();
    }

    public void ShowNextEnd()
    {
        // After page 4 this shows the summary and puts page 4's endName in the text.
        // canShowNextEnd stays true here, so each later call repeats this branch.
        if (canShowNextEnd && nowShowEndNum >= 4)
        {
            TotalEngGame();
            endContent.text = endListAll[int.Parse(endgameids[3])].endName;
            Image direnditem = endGamePnl.Find("nextend").GetComponent<Image>();
            direnditem.DOFade(0, 0f);
        }
        else if (canShowNextEnd)
        {
            nowShowEndNum++;
            // Looks up children named EndPage2 to EndPage4 by the new page number.
            Image nowshowpage = endGamePnl.Find("EndPage" + nowShowEndNum).GetComponent<Image>();
            Image direnditem = endGamePnl.Find("nextend").GetComponent<Image>();
            Sequence seq = DOTween.Sequence();
            seq.Append(
            direnditem.DOFade(0, 0f))
            .AppendCallback(() =>
            {
                canShowNextEnd = false;
                // The callback reads nowShowEndNum when it runs, after the increment, and
                // subtracts 1 to turn the 1-based page number into an endgameids index.
                endContent.text = endListAll[int.Parse(endgameids[nowShowEndNum - 1])].endContent;
            })
            .Append(nowshowpage.DOFade(1f, 0.2f))
            .AppendInterval(1f)
            .AppendCallback(() =>
            {
                canShowNextEnd = true;
            })
            .Append(direnditem.DOFade(1f, 0.1f));
        }
    }

    void TotalEngGame()
    {
        // Invoke with zero delay schedules TotalPage by its method name instead of calling it
        // directly. Renaming TotalPage breaks this string.
        Invoke("TotalPage", 0f);
    }

    /// <summary>
    /// Loads the four page sprites into endimage1 to endimage4 under finishbox, then shows the box
    /// together with the drop and save buttons.
    /// </summary>
    void TotalPage()
    {
        Transform endbox = endGamePnl.Find("finishbox");


        Image endImg1 = endbox.Find("endimage1").GetComponent<Image>();
        endImg1.sprite = Resources.Load("UI/EndImage/" + endgameids[0], typeof(Sprite)) as Sprite;

        Image endImg2 = endbox.Find("endimage2").GetComponent<Image>();
        endImg2.sprite = Resources.Load("UI/EndImage/" + endgameids[1], typeof(Sprite)) as Sprite;

        Image endImg3 = endbox.Find("endimage3").GetComponent<Image>();
        endImg3.sprite = Resources.Load("UI/EndImage/" + endgameids[2], typeof(Sprite)) as Sprite;

        Image endImg4 = endbox.Find("endimage4").GetComponent<Image>();
        endImg4.sprite = Resources.Load("UI/EndImage/" + endgameids[3], typeof(Sprite)) as Sprite;




        endbox.gameObject.SetActive(true);

        dropButton.gameObject.SetActive(true);
        saveButton.gameObject.SetActive(true);


    }

    public void SaveEvent()
    {
        print("save");
        string endarrayplayerpref = PlayerPrefs.GetString("endArray");
        // The four ids are joined into one entry, for example "01" + "08" + "12" + "17" gives
        // "01081217". Entries in endArray are separated by single spaces.
        string thisendid = endgameids[0] + endgameids[1] + endgameids[2] + endgameids[3];

        string[] endattr = endarrayplayerpref.Split(' ');
        // The string's length is checked here, not the array's, because splitting an empty string
        // still yields one empty element. Each call appends an entry, so saving twice stores the
        // same ending twice.
        if (endarrayplayerpref.Length>0)
        {
            // With 20 or more saved entries, the oldest (first) entry is removed before the new one
            // is added at the end.
            if (endattr.Length >= 20)
            {
                List<string> stringList = new List<string>(endattr);
                stringList.RemoveAt(0);
                stringList.Add(thisendid);

                string str = string.Join(" ", stringList.ToArray()); //集合为String[] 数组
                PlayerPrefs.SetString("endArray", str);
            }
            else
            {
                PlayerPrefs.SetString("endArray", endarrayplayerpref + " " + thisendid);
            }
        }
        else
        {
            PlayerPrefs.SetString("endArray", thisendid);

        }

        print("end array");
        print(PlayerPrefs.GetString("endArray"));

    }

    public void CancelEvent()
    {
        print("cancel");
        Destroy(dropDialog);
    }
    public void BackToStart()
    {
        // Adds a LoadScene component at runtime and asks it to switch to StartScene.
        gameObject.AddComponent<LoadScene>();
        gameObject.GetComponent<LoadScene>().ChangeScene("StartScene");

    }

    public void ShowAchieve(){
        newColl.SetActive(false);
        _gameplayData._ChangeHaveNewColl(0);
    }


}
