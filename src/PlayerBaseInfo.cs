/*
 * Shows one side's name, hit points and energy pips. UpdateHp sets the number at once while Update
 * eases the slider toward currentHp/initHp, and the energy methods swap pip sprites and raise
 * energyChange.
 */
using UnityEngine;

public class PlayerBaseInfo : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel Hp;
    public UISlider hpSlider;
    public UISprite[] energySprite;
    public event FightingEventHandler energyChange;

    public int initHp;
    public int energyCount;
    public int currentHp;

    private bool isValueChange = false;
    private bool isFirst;

	void Awake()
    {
        isFirst = true;
    }

	public void UpdateHp(int hp)
    {
        currentHp = hp;
        if (isFirst)
        {
            isFirst = false;
        }
        Hp.text = currentHp.ToString();
        isValueChange = true;
	}

	// Update is called once per frame
	public void Update () 
    {
        if(isValueChange)
        {
            hpSlider.ForceUpdate();
            // The slider moves 0.3 per second and snaps once it passes the target; e.g. initHp
            // 1000 falling to 700 takes one second to go from 1.0 to 0.7. Equal values take the
            // else branch and stop on the next frame.
            float value = currentHp * 1.0f / initHp;
            if (hpSlider.value - value < 0)
            {
                hpSlider.value += 0.3f * Time.deltaTime;
                if (hpSlider.value > value)
                {
                    hpSlider.value = value;
                    isValueChange = false;
                }
            }
            else
            {
                hpSlider.value -= 0.3f * Time.deltaTime;
                if (hpSlider.value < value)
                {
                    hpSlider.value = value;
                    isValueChange = false;
                }
            }
            hpSlider.ForceUpdate();
        }

	}

    /// <summary>
    /// 重设能量
    /// </summary>
    /// <param name="maxEnergy"></param>
    public void ResetEnergy(int maxEnergy)
    {
        energyCount = maxEnergy;
        for (int i = 0; i < energySprite.Length; i++)
        {
            // Pips beyond maxEnergy are hidden; a maxEnergy above energySprite.Length just fills
            // every pip.
            if (i < energyCount)
            {
                energySprite[i].gameObject.SetActive(true);
                energySprite[i].spriteName = "nengliang";
            }
            else
            {
                energySprite[i].gameObject.SetActive(false);
            }
        }

        if (energyChange != null)
        {
            energyChange();
        }
    }

    /// <summary>
    /// 消费能量
    /// </summary>
    /// <param name="costCount"></param>
    public void CostEnergy(int costCount)
    {
        // A cost above the remaining energy is only logged and changes nothing.
        if (costCount <= energyCount)
        {
            energyCount -= costCount;
            // Listeners are called before the pip sprites change.
            if (energyChange != null)
            {
                energyChange();
            }
            // Spent pips stay visible with the empty sprite; e.g. 5 pips with cost 2 leave pips 0
            // to 2 full and 3 to 4 empty.
            for (int i = 0; i < energySprite.Length; i++)
            {
                if (i < energyCount)
                {
                    energySprite[i].spriteName = "nengliang";
                }
                else
                {
                    energySprite[i].spriteName = "nengliangcao";
                }
            }
        }
        else
        {
            Debuger.LogError("数据出错！");
        }
    }
}
