using UnityEngine;

public class SoundEffectManager : MonoBehaviour
{
    //存放
    public AudioClip[] sounds;
    //插件的当前播放
    AudioSource curSound;

    // Start is called before the first frame update
    void Start()
    {
        //动态获取AudioSource组件
        curSound = GetComponent<AudioSource>();
        
    }

    //挂方法的请使用这个方法
    public void PlaySoundEffect(int id)
    {
        // PlayOneShot lets effects overlap. id must be a valid index into sounds.
        curSound.PlayOneShot(sounds[id]);
    }

}
