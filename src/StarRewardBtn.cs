/*
 * One chapter star-reward button. Holding it shows a reward preview, and a quick release claims
 * the reward. Init sets whether the button is enabled and whether its rotating highlight shows,
 * based on the star's status.
 */
using UnityEngine;
using System.Collections;

public class StarRewardBtn : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}

    bool pressed = false;
    GateChapterStarInfo info;
    StarRewardShow starRewardShow;
    public UISprite rotateSprite;
    public int id;

    void OnPress(bool pressed)
    {
        this.pressed = pressed;
        if (pressed)
        {
            pressTime = Time.time;
            // The preview waits in DelayShow, so a short tap sends the claim without showing it.
            StartCoroutine(DelayShow());
        }
        else
        {
            starRewardShow.Hide();

            // A release within 0.5 s of the press sends the claim, while a longer hold only closes
            // the preview. For example, pressing at 10.0 and releasing at 10.4 claims the reward.
            if (pressTime + 0.5f > Time.time)
            {
                
                SendPacket.Instance.GATE_STAR_REWARD(info.mGateChapterReward.mGateChapterPro.tId, info.tStarId);
            }
        }
    }
        
	IEnumerator DelayShow() {
		// The preview appears only if the button is still held after 0.3 s.
		yield return new WaitForSeconds(0.3f);
		if (pressed)
		{
			starRewardShow.Init(info.mReardPro, this.gameObject);
		}
	}

    void OnClick()
    {
		if (!pressed) return;
        SendPacket.Instance.GATE_STAR_REWARD(info.mGateChapterReward.mGateChapterPro.tId, info.tStarId);
    }

    float pressTime;

    UIButton button;

    public void Init(GateChapterStarInfo info, StarRewardShow starRewardShow)
    {
        if (button == null)
            button = GetComponent<UIButton>();

        this.info = info;
        this.starRewardShow = starRewardShow;
        // The button is re-enabled on every Init so a reused button starts fresh. Only
        // HAS_GET_REWARD disables it.
        button.isEnabled = true;
        switch (info.GetStatus())
        {
            case GateChapterStarInfoStatusEnum.CAN_GET_REWARD:
                rotateSprite.gameObject.SetActive(true);              
                break;
            case GateChapterStarInfoStatusEnum.HAS_GET_REWARD:
                button.isEnabled = false;
                rotateSprite.gameObject.SetActive(false);
                break;
            default:
                rotateSprite.gameObject.SetActive(false);
                break;
        }
    }
}
