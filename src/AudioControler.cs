using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays effects by clip name. The name is the dictionary key.
/// </summary>
public class AudioControler : MonoBehaviour {

    public static AudioControler instance;
    private AudioSource audioSource;        //背景音乐着重播放
    public AudioClip[] audioClipArray;      //音频播放的数组
    public Dictionary<string, AudioClip> soundDic = new Dictionary<string, AudioClip>();
    private bool isPlayTypewriter;          //打字机音效是否在播放
    void Awake()
    {
        instance = this;
    }
    void Start()
    {

        foreach (AudioClip clip in audioClipArray)
        {
            if (clip != null)
            {
                // Dictionary.Add throws on a duplicate name, so two clips sharing a name stop
                // Start there.
                soundDic.Add(clip.name, clip);
            }
        }
        // audioSource is set in Start, so Pause and Play need Start to have run.
        audioSource = transform.GetComponent<AudioSource>();
    }
    public void Pause()
    {
        audioSource.Pause();
    }
    public void Play()
    {
        audioSource.Play();
    }
    /// <summary>
    ///  播放音效的方法
    /// </summary>
    /// <param name="name">音频名字</param>
    public void PlaySound(string name)
    {
        AudioClip clip; //播放的音源
        // Unknown names only log. Nothing plays.
        if (soundDic.TryGetValue(name, out clip))
        {
            // The typewriter is marked, not set as the source clip, so the background music clip
            // stays and StopOneClip knows what to stop.
            if(name=="打字机")
            {
                isPlayTypewriter = true;
            }
            transform.GetComponent<AudioSource>().PlayOneShot(clip);
        }
        else
        {
            Debug.Log(name + "_该音频文件没找到！");
        }
    }

    public void StopOneClip()
    {
        if(isPlayTypewriter)
        {
            isPlayTypewriter = false;
            transform.GetComponent<AudioSource>().Stop();
        }
    }

   
}
