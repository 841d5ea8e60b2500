/*
 * Loads a table of sound entries keyed by id from a text resource, then plays them in three ways:
 * one-shot effects at the origin, queued effect sequences that wait out each clip's length, and a
 * looping background track on the attached AudioSource. Three on/off switches gate music, effects
 * and hero voice. They read PlayerPrefs until SetBool marks user data as loaded, and read user
 * attributes after that. Effects also play in response to server opcodes raised through
 * PacketManager. Start must load the table before any playback, because every lookup indexes
 * AudioList by id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;


public class AudioManager : MonoBehaviour
{
    public enum OtherAudioPathList { ButtonSuccessAudio = 1000, ButtonCloseAudio = 1015 } //按钮成功 关闭 的声音编号
    string m_CurMusicName = string.Empty;
    public AudioSource m_AudioMgr;
    /// <summary>
    /// Filled once by LoadAudioPro. PlayAudio and PlayBackMusic index it directly, so an unknown id
    /// throws KeyNotFoundException.
    /// </summary>
    public Dictionary<int, AudioInf> AudioList = new Dictionary<int, AudioInf>();
    public float SoundVolume = 1f;
    public float SkillSoundVolume = 0.7f;
    public float BackGroudMusicVolume = 0.5f;

    AudioClip m_PlayClip;
    bool isLoaded = false;

    /// <summary>
    /// Copies the user's server-side switch attributes into PlayerPrefs so the local fallback
    /// matches them. It also sets isLoaded, which makes the switch getters read the attributes from
    /// then on.
    /// </summary>
    public void SetBool()
    {
        isLoaded = true;
        PlayerPrefs.SetInt("backGroudMusicSwitch", Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_IS_OPEN_MUSIC));
        PlayerPrefs.SetInt("SoundSwitch", Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_IS_OPEN_SOUND));
        PlayerPrefs.SetInt("heroSpeakSwitch", Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_IS_OPEN_SPEAK));
    }

    void Start()
    {
        // The table must load first, since PlayMusic indexes it. PlayBackMusic runs up to its
        // first yield inside StartCoroutine and sets BackGroudMusicVolume, so the 0.55 below
        // overrides that for the first clip only. Each later loop resets the volume to
        // BackGroudMusicVolume.
        LoadAudioPro();
        PlayMusic(2004);
        m_AudioMgr.volume = 0.55f;
    }

    bool backGroudMusicSwitch;
    bool soundSwitch;
    bool heroSpeakSwitch;

    public bool BackGroudMusicSwitch
    {
        get
        {
            // Before SetBool runs, the stored local value is used, and it defaults to 1 (on) when
            // it was never saved.
            if (isLoaded)
            {
                return Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_IS_OPEN_MUSIC) == 1 ? true : false;
            }
            else
            {
                return PlayerPrefs.GetInt("backGroudMusicSwitch", 1) == 1 ? true : false;
            }
		}
		set
		{
			backGroudMusicSwitch = value;
            Debuger.Log("value" + value);
            PlayerPrefs.SetInt("backGroudMusicSwitch", value ? 1 : 0);
            Singleton<SendPacket>.Instance.SET_OPEN_CHANGE(AttrType.ATTR_IS_OPEN_MUSIC);
            // Setting backMusic here means a later PlayMusic(2004) sees the same id and does not
            // restart the track. StopAllCoroutines also cancels any running effect queue from
            // PlayAd.
            if (value)
            {
				backMusic = 2004;
                StopAllCoroutines();
				StartCoroutine(PlayBackMusic(2004, 1));
            }
            else
            {
                m_AudioMgr.Stop();
				StopAllCoroutines();
            }
		}
    }

    public bool SoundSwitch
    {
        get
        {
            if (isLoaded)
            {
                return Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_IS_OPEN_SOUND) == 1 ? true : false;
            }
            else
            {
                return PlayerPrefs.GetInt("SoundSwitch", 1) == 1 ? true : false;
            }
        }
        set
        {
			soundSwitch = value;
            PlayerPrefs.SetInt("SoundSwitch", value ? 1 : 0);
            Singleton<SendPacket>.Instance.SET_OPEN_CHANGE(AttrType.ATTR_IS_OPEN_SOUND);
        }
    }

    public bool HeroSpeakSwitch
    {
        get
        {
            if (isLoaded)
            {
                return Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_IS_OPEN_SPEAK) == 1 ? true : false;
            }
            else
            {
                return PlayerPrefs.GetInt("heroSpeakSwitch", 1) == 1 ? true : false;
            }
        }
        set
        {
            heroSpeakSwitch = value;
            PlayerPrefs.SetInt("heroSpeakSwitch", value ? 1 : 0);
            Singleton<SendPacket>.Instance.SET_OPEN_CHANGE(AttrType.ATTR_IS_OPEN_SPEAK);
        }
    }

    private static AudioManager instance = null;

    public static AudioManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Only the first instance becomes the static Instance. The object survives scene loads, so one
    /// manager keeps playing music across scenes.
    /// </summary>
    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        m_AudioMgr = gameObject.GetComponent<AudioSource>();
        DontDestroyOnLoad(gameObject);
    }

    void LoadAudioPro()
    {
        TextAsset textAsset = Resources.Load("Audio/AudioPro") as TextAsset;
        string sAll = textAsset.text;

        // Each line of the resource becomes one AudioInf. Dictionary.Add throws on a repeated
        // AudioId, which stops the load at that line.
        string[] s = sAll.Split('\n');

        foreach (string str in s)
        {
            AudioInf data = new AudioInf(str);
            AudioList.Add(data.AudioId, data);
        }

        Debuger.Log("LoadAudioInfPro Success ");
    }

    public void PlayAudio(int[] AudioList)
    {
        if (!SoundSwitch)
        {
            return;
        }
        // Clearing drops any ids still pending from an earlier sequence before the new ones are
        // queued.
        adSeq++;
        queue.Clear();
        for (int i = 0; i < AudioList.Length; i++)
        {
            queue.Enqueue(AudioList[i]);
        }
        StartCoroutine(PlayAd());

    }

    Queue<int> queue = new Queue<int>();
    int adSeq;
    /// <summary>
    /// Takes one id, plays it, waits that clip's length, then starts a fresh coroutine for the next
    /// id. The chain ends when the queue is empty.
    /// </summary>
    IEnumerator PlayAd()
    {
        int seq = adSeq;
        if (queue.Count > 0)
        {
            int id = queue.Dequeue();
            float time = PlayAudio(id);
			// A return of -1 (switch off or clip not found) skips the wait, so the next id plays
			// at once.
			if (time > 0)
			{
				yield return new WaitForSeconds(time);
				if (seq != adSeq) yield break;
			}
			StartCoroutine(PlayAd());
        }
    }

    /// <summary>
    /// Plays the audio.
    /// </summary>
    /// <param name="AudioId">声音编号</param>
    public float PlayAudio(int AudioId)
    {
        if (!SoundSwitch)
        {
            return -1;
        }
        AudioClip mAudioClip;
        if (AudioList[AudioId].IsRandom)
        {
            // Random.Range with int arguments excludes its upper bound, so the suffix runs from 1
            // to MaxNum inclusive.
            int sort = UnityEngine.Random.Range(1, AudioList[AudioId].MaxNum + 1);
            mAudioClip = Resources.Load("Audio" + AudioList[AudioId].Directory + sort) as AudioClip;
        }
        else
        {
            mAudioClip = Resources.Load("Audio" + AudioList[AudioId].Directory) as AudioClip;
        }

        if (mAudioClip == null)
        {
            Debuger.LogError("没有这个声音Audio" + AudioId);
            return -1;
        }

        // Plays through a temporary source at the world origin at SoundVolume. The returned length
        // in seconds is what PlayAd waits on.
        AudioSource.PlayClipAtPoint(mAudioClip, new Vector3(), SoundVolume);
        return mAudioClip.length;
    }

    /// <summary>
    /// Plays the music.
    /// </summary>
    /// <param name="AudioId">Audio identifier.</param>
    public void PlayMusic(int AudioId)
    {
        // When music is off, any current track and all coroutines stop. backMusic is left
        // unchanged.
        if (!BackGroudMusicSwitch)
        {
			m_AudioMgr.Stop();
			StopAllCoroutines();
            return;
        }
		// Requesting the track that is already set does nothing, so repeated calls do not restart
		// it.
		if(backMusic != AudioId)
		{
			backMusic = AudioId;
			StopAllCoroutines();
			StartCoroutine(PlayBackMusic(AudioId ,1));
		}
    }
	int backMusic;
	/// <summary>
	/// sort selects the numbered variant for random entries and is ignored otherwise. Once the
	/// clip's length has elapsed, the coroutine picks the next variant.
	/// </summary>
	IEnumerator PlayBackMusic(int AudioId,int sort)
	{
		AudioClip audio;
		if (AudioList[AudioId].IsRandom)
        {
			audio = Resources.Load("Audio" + AudioList[AudioId].Directory + sort) as AudioClip;
		}
		else 
		{
			audio = Resources.Load("Audio" + AudioList[AudioId].Directory) as AudioClip;
		}

		m_AudioMgr.clip = audio;
		m_AudioMgr.volume = BackGroudMusicVolume;
		m_AudioMgr.Play();
		yield return new WaitForSeconds(audio.length);
		// Steps sort forward and wraps it past MaxNum. With MaxNum 3, sort 3 gives 4, which is
		// greater than 3, so it becomes 4-3 = 1.
		sort = (sort + 1)>AudioList[AudioId].MaxNum?(sort+1-AudioList[AudioId].MaxNum):(sort+1);
		// Only ids from 2000 to 2999 chain into another play. Any other id plays once and stops.
		if(AudioId>=2000 && AudioId <3000)
		{
			StartCoroutine(PlayBackMusic(AudioId ,sort));
		}
	}


    //人物说话 data.HeroSpeakAudioName
    public void HeroSpeak(HeroPro data)
    {
        if (!HeroSpeakSwitch)
        {
            return;
        }
        // The clip is loaded from the Speak folder by the hero's name, trimmed of surrounding
        // whitespace. It is skipped when voice is switched off.
        AudioClip mAudioClip = Resources.Load("Audio/Speak/" + data.HeroSpeakAudioName.Trim()) as AudioClip;
        if (mAudioClip == null)
        {
            Debuger.LogError("没有这个声音data.HeroSpeakAudioName" + data.HeroSpeakAudioName);
            return;
        }
        AudioSource.PlayClipAtPoint(mAudioClip, new Vector3(), SoundVolume);
    }
    //技能声音
    public void SkillSound(int skillId)
    {
        if (!SoundSwitch)
        {
            return;
        }
        // The clip is looked up by the skill id itself under the Skill folder. It plays at
        // SkillSoundVolume, not SoundVolume.
        AudioClip mAudioClip = Resources.Load("Audio/Skill/" + skillId) as AudioClip;
        if (mAudioClip == null)
        {
            Debuger.LogError("没有这个声音Audio/Skill/" + skillId);
            return;
        }
        AudioSource.PlayClipAtPoint(mAudioClip, new Vector3(), SkillSoundVolume);
    }

    /// <summary>
    /// Maps attack, critical and death kinds to fixed effect ids. Other enum values play nothing.
    /// </summary>
    public void AtkSound(AudioClipEnum clip)
    {
        switch (clip)
        {
            case AudioClipEnum.GONG_G:
                PlayAudio(4000);
                break;
            case AudioClipEnum.GONG_GBAOJI:
                PlayAudio(4001);
                break;
            case AudioClipEnum.BU_G:
                PlayAudio(4006);
                break;
            case AudioClipEnum.BU_GBAOJI:
                PlayAudio(4007);
                break;
            case AudioClipEnum.QI_G:
                PlayAudio(4002);
                break;
            case AudioClipEnum.QI_GBAOJI:
                PlayAudio(4003);
                break;
            case AudioClipEnum.NV_DEATH:
                PlayAudio(4004);
                break;
            case AudioClipEnum.NAN_DEATH:
                PlayAudio(4005);
                break;
            default:
                break;
        }

    }

    private void OnEnable()
    {
        // The subscription is paired with the removal in OnDisable, so a disabled manager receives
        // no opcode callbacks.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    private void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// Maps a received server opcode to an effect id, and several opcodes share one sound. Unlisted
    /// opcodes are silent, and every sound still goes through the effect switch in PlayAudio.
    /// </summary>
    private void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.HERO_UP_LV:
            case Opcodes.EQUIP_UP_LV:
                PlayAudio(1001);
                break;
            case Opcodes.HERO_TURN:
                PlayAudio(1002);
                break;
            case Opcodes.EQUIP_TURN:
            case Opcodes.STAR_SOUL_COMPOSE:
                PlayAudio((int)OtherAudioPathList.ButtonSuccessAudio);
                break;
            case Opcodes.SKILL_CHANGE:
                PlayAudio(1020);
                break;
            case Opcodes.GATE_START_BATTLE:
            case Opcodes.ARENA_START_BATTLE:
            case Opcodes.ELITE_START_BATTLE:
            case Opcodes.PLUNDER_BATTLE_START:
                PlayAudio(4010);
                break;
            case Opcodes.KIT_BAG_SEND:
                PlayAudio(1008);
                break;
            case Opcodes.ARENA_EXCHANGE:
                PlayAudio((int)OtherAudioPathList.ButtonSuccessAudio);
                break;
            case Opcodes.HERO_UP_STAR:
                PlayAudio(1024);
                break;
            case Opcodes.KIT_BAG_CHIP_USE:
                PlayAudio(1024);
                break;
            default:
                break;
        }
    }
}
