/*
 * Level-up popup for one hero: shows current and next level and leadership plus the stored and
 * required ATTR_EXPLOLT amounts, and sends HERO_UP_LV on button press. Each reply raises a pending
 * counter, starts the progress-bar animation if idle, re-inits the evolve panel when opened from
 * it, refreshes the shared hero views and adds a level-up effect under trans.
 */
using UnityEngine;
using System.Collections;

public class HeroLevelUpManager : MonoBehaviour {
	
	public HeroPosition heroDetail;
	
	public UISprite backGroud;
	
	public UILabel heroLevel;
	public UILabel heroLeader;
	public UILabel store;
	public UILabel need;

	public UIButton LevelUpBtn;
	
	public HeroData heroData;
	
	public UIProgressBar ProgressBar;

	public HeroShowManger equipManagement;

    public HeroEvolveManager heroEvolveManager;

    public GameObject trans;
    
	/// <summary>
	/// Replies not yet shown by the bar; each completed fill consumes one.
	/// </summary>
	int levelCount = 0;
	
	bool isAnimation = false;
 
	/// <summary>
	/// Bar step per 0.02 s tick, so a fill from 0 to 1 takes about 20 ticks.
	/// </summary>
	float num = 0.05f;

 
	// Use this for initialization
	void Start () {
		UIEventListener.Get(backGroud.gameObject).onClick=Close;
		UIEventListener.Get(LevelUpBtn.gameObject).onClick=LevelUp;
	}
	
	void OnEnable(){
        PacketManager.OnReceiveEvent += OnReceive;
	    PacketManager.ErrOnReceiveEvent += OnErr;
	}

    void OnErr(Opcodes protocolID)
    {
        switch (protocolID)
        {
            case Opcodes.HERO_UP_LV:
                break;
            default:
                break;
        }
    }
	
	void OnDisable(){
        PacketManager.OnReceiveEvent -= OnReceive;
        PacketManager.ErrOnReceiveEvent -= OnErr;
	}

    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.HERO_UP_LV:
                levelCount++;
                int id = Singleton<UserDataManager>.Instance.heroDataManager.mHeroUpLvMsg.tHeroId;

                // Only one animation runs at a time; further replies just raise levelCount and are
                // drained by the running coroutine.
                if (!isAnimation)
                {
                    StartCoroutine(AddSoldier(1));
                }

                if (heroEvolveManager != null)
                {
                    heroEvolveManager.Init(heroData);
                }
				EnableClick();

                HeroShowManger.instance.UpdateHeroInf(heroData);

                SelectHeroManager.instance.Init();

				GameObject go=Resources.Load("PopView/Lobby/LevelUpPanel",typeof(GameObject)) as GameObject;
				NGUITools.AddChild(trans,go);

                break;
            default:
                break;
        }
    }

	void LevelUp(GameObject go){
 
		// Requests go out only below the level cap; at the cap a tip is shown instead.
		if(!heroData.IsLvFull()){
			sendServer();
		}
		else{
			GlobalModule.Instance.ShowTextTips("到达玩家等级上限");
		}
	}
	
	void sendServer()
	{
        // IsRequestEnough gets the cost for this level and EnableClick as its callback; on false
        // nothing is sent.
        if (!GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_EXPLOLT, heroData.GetThisLvCostExpliit(), EnableClick))
        {
            return;
        }
        Singleton<SendPacket>.Instance.HERO_UP_LV(heroData.tHeroId);
	}
		
	/// <summary>
	/// Each tick adds num and waits 0.02 s. When the bar reaches 1 it resets to 0, refreshes
	/// through EnableClick, and refills while replies remain: with levelCount 2, the first fill
	/// sees 2 &gt; 1 and refills, leaving 1; the second sees 1 &gt; 1 fail, leaves 0 and clears
	/// isAnimation.
	/// </summary>
	IEnumerator AddSoldier(float p){
	    isAnimation = true;
        ProgressBar.value += num;
        yield return new WaitForSeconds(0.02f);
		if(ProgressBar.value <= p){
			
			if(ProgressBar.value == 1f){
				ProgressBar.value = 0;
				EnableClick();
			    if (levelCount-- > 1)
				{
					StartCoroutine(AddSoldier(p));
			    }
				else
				{
                    isAnimation = false;
				}
			}
			else{
				StartCoroutine(AddSoldier(p));
			}
		}
	}

    void EnableClick()
    {
        // Reloads the hero by id from the shared heroDataList so labels use the latest record,
        // then refreshes the matching entry in the select list.
        heroData = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList[heroData.tHeroId];
        Init(heroData);
        SelectHeroManager.instance.UpdateHeroPosition(heroData.tHeroId);
    }

	void Close(GameObject go){
		AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonCloseAudio);
		PopViewManager.ClosePopPanel(gameObject);
	}
	
	/// <summary>
	/// Two Init overloads, from a troop seat or a bare hero; both set heroData before InitLaber
	/// reads it.
	/// </summary>
	public void Init(TroopSeatData data){
		heroData=data.mHeroData;
		heroDetail.UpdateHero(data);
		InitLaber(heroData);
	}
	
	void InitLaber(HeroData data){
		if(!data.IsLvFull()){
			// Below the cap the labels show current and next values with the next in green, e.g.
			// 12 → 13; at the cap only current values and a red notice.
			heroLevel.text = "等级 : " + data.tLv+" → [00DB00]"+(data.tLv+1);
			heroLeader.text = "统帅 : " +data.GetLeaderByLv(data.tLv)+ " → [00DB00]"+data.GetLeaderByLv(data.tLv+1);
		}
		else{
			heroLevel.text = "等级 : " + data.tLv+" [EA0000](达到玩家等级上限)";
			heroLeader.text = "统帅 : " +data.GetLeaderByLv(data.tLv);
		}
			
		store.text = "战功储备 : " +Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT);
		// The required amount is red when the stored amount is lower, e.g. 300 stored against 500
		// needed.
		need.text = "需要战功 : " + ((Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT) >= data.GetThisLvCostExpliit()) ? "" : "[FF0000]") + data.GetThisLvCostExpliit();
	}
	
	public void Init(HeroData data){
		heroData = data;
		heroDetail.UpdateHero(data);
		InitLaber(heroData);

	}
}
