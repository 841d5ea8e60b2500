/*
 * Pooled floating combat text. Init takes the label out of ShowNumberManager's free list, then
 * picks a font by ShowTextType, sets depth, size, rise path and fade time, and plays the tweens.
 * AfterUsed marks the label free and returns it to the list.
 */
using UnityEngine;

public class ShowNumber : MonoBehaviour {
  public UIFont[] fontList;

  public string showText;

  public bool isUsed;

  TweenPosition ps;
  TweenAlpha ta;
  UIPlayTween playTween;
  float defaultDuration;

  void Awake(){
    ps = GetComponent<TweenPosition> ();
    ta = GetComponent<TweenAlpha>();
    defaultDuration = ta.duration;
    playTween = GetComponent<UIPlayTween> ();
  }

  public void Init(string text, ShowTextType textType) {
    UILabel label = GetComponent<UILabel>();
    // fontList needs an entry for every ShowTextType value, since the enum is used directly as the
    // index.
    label.bitmapFont = fontList[(int)textType];

    ShowNumberManager.instance.numberList.Remove (this);
    isUsed = true;

    if (textType == ShowTextType.BUFF_ADD ||
        textType == ShowTextType.BUFF_SUB) {
      // Buff texts sit one depth below hp texts, so hp numbers draw on top.
      label.depth = 119;
    }else{
      label.depth = 120;
    }

    if (text.Contains ("bg")) {
      label.fontSize = 80;
    } else {
      label.fontSize = 55;
    }

    // Hp numbers start at a random offset in [-35, 34] on x and y and rise 90 units; other types
    // use a fixed path.
    if (textType == ShowTextType.HP_ADD ||
      textType == ShowTextType.HP_SUB) {
      //random position
      Vector3 ramdomPos = new Vector3 (UnityEngine.Random.Range (-35, 35),
                           UnityEngine.Random.Range (-35, 35),
                           0);
      ps.from = ramdomPos;
      ps.to = new Vector3 (ramdomPos.x, ramdomPos.y + 90, ramdomPos.z);
    } else {
      ps.from = new Vector3 (0, -52.3f, 0);
      ps.to = new Vector3 (0, 27.7f, 0);
    }

    if (FightingManager.Instance.fightingSpeed != 1) {
      // Any speed other than 1 gives a fade of 3.3 × speed, e.g. 6.6 s at speed 2; speed 1
      // restores the prefab's duration.
      ta.duration = 2.2f * FightingManager.Instance.fightingSpeed * 1.5f;
    } else {
      ta.duration = defaultDuration;
    }

    label.alpha = 1;
    label.text = text;

    if (playTween != null) {
      playTween.Play (true);
    }
  }

  public void AfterUsed(){
    isUsed = false;
    ShowNumberManager.instance.numberList.Add (this);
  }
}
