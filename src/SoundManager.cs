/*
 * Keeps one audio player alive across scenes. Awake removes duplicates tagged SoundManager and
 * loads the BGM and effect enable flags from PlayerPrefs. It then adds one looping BGM source plus
 * 16 effect and 16 voice sources. Callers reach it through Instance and pick clips by enum value,
 * which indexes the inspector-assigned clip arrays. Play calls store their volume argument in the
 * shared SoundVolume, and Update copies its mute flag and levels onto every source each frame.
 * Toggle methods flip the flags and save them so the next Awake restores them.
 */
using UnityEngine;

public partial class SoundManager : MonoBehaviour
{
    protected static SoundManager instance;
    AudioSource BGMsource;
    public AudioClip[] BGM;
    public AudioClip[] SE;
    public AudioClip[] Voice;

    public bool soundEnableFlg;
    public bool seEnableFlg;
    /// <summary>
    /// Fixed pools of 16 sources; when all of them are busy, a new effect or voice is skipped
    /// without any error.
    /// </summary>
    AudioSource[] SEsources = new AudioSource[16];
    AudioSource[] VoiceSources = new AudioSource[16];
    public enum ENUM_BGM
    {
        MAIN_MUSIC = 0,
        TITLE
    }

    public enum ENUM_SE
    {
        GET = 0,
        BUTTON,
        DEATH,
        NONE = 99
    }

    public enum ENUM_VOICE
    {
        VOICE_0 = 0,
        NONE = 99
    }
    public SoundVolume volume = new SoundVolume();
    /// <summary>
    /// Looks up the scene's SoundManager on first access and caches it; if none exists it logs an
    /// error and returns null.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (SoundManager)FindObjectOfType(typeof(SoundManager));

                if (instance == null)
                {
                    Debug.LogError("SoundManager Instance Error");
                }
            }

            return instance;
        }
    }

    void Awake()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("SoundManager");

        // More than one tagged object means another copy already exists, for example one kept by
        // DontDestroyOnLoad, so this newer one is destroyed.
        if (1 < objs.Length)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }

        // A missing key defaults to 1, so sound starts enabled on first run.
        if(PlayerPrefs.GetInt("soundActive",1) == 1)
        {
            soundEnableFlg = true;
        }
        else
        {
            soundEnableFlg = false;
        }

        if (PlayerPrefs.GetInt("seActive", 1) == 1)
        {
            seEnableFlg = true;
        }
        else
        {
            seEnableFlg = false;
        }

        //サウンドソースの生成
        BGMsource = this.gameObject.AddComponent<AudioSource>();
        BGMsource.loop = true;
        for (int i = 0; i < SEsources.Length; i++)
        {
            SEsources[i] = this.gameObject.AddComponent<AudioSource>();
        }
        for (int i = 0; i < VoiceSources.Length; i++)
        {
            VoiceSources[i] = this.gameObject.AddComponent<AudioSource>();
        }


    }

    /// <summary>
    /// Runs every frame, so a change to volume takes effect on the next frame and overrides any
    /// volume or mute set directly on a source.
    /// </summary>
    private void Update()
    {
        BGMsource.mute = volume.Mute;
        foreach (var source in SEsources)
        {
            source.mute = volume.Mute;
        }

        foreach (var source in VoiceSources)
        {
            source.mute = volume.Mute;
        }

        BGMsource.volume = volume.BGM;
        foreach (var source in SEsources)
        {
            source.volume = volume.SE;
        }
        foreach (var source in VoiceSources)
        {
            source.volume = volume.Voice;
        }
    }



    public void PlayBGM(ENUM_BGM bgmNo, float volumeNum = 0.5f, bool loopFlg = true)
    {
        int enumNo = (int)bgmNo;

        if(soundEnableFlg)
        {
            // Out-of-range values return silently; for example, TITLE is 1 and needs at least two
            // BGM clips.
            if (0 > enumNo || BGM.Length <= enumNo) return;

            // Requesting the track already loaded does nothing, so it is not restarted; StopBGM
            // clears the clip so the same track can start again later.
            if (BGMsource.clip == BGM[enumNo]) return;
            BGMsource.loop = loopFlg;


            // Sets the shared BGM level, which the next Update applies.
            volume.BGM = volumeNum;
            BGMsource.Stop();
            BGMsource.clip = BGM[enumNo];
            BGMsource.Play();
        }
    }
    public void StopBGM()
    {
        BGMsource.Stop();
        BGMsource.clip = null;

    }

    public void PlaySE(ENUM_SE seNo, float volumeNum = 0.7f)
    {
        int enumNo = (int)seNo;


        if(seEnableFlg)
        {
            if (0 > enumNo || SE.Length <= enumNo) return;

            // Takes the first idle source; volume.SE is shared, so the new level also applies to
            // every effect already playing.
            foreach (var source in SEsources)
            {
                if (!source.isPlaying)
                {
                    source.clip = SE[enumNo];
                    volume.SE = volumeNum;
                    source.Play();
                    return;
                }
            }
        }
        

        return;
    }
    public void StopSE()
    {
        foreach (var source in SEsources)
        {
            source.Stop();
            source.clip = null;
        }
    }

    public void PlayVoice(ENUM_VOICE voiceNo, float volumeNum = 1f)
    {
        int enumNo = (int)voiceNo;

        // Voices are gated by the effects flag, the same as PlaySE.
        if (seEnableFlg)
        {
            if (0 > enumNo || Voice.Length <= enumNo) return;

            foreach (var source in VoiceSources)
            {
                if (!source.isPlaying)
                {
                    source.clip = Voice[enumNo];
                    volume.Voice = volumeNum;
                    source.Play();
                    return;
                }
            }
        }


        return;
    }
    public void StopVoice()
    {
        foreach (var source in VoiceSources)
        {
            source.Stop();
            source.clip = null;
        }
    }

    /// <summary>
    /// Each toggle flips one flag and saves it through the setters below.
    /// </summary>
    public void ChangeSoundActive()
    {
        if(soundEnableFlg)
        {
            setSoundNonActive();
        }
        else
        {
            setSoundActive();
        }
    }

    public void ChangeSEActive()
    {
        if (seEnableFlg)
        {
            setSENonActive();
        }
        else
        {
            setSEActive();
        }
    }

    public void setSoundActive()
    {
        soundEnableFlg = true;
        PlayerPrefs.SetInt("soundActive", 1);
        PlayerPrefs.Save();
    }

    public void setSoundNonActive()
    {
        // Stopping first makes BGM go silent at once; setSoundActive does not restart it, so
        // callers must call PlayBGM again.
        StopBGM();
        soundEnableFlg = false;
        PlayerPrefs.SetInt("soundActive", 0);
        PlayerPrefs.Save();
    }
    public void setSEActive()
    {
        seEnableFlg = true;
        PlayerPrefs.SetInt("seActive", 1);
        PlayerPrefs.Save();
    }

    public void setSENonActive()
    {
        // Effects already playing keep playing; this only blocks later PlaySE and PlayVoice calls.
        seEnableFlg = false;
        PlayerPrefs.SetInt("seActive", 0);
        PlayerPrefs.Save();
    }

    public bool isSoundActive()
    {
        return soundEnableFlg;
    }

    public bool isSeActive()
    {
        return seEnableFlg;
    }
}
