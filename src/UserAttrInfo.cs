/*
 * Init shows the new value at once. ValueChange remembers the old value and applies the new one
 * through Init. If the object is active, it then stops any running roll and plays a ten-frame roll
 * from the old value to the new one.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 大厅顶部的属性条(经验 银两 战功 粮草) UILabel 显示当前值 进度条显示 当前/上限
/// </summary>
public class UserAttrInfo : MonoBehaviour
{
    public UILabel valueLabel;
    public UIProgressBar progressBar;
    private int maxValue;
    private int curValue;

    public void Init(int maxValue, int curValue)
    {
        this.maxValue = maxValue;
        this.curValue = curValue;
        Show(curValue);
    }

    /// <summary>
    /// 数值变化 数字从旧值滚到新值
    /// </summary>
    public void ValueChange(int maxValue, int curValue)
    {
        int from = this.curValue;
        Init(maxValue, curValue);
        if (gameObject.activeInHierarchy)
        {
            StopAllCoroutines();
            StartCoroutine(Roll(from, curValue));
        }
    }

    /// <summary>
    /// 经验变化 升级后经验比原来少 从 0 滚起
    /// </summary>
    public void ValueChangeForExp(int maxValue, int curValue)
    {
        // A value lower than before is treated as a level-up, so the roll starts at 0. For
        // example, 80 to 30 rolls 3, 6, … 30.
        if (curValue < this.curValue)
        {
            this.curValue = 0;
        }
        ValueChange(maxValue, curValue);
    }

    IEnumerator Roll(int from, int to)
    {
        for (int i = 1; i <= 10; i++)
        {
            // The long cast keeps (to - from) * i from overflowing int. For example, 100 to 200
            // shows 110, 120, … 200, one step per frame.
            Show(from + (int)((long)(to - from) * i / 10));
            yield return null;
        }
    }

    void Show(int value)
    {
        valueLabel.text = value.ToString();
        // Without a bar or a positive maximum, only the label changes.
        if (progressBar != null && maxValue > 0)
        {
            progressBar.value = Mathf.Clamp01((float)value / maxValue);
        }
    }
}
