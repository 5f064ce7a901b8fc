/*
 * Plays short sound effects from clips loaded once out of a Resources folder, and keeps sound and
 * music on/off switches stored in PlayerPrefs. Awake reads the switches and fills the clip cache,
 * so PlayAudio finds clips only after Awake has run. Each switch change is broadcast to listeners
 * and then saved. The switches are static, so other code can read or change them without going
 * through the instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioManager : UFSingleton<AudioManager>
{
    #region field
    private AudioSource audioSource;
    /// <summary>
    /// Keyed by each clip's asset name. Add throws if two clips under the folder share a name.
    /// </summary>
    public Dictionary<string, AudioClip> allAudios = new Dictionary<string, AudioClip>(); 
    private static string audioFilePath = string.Empty;
    public static bool soundOn = false;
    public static bool musicOn = false;
    #endregion
    #region build_in method
    void Awake()
    {
        Initial();
    }
    #endregion
    #region 外部接口
    public void PlayAudio(string audioName)
    {
        // When sound is off the lookup is skipped, so unknown clip names are not logged either.
        if (!soundOn)
            return;
        AudioClip clip = null;
        if (allAudios.TryGetValue(audioName, out clip))
        {
            // PlayOneShot lets several effects overlap on the one AudioSource instead of cutting
            // each other off.
            audioSource.PlayOneShot(clip);
        }
        else
        {
            Debug.Log("音频文件不存在:" + audioName);
        }
    }
    public void LoopPlayAudio(string audioName)
    {

    }
    IEnumerator _LoopPlayAudio(AudioClip audioClip)
    {
        float duration = audioClip.length;

        yield return null;
    }
    #endregion


    #region 初始化
    private void Initial()
    {
        audioSource = GetComponent<AudioSource>();
        // A missing key defaults to 1, so both switches start on for a fresh install.
        soundOn = PlayerPrefs.GetInt("BeerSoundOn", 1) == 1;
        musicOn = PlayerPrefs.GetInt("BeerMusicOn", 1) == 1;
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
        CacheAudiosFromResources();
    }
    private void CacheAudiosFromResources()
    {
        audioFilePath = "Audios";
        AudioClip[] audioClips = Resources.LoadAll<AudioClip>(audioFilePath);
        for (int i = 0; i < audioClips.Length; i++)
        {
            allAudios.Add(audioClips[i].name, audioClips[i]);
        }
        DebugTools.Log("Audio", "缓存完成,数量:" + allAudios.Count);
    }
    #endregion

    #region 音乐音效开关
    public static void SwitchSound()
    {
        SetSoundState(!soundOn);
    }
    /// <summary>
    /// Listeners get the new state before it is written. PlayerPrefs.Save writes it to disk at once
    /// instead of waiting for the application to quit.
    /// </summary>
    public static void SetSoundState(bool active)
    {
        soundOn = active; 
        UFEventCenter.BroadCast<bool>(GalveRelEvent.SoundChange, soundOn);
        PlayerPrefs.SetInt("BeerSoundOn", soundOn ? 1 : 0);
        PlayerPrefs.Save();
    }
    public static void SwitchMusic()
    {
        SetMusicState(!musicOn);
    }
    public static void SetMusicState(bool active)
    {
        musicOn = active;
        UFEventCenter.BroadCast<bool>(GalveRelEvent.MusicChange, musicOn);
        PlayerPrefs.SetInt("BeerMusicOn", musicOn ? 1 : 0);
        PlayerPrefs.Save();
    }
    #endregion




    #region 销毁事件
    void OnDestroy()
    {
    }
    #endregion
}
