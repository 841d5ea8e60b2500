/*
 * Displays one speed option label and activates its GameObject. Init also greys out options that
 * are not open and routes clicks to FightingManager.SpeedChange. InitFirst only stores the value
 * and flag and shows the label.
 */
using UnityEngine;

/// <summary>
/// 战斗加速按钮 显示一档速度(1 2 3)
/// [0] 是当前速度 点击由 FightingManager.SpeedUp 展开或收起; [1][2] 是可选速度 未开启的置灰 点击交给 FightingManager.SpeedChange
/// </summary>
public class SpeedUpInfo : MonoBehaviour
{
    public UILabel speedLabel;
    public int currentValue;
    /// <summary>
    /// [0]: 是否已展开  [1][2]: 这一档是否已开启
    /// </summary>
    public bool isOpen;

    public void InitFirst(int value, bool isOpen)
    {
        currentValue = value;
        this.isOpen = isOpen;
        Show();
    }

    public void Init(int value, bool isOpen)
    {
        currentValue = value;
        this.isOpen = isOpen;
        Show();
        speedLabel.color = isOpen ? Color.white : Color.gray;
        UIEventListener.Get(gameObject).onClick = Click;
    }

    public void Hide()
    {
        // Only deactivates the object, so currentValue and isOpen keep their values.
        gameObject.SetActive(false);
    }

    void Show()
    {
        gameObject.SetActive(true);
        // A value of 2 shows as "x2".
        speedLabel.text = "x" + currentValue;
    }

    void Click(GameObject go)
    {
        FightingManager.Instance.SpeedChange(this);
    }
}
