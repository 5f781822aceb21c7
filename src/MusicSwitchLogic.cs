using UnityEngine;

public class MusicSwitchLogic : MonoBehaviour
{
    //各精神状态的背景音乐
    public AudioClip[] musics;
    AudioSource bgm;

    void Awake()
    {
        bgm = GetComponent<AudioSource>();
    }

    public void ChangeMusic(int id)
    {
        bgm.clip = musics[id];
        bgm.Play();
    }
}
