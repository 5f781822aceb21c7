/*
 * Handles a click on one collection slot. For a shown item it fills the shared title and
 * description texts and sets up the shared equip button to act on this item. It also clears the
 * new badge on first view and moves the highlight frame onto this slot in a three-by-three grid.
 * For a hidden item it hides the frame and shows question marks instead.
 */
using UnityEngine;
using UnityEngine.UI;


public class CollButton : MonoBehaviour
{
    /// <summary>
    /// Read only when isShow is true, so hidden slots may leave it unset.
    /// </summary>
    public CollectionAttri curAttri;
    public int showCollId;
    public Text CollDes;
    public GameObject ChooseColl;
    public GameObject EquieBtn;
    public Text CollTitle;
    public bool isShow;
    public bool canEquie;

    Button thisBtn;


    // Start is called before the first frame update
    void Start()
    {
        //初始化
        thisBtn = gameObject.GetComponent<Button>();
        thisBtn.onClick.AddListener(OnClick);
    }



    void OnClick()
    {
        // The equip button is shown only for shown items, before either branch runs.
        EquieBtn.SetActive(isShow);
        // Wraps the slot index into 0 to 8 for the grid switch below, e.g. 11 becomes 2, the
        // top-right cell. The field itself is overwritten. A negative index stays negative,
        // matches no case and leaves the frame where it was.
        showCollId %= 9;

        if(isShow)
        {
            CollTitle.text = curAttri.collName;
            CollDes.text = curAttri.collContent;

            if (canEquie)
            {
                EquieBtn.GetComponent<Image>().sprite = Resources.Load("UI/Collection/equiebtn", typeof(Sprite)) as Sprite;
                // Passes this item's id and this slot's button to the equip button, so its own
                // click acts on this item and toggles this slot's placed marker.
                EquieBtn.GetComponent<CollEquieButton>().canEquie = true;
                EquieBtn.GetComponent<CollEquieButton>().CollId = curAttri.collId;
                EquieBtn.GetComponent<CollEquieButton>().CollImageBtn = thisBtn;
                // The label follows the saved placed state, where "1" means placed.
                if (_gameplayData._collectEquieArray[curAttri.collId] == "1")
                { 
                    EquieBtn.transform.Find("Text").GetComponent<Text>().text = "取消摆放";
                }
                else
                {
                    EquieBtn.transform.Find("Text").GetComponent<Text>().text = "摆放";
                }
            }
            else
            {
                // Locked items still get CollId set, but canEquie false makes the equip button
                // ignore clicks.
                EquieBtn.transform.Find("Text").GetComponent<Text>().text = "等级不足";
                EquieBtn.GetComponent<Image>().sprite = Resources.Load("UI/Collection/equiebtn2", typeof(Sprite)) as Sprite;
                EquieBtn.GetComponent<CollEquieButton>().canEquie = false;
                EquieBtn.GetComponent<CollEquieButton>().CollId = curAttri.collId;
            }

            //如果是新摆件，删除new，记录，新增
            if(_gameplayData._collectArray[curAttri.collId] == "999")
            {
                // Removes the badge object itself, so a later click would no longer find it. The
                // record update through addCollNum follows.
                Destroy(gameObject.transform.Find("collImageNew").gameObject);
                _gameplayData.addCollNum(curAttri.collId,1);
            }

            ChooseColl.SetActive(true);

            // Columns sit at x -293, 13 and 322, and rows at y 637, 330 and 20. The index is
            // row*3+col, e.g. 4 gives (13, 330), the centre cell.
            switch (showCollId)
            {
                case 0:
                    ChooseColl.GetComponent<RectTransform>().anchoredPosition = new Vector2(-293, 637);
                    break;
                case 1:
                    ChooseColl.GetComponent<RectTransform>().anchoredPosition = new Vector2(13, 637);
                    break;
                case 2:
                    ChooseColl.GetComponent<RectTransform>().anchoredPosition = new Vector2(322, 637);
                    break;
                case 3:
                    ChooseColl.GetComponent<RectTransform>().anchoredPosition = new Vector2(-293, 330);
                    break;
                case 4:
                    ChooseColl.GetComponent<RectTransform>().anchoredPosition = new Vector2(13, 330);
                    break;
                case 5:
                    ChooseColl.GetComponent<RectTransform>().anchoredPosition = new Vector2(322, 330);
                    break;
                case 6:
                    ChooseColl.GetComponent<RectTransform>().anchoredPosition = new Vector2(-293, 20);
                    break;
                case 7:
                    ChooseColl.GetComponent<RectTransform>().anchoredPosition = new Vector2(13, 20);
                    break;
                case 8:
                    ChooseColl.GetComponent<RectTransform>().anchoredPosition = new Vector2(322, 20);
                    break;
            }
        }

        else
        {
            // Hidden items still reach here after the equip button was hidden above.
            ChooseColl.SetActive(false);
            CollTitle.text = "?????";
            CollDes.text = "?????";
        }
    }
    
}
