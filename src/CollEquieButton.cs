/*
 * Places or removes a collection item in the scene. A click does anything only when the slot
 * button set canEquie. It reads the saved placed state for CollId and flips the label and the
 * slot's marker. It then shows or hides the scene object named coll_<id> with its outline, and
 * saves through SaveEquieColl.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollEquieButton : MonoBehaviour
{
    public Button thisBtn;
    public bool canEquie;
    /// <summary>
    /// CollId and CollImageBtn are filled by the slot button before any click, and they change with
    /// each slot chosen.
    /// </summary>
    public int CollId;
    public Button CollImageBtn;

    // Start is called before the first frame update
    void Start()
    {
        thisBtn = gameObject.GetComponent<Button>();
        thisBtn.onClick.AddListener(ClickMe);
    }

    //摆放/取消实装
    void ClickMe()
    {
        if (canEquie == true)
        {
            //取消摆放
            if (_gameplayData._collectEquieArray[CollId] == "1")
            {
                transform.Find("Text").GetComponent<Text>().text = "摆放";
                CollImageBtn.transform.Find("collImageequiebtn").gameObject.SetActive(false);

                //隐藏实际摆件
                string collName = "coll_" + CollId;

                // GameObject.Find returns only active objects. That is why visibility is switched
                // on the SpriteRenderer and not with SetActive: the object stays findable for the
                // next toggle.
                GameObject collUsed = GameObject.Find(collName);

                if (collUsed)
                {
                    //图片相关判定
                    SpriteRenderer sprite = collUsed.GetComponent<SpriteRenderer>();
                    sprite.enabled = false;

                    //描边相关判定
                    if (collUsed.GetComponent<cakeslice.Outline>())
                    {
                        collUsed.GetComponent<cakeslice.Outline>().enabled = false;
                    }
                }
            }
            //开始摆放
            else
            {
                transform.Find("Text").GetComponent<Text>().text = "取消摆放";
                CollImageBtn.transform.Find("collImageequiebtn").gameObject.SetActive(true);

                //显示实际摆件
                string collName = "coll_" + CollId;

                GameObject collUsed = GameObject.Find(collName);

                print(collUsed);

                if (collUsed)
                {
                    //图片相关判定
                    SpriteRenderer sprite = collUsed.GetComponent<SpriteRenderer>();

                    print(sprite);

                    sprite.enabled = true;

                    print(PlayerPrefs.GetString("collectEquieArray"));

                    //描边相关判定
                    if (collUsed.GetComponent<cakeslice.Outline>())
                    {
                        collUsed.GetComponent<cakeslice.Outline>().enabled = true;
                    }
                }
            }
            // Saving comes after the visual change for this id.
            _gameplayData.SaveEquieColl(CollId);

            string CollectEqArray = PlayerPrefs.GetString("collectEquieArray");
            print(CollectEqArray);
        }
    }
}
