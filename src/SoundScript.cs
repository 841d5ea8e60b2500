/*
 * Audio settings subpanel with toggles for music, sound effects and hero voice. Init sets the
 * labels from AudioManager's switches. Each button re-reads its switch, shows the opposite state
 * and writes the inverted value back, so AudioManager holds the real state. The bool fields only
 * hold a copy of the last value read. The backdrop hides the panel.
 */
using UnityEngine;
/// <summary>
/// 子界面
/// </summary>
public class SoundScript : MonoBehaviour {
	public GameObject musicBtn;//音乐开关.
	public GameObject soundBtn;//音效开关.
	public GameObject speakBtn;//配音开关.
	public UILabel musicLab;
	public UILabel soundLab;
	public UILabel speakLab;
	public GameObject grayBagd;//阴影按钮.

	bool music;
	bool sound;
	bool speak;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(musicBtn).onClick=GetMusic;
		UIEventListener.Get(soundBtn).onClick=GetSound;
		UIEventListener.Get(speakBtn).onClick=GetSpeak;
		UIEventListener.Get(grayBagd).onClick=GetClose;
		Init ();
	}//Start.
	void Init()
	{
		// Start runs only once, so labels are set from AudioManager only on first activation.
		// After that they change only through the buttons below.
		music = AudioManager.Instance.BackGroudMusicSwitch;
		sound = AudioManager.Instance.SoundSwitch;
		speak = AudioManager.Instance.HeroSpeakSwitch;
		if(music) {musicLab.text="音乐：开";}else{musicLab.text="音乐：关";}
		if(sound) {soundLab.text="音效：开";}else{soundLab.text="音效：关";}
		if(speak) {speakLab.text="配音：开";}else{speakLab.text="配音：关";}
	}//Init.
	void GetMusic(GameObject sender)
	{
		// The switch is read again rather than taken from the field, so the toggle still inverts
		// the current value if it changed elsewhere.
		music = AudioManager.Instance.BackGroudMusicSwitch;
		//设置音乐暂停播放.并且播出本地缓存.
		   if(music)
		{
		  musicLab.text="音乐：关";
		}
		else
		{
		  musicLab.text="音乐：开";
		}
        // The label already shows the new state. For example, a true switch shows the off text and
        // is set to false here.
        AudioManager.Instance.BackGroudMusicSwitch=!music;
	}//GetMusic.
	void GetSound(GameObject sender)
	{
		sound = AudioManager.Instance.SoundSwitch;
		//出发战斗音效 点击音效 等 设置音效暂停播放.
		   if(sound)
		{
		  soundLab.text="音效：关";
		}
		else
		{
		  soundLab.text="音效：开";
		}
       AudioManager.Instance.SoundSwitch=!sound;
	}//GetSound.
	void GetSpeak(GameObject sender)
	{
		speak = AudioManager.Instance.HeroSpeakSwitch;
		//设置配音暂时不播放战力声音.
		   if(speak)
		{
		  speakLab.text="配音：关";
		}
		else
		{
		  speakLab.text="配音：开";
		}
	    AudioManager.Instance.HeroSpeakSwitch=!speak;
	}//GetSpeak.
	void GetClose(GameObject sender)
	{
		gameObject.SetActive(false);
	}//GetClose.
}
