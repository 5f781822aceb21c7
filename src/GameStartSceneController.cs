/*
 * Runs the opening sequence. Each mouse release reveals the next chat bubble. The release after
 * four bubbles slides the panel up and fades in the home image and button. The start button later
 * fades everything and loads the main scene.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameStartSceneController : MonoBehaviour
{
    /// <summary>
    /// Counts steps taken. Start shows bubble 0, then releases at 1 to 3 show bubbles 1 to 3. At 4
    /// the title step runs and sets 5, after which clicks do nothing. The list needs at least four
    /// bubbles.
    /// </summary>
    public int curSlideCount=0;
    public List<CanvasGroup> chatBubbles;
    public CanvasGroup chatPanel;
    public Text titleText;
    public Text dateStart;

    public Image goHomeBtn;
    public Image goHome;
    public Button startbtn;
    
    // Start is called before the first frame update
    void Start()
    {
        _gameplayData._CheckPlayerPrefs();
        ToNextState();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonUp(0))
        {
            if(curSlideCount<4)
            {
                ToNextState();
            }
            else if(curSlideCount==4)
            {
                ChatBubbleAllFadeTitleIn();
            }
        }
    }

    void ToNextState()
    {
        chatBubbles[curSlideCount].DOFade(1f,0.5f);
        chatBubbles[curSlideCount].transform.DOMoveY(chatBubbles[curSlideCount].transform.position.y+0.2f,1f);
        curSlideCount+=1;
    }

    void ChatBubbleAllFadeTitleIn()
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(chatPanel.transform.DOMoveY(0.2f,0.5f)).Append(goHome.DOFade(1f,1f));
        // Inserted at 0.2 seconds, so the button fades in alongside the panel move instead of
        // after it.
        seq.Insert(0.2f,goHomeBtn.DOFade(1f,1f));
        // Invoke calls by name, so renaming ActiveStartButten breaks it with no compile error.
        Invoke("ActiveStartButten",1f);
        print("四个对话都走了！");
        

        curSlideCount+=1;
    }

    void ActiveStartButten()
    {
        startbtn.enabled=true;
        print("按钮应该可以用了呀");
    }

    //开始就是换scene了啦
    public void TitleFadeStartGame()
    {
        print("标题飞走，该转场啦");
        chatPanel.DOFade(0f,1f);
        goHome.DOFade(0f,1f);
        goHomeBtn.DOFade(0f,1f);

        // The one-second delay matches the fades above, so the scene changes once they end.
        Invoke("StartGameScene",1f);
    }

    void StartGameScene()
    {
        _gameplayData.EnterGame();
        SceneManager.LoadScene("Scenes/MainScene");
    }
}
