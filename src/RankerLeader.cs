/*
 * Drives one troop unit's battle visuals. It spawns the soldier-group prefab for its ranker type,
 * plays clips on every soldier animator, and moves the unit to a target and back. It also updates
 * the hp and energy bars and floating numbers, and shows skill overlays that expire by round. Init
 * must run first, because it sets heroFighting, spawns rankerRoot and fills rankerList, which
 * almost every other method reads. Melee units tween forward in MovePosition and back in
 * FightingOver, while bows stay in place and fly the shared row object to the target. MovePosition
 * also sets target, which StartFighting and MoveBackOver use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankerLeader : MonoBehaviour {

  public Transform targetTrans;
  public Transform rankerRoot;
  public GameObject skillReady;
  public UITweener costHpLabelTween;

  public TweenPosition tweenPosition;
  public UIProgressBar hpBar;
  public UIProgressBar energyBar;
  public UIPlayTween energyTween;
  public UIPlayTween hpBarTween;

  public UISprite typeSprite;
  public UISprite skillSprite;
  public UISprite runSprite;
  public UISprite jinZhongZhaoSprite;
  public UISprite laodangyizhuangSprite;
  public UISprite jianrenluanwuSprite;

  public UISpriteAnimation xiaoshiAnimaition;

  public GameObject hoursePrefab;
  public GameObject gunPrefab;
  public GameObject bowPrefab;

  public Flag flag;

  public StateIconGrid stateIconGrid;
  public int seatID;
  public UILabel starLabel;

  private HeroFighting heroFighting;
  private HeroFighting target;

  /// <summary>
  /// Soldier animators sorted by GameObject name; this order decides which soldiers die first in
  /// SetRankerCount.
  /// </summary>
  private List<RankerAnimManager> rankerList;

  public GameObject row;
  private TweenPosition rowTweener;

  /// <summary>
  /// Holds only the second '_'-separated part of the last clip, e.g. "Walk" for clip "A_Walk".
  /// </summary>
  private string currnetClip;

  private Vector3 xiaoshiPos;
  private Transform xiaoshiTrans;

  private List<PersistEffect> persistEffectList;

  /// <summary>
  /// endRound is the round on which RemoveOldEffect drops the entry; obj is the overlay it keeps
  /// visible, and several entries may share one obj.
  /// </summary>
  private class PersistEffect {
    public SkillEnum skill;
    public int endRound;
    public GameObject obj;
  	}

  /// <summary>
  /// Both tweens are read from the bars themselves, replacing any value set in the inspector.
  /// </summary>
  void Awake() {
    hpBarTween = hpBar.GetComponent<UIPlayTween>();
    energyTween = energyBar.GetComponent<UIPlayTween>();
  }

  /// <summary>
  /// Must run after rankerRoot is spawned, and only once, since depth is raised with +=.
  /// </summary>
  private void SetRankAnim() {
    RankerAnimManager[] list = rankerRoot.GetComponentsInChildren<RankerAnimManager>();

    rankerList = new List<RankerAnimManager>(list);
    rankerList.Sort((x, y) => {
      return x.name.CompareTo(y.name);
    });

    // Depth rises by 3 per step of x: x = 1 adds 0 and x = 3 adds 6, so units with a higher x draw
    // over lower ones.
    int num = (heroFighting.x - 1) * 3;
    for (int i = 0; i < rankerList.Count; i++) {
      rankerList[i].sprite.depth += num;
    }
  }

  public void Init(HeroFighting heroFighting) {
    // Subscribed so persistent skill overlays expire as rounds advance.
    FightingManager.Instance.newRoundStart += NewRound;

    this.heroFighting = heroFighting;

    runSprite.gameObject.SetActive(false);
    typeSprite.gameObject.SetActive(false);
    skillReady.gameObject.SetActive(false);
    jinZhongZhaoSprite.gameObject.SetActive(false);
    jianrenluanwuSprite.gameObject.SetActive(false);
    laodangyizhuangSprite.gameObject.SetActive(false);
    xiaoshiAnimaition.gameObject.SetActive(false);
    // The original local position and parent are saved because MovePlayEnd reparents this effect,
    // and XiaoShiAnimEnd restores both.
    xiaoshiPos = xiaoshiAnimaition.transform.localPosition;
    xiaoshiTrans = xiaoshiAnimaition.transform.parent;

    flag.Init(heroFighting.heroData);

    GameObject prefab = null;
    switch (heroFighting.heroData.mRankerPro.tRankerType) {
    case RankerTypeEnum.RANKER_TYPE_BOWS:
      prefab = bowPrefab;
      break;
    case RankerTypeEnum.RANKER_TYPE_GUN:
      prefab = gunPrefab;
      break;
    case RankerTypeEnum.RANKER_TYPE_HORSE:
      prefab = hoursePrefab;
      break;
    };

    if (prefab != null) {
      // rankerRoot is replaced by the spawned instance; when no prefab matches, the inspector
      // value is kept and SetRankAnim searches that.
      rankerRoot = NGUITools.AddChild(gameObject, prefab).transform;
      rankerRoot.transform.localScale = Vector3.one * 0.9f;

      if(heroFighting.heroCamps == Camps.Enemy){
        // A negative x scale mirrors the enemy's soldiers to face the other side.
        rankerRoot.transform.localScale = new Vector3(-0.9f,0.9f,1);
      }
    } else {
      Debuger.LogError("prefab not found!");
    }

    if(heroFighting.heroData.mOfficerStarPro != null){
      starLabel.text = heroFighting.heroData.mOfficerStarPro.tId.ToString();
    }else{
      starLabel.transform.parent.gameObject.SetActive(false);
    }

    SetRankAnim();

    PlayAnimation(heroFighting.heroData.mRankerPro.tImg + "_Idle_");
    TweenerEnd();
    SetRankerCount();
  }

  /// <summary>
  /// Maps colour grades to display colours: purple is (139, 0, 255)/255, gold is (255, 215, 0)/255,
  /// and any unlisted grade gives white.
  /// </summary>
  public Color GetHeroColor(HeroColorTypeEnum colorEnum){
    switch(colorEnum){
    case HeroColorTypeEnum.HERO_COLOR_GRAY :
      return Color.gray;
    case HeroColorTypeEnum.HERO_COLOR_GREEN :
     case HeroColorTypeEnum.HERO_COLOR_GREEN_1 :
      return Color.green;
    case HeroColorTypeEnum.HERO_COLOR_BLUE :
    case HeroColorTypeEnum.HERO_COLOR_BLUE_1 :
    case HeroColorTypeEnum.HERO_COLOR_BLUE_2 :
      return Color.blue;
    case HeroColorTypeEnum.HERO_COLOR_PURPLE :
    case HeroColorTypeEnum.HERO_COLOR_PURPLE_1 :
    case HeroColorTypeEnum.HERO_COLOR_PURPLE_2 :
    case HeroColorTypeEnum.HERO_COLOR_PURPLE_3 :
      return new Color(139.0f/255.0f,0.0f/255.0f,255.0f/255.0f);
    case HeroColorTypeEnum.HERO_COLOR_GOLD :
      return new Color(255f/255f,215.0f/255.0f,0.0f/255.0f);
    default :
      return Color.white;
        }
    }

    /// <summary>
    /// Marks this unit as attacker and the other as attacked. The target's attack point is
    /// converted into this unit's parent space because tweenPosition works in localPosition.
    /// </summary>
    public void MovePosition(RankerLeader targetRankerLeader, float time) {
    target = targetRankerLeader.heroFighting;

    typeSprite.spriteName = "attacker";
    typeSprite.gameObject.SetActive(true);
    targetRankerLeader.typeSprite.spriteName = "attacked";
    targetRankerLeader.typeSprite.gameObject.SetActive(true);

    Vector3 targetPos = transform.parent.InverseTransformPoint(targetRankerLeader.GetAttackerPos());

    if (heroFighting.heroData.mRankerPro.tRankerType == RankerTypeEnum.RANKER_TYPE_BOWS) {
      StartCoroutine(RowsFightingFunc(targetRankerLeader.transform.position));

    } else {
      // Starting from the current local position lets FightingOver's PlayReverse bring the unit
      // back to exactly this spot.
      tweenPosition.from = transform.localPosition;
      tweenPosition.to = targetPos;
      tweenPosition.duration = time;

      tweenPosition.PlayForward();

      PlayAnimation(heroFighting.heroData.mRankerPro.tImg + "_Walk");
      runSprite.gameObject.SetActive(true);
    }
  }

  public void RefreshStateIconGrid(List<Addition> additionList) {
    stateIconGrid.Init(additionList);
  }

  /// <summary>
  /// Plays the fighting clip once and waits the fighting time, then flies row from this unit to the
  /// target over the move time, and calls BeHited when it arrives. The end point stops 10 units
  /// short of the target's centre on the shooter's side: +10 for enemies, whose row is turned 180°,
  /// and -10 otherwise.
  /// </summary>
  private IEnumerator RowsFightingFunc(Vector3 targetPos) {

    PlayAnimation(heroFighting.heroData.mRankerPro.tImg + "_Fighting", false);

    yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME));

    if (rowTweener == null) {
      rowTweener = row.GetComponent<TweenPosition>();
    }

    if (rowTweener != null) {
      rowTweener.gameObject.SetActive(true);

      if(heroFighting.heroCamps == Camps.Enemy){
        row.transform.localRotation = Quaternion.Euler(0,180,0);
        rowTweener.to = rowTweener.transform.parent.InverseTransformPoint(targetPos) + new Vector3(10f, 0f, 0f);
      }
      else{
        row.transform.localRotation = Quaternion.Euler(0,0,0);
        rowTweener.to = rowTweener.transform.parent.InverseTransformPoint(targetPos) + new Vector3(-10f, 0f, 0f);
      }
      // The row is placed on this unit in world space first, so the local position read next is
      // the correct tween start.
      row.transform.position = transform.position;
      rowTweener.from = row.transform.localPosition;
      rowTweener.duration = FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_MOVETO_TIME);
      // Rewinding is needed so each shot replays from the new start instead of staying at the last
      // end.
      rowTweener.ResetToBeginning();
      rowTweener.PlayForward();

      yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_MOVETO_TIME));

      FightingManager.Instance.heroTexManager.BeHited();
    }
  }

  public Vector3 GetAttackerPos() {
    return targetTrans.position;
  }

  /// <summary>
  /// Acts only when the forward trip ends, not the return. Reparenting the effect to the unit's
  /// parent keeps it at the arrival point while the unit moves again.
  /// </summary>
  public void MovePlayEnd() {
    if (tweenPosition.direction == AnimationOrTween.Direction.Forward) {
      runSprite.gameObject.SetActive(false);
      xiaoshiAnimaition.transform.parent = transform.parent;
      xiaoshiAnimaition.gameObject.SetActive(true);
      xiaoshiAnimaition.Reset();
      xiaoshiAnimaition.playEndDelegate = XiaoShiAnimEnd;
    }
  }

  private void XiaoShiAnimEnd() {
    xiaoshiAnimaition.gameObject.SetActive(false);
    runSprite.gameObject.SetActive(false);
    xiaoshiAnimaition.transform.parent = xiaoshiTrans;
    xiaoshiAnimaition.transform.localPosition = xiaoshiPos;
  }

  /// <summary>
  /// Bows already played their fighting clip in RowsFightingFunc. target comes from MovePosition,
  /// so this must be called after it.
  /// </summary>
  public void StartFighting() {
    if (heroFighting.heroData.mRankerPro.tRankerType != RankerTypeEnum.RANKER_TYPE_BOWS) {
      PlayAnimation(heroFighting.heroData.mRankerPro.tImg + "_Fighting", false);
    }

    FightingManager.Instance.heroTexManager.BeHited(target);
  }

  public void BeAttacked() {
    StartCoroutine(BeAttackedFunc());
  }

  /// <summary>
  /// Plays the hit clip once, then returns to the looping idle clip after the fighting wait.
  /// </summary>
  private IEnumerator BeAttackedFunc() {
    PlayAnimation(heroFighting.heroData.mRankerPro.tImg + "_BeAttacked", false);

    yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME));

    PlayAnimation(heroFighting.heroData.mRankerPro.tImg + "_Idle_");
  }


  /// <summary>
  /// Only melee units moved, so only they walk back: the walk clip plays reversed while the forward
  /// tween rewinds over the move-back time.
  /// </summary>
  public void FightingOver() {
    if (heroFighting.heroData.mRankerPro.tRankerType != RankerTypeEnum.RANKER_TYPE_BOWS) {
      PlayAnimation(heroFighting.heroData.mRankerPro.tImg + "_Walk", true, true);
      tweenPosition.duration = FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_MOVE_BACK_TIME);
      tweenPosition.PlayReverse();
    };
  }

  /// <summary>
  /// Relies on target set by MovePosition to clear the attacked marker on the other unit.
  /// </summary>
  public void MoveBackOver() {
    PlayAnimation(heroFighting.heroData.mRankerPro.tImg + "_Idle");

    typeSprite.gameObject.SetActive(false);
    target.rankerLeader.typeSprite.gameObject.SetActive(false);
  }

  /// <summary>
  /// Converts lost hp into a number of dead soldiers. With TotalHp 1000, HeroHp 400 and 10
  /// soldiers, (600/1000)*10 = 6, so the first six play Die and the other four stay alive. At hp 0
  /// or below, all soldiers die and the flag, markers and bars are hidden.
  /// </summary>
  public void SetRankerCount() {
    int num = heroFighting.HeroHp;
    int num2 = heroFighting.TotalHp;

    if (num <= 0) {
      flag.gameObject.SetActive(false);
      typeSprite.gameObject.SetActive(false);
      skillReady.gameObject.SetActive(false);
      hpBar.gameObject.SetActive(false);
      skillSprite.transform.parent.gameObject.SetActive(false);
    }

    // The clamp keeps the index within the list, for example when HeroHp is negative and the raw
    // value exceeds the soldier count.
    int index = Mathf.Clamp((int)(((float)(num2 - num) / num2) * rankerList.Count), 0, rankerList.Count);

    for(int i = 0; i < index; i++){
      rankerList[i].Play(heroFighting.heroData.mRankerPro.tImg + "_Die", false);
    }

    for(int i = index; i < rankerList.Count; i++){
      rankerList[i].gameObject.SetActive(true);

      rankerList[i].sprite.alpha = 1;
      // Soldiers that were moved under the shared dieParent are returned to this unit when hp puts
      // them back among the living.
      if (rankerList[i].transform.parent == FightingManager.Instance.dieParent) {
        rankerList[i].transform.parent = rankerRoot;
      }

      // Idle is started only when nothing is playing, so a clip already in progress is not cut
      // off.
      if (!rankerList[i].IsPlay()) {
        rankerList[i].Play(heroFighting.heroData.mRankerPro.tImg + "_Idle", false);
      }
    }
  }

  public void PlayAnimation(string clip) {
    PlayAnimation(clip, true, false);
  }

  public void PlayAnimation(string clip, bool loop) {
    PlayAnimation(clip, loop, false);
  }

  /// <summary>
  /// energyBar is force-updated before its tween replays; resetOnPlay makes both tweens restart
  /// from their beginning.
  /// </summary>
  public void ShowProcessBar(){
    energyBar.ForceUpdate ();

    hpBarTween.resetOnPlay = true;
    hpBarTween.Play(true);

    energyTween.gameObject.SetActive (true);
    energyTween.resetOnPlay = true;
    energyTween.Play(true);
  }

  /// <summary>
  /// Soldiers whose current clip's second '_' part is "Die" are skipped so the dead stay dead; an
  /// empty current clip means the soldier has never played. The clip name must contain '_', since
  /// part [1] is read.
  /// </summary>
  public void PlayAnimation(string clip, bool loop, bool reverse) {
    foreach (RankerAnimManager r in rankerList) {
      if (r.CurrentClip() == string.Empty ||
          r.CurrentClip().Split('_')[1] != "Die") {
        r.Play(clip, loop, reverse);
      }
    }

    currnetClip = clip.Split('_')[1];
  }

  /// <summary>
  /// The bar is shown and its tweens replayed before the number is spawned under this unit. Then
  /// the hp value is copied from heroFighting.hpBar and the soldier count is refreshed from the
  /// current hp.
  /// </summary>
  public void ShowHpLabel(string text, ShowTextType textType) {
    hpBar.gameObject.SetActive(true);
    ShowProcessBar();
    ShowNumberManager.instance.CreateNumber(text, textType, transform);

    hpBar.value = heroFighting.hpBar.value;
    SetRankerCount();
  }

  public void TweenerEnd() {
    costHpLabelTween.gameObject.SetActive(false);
    // Hides the cost label and returns it to the origin so its next tween starts from zero.
    costHpLabelTween.transform.localPosition = Vector3.zero;

  }

  /// <summary>
  /// The duration comes from the last effect of the three listed types in the skill; if there is
  /// none, round stays 0. For example, in round 3 with tRoundNum 2, endRound is 5. Skills not
  /// handled by the switch below are not stored.
  /// </summary>
  public void AddPersistEffect(SkillPro skillPro) {
    if (persistEffectList == null) {
      persistEffectList = new List<PersistEffect>();
    }

    int round = 0;
    int currentRound = FightingManager.Instance.Round;

    foreach (SkillEffectPro skillEffectPro in skillPro.skillEffectList) {
      switch ((SkillEffectTypeEnum)skillEffectPro.tEffectType) {
      case SkillEffectTypeEnum.SKILL_EFFECT_ADD_DEFENED:
      case SkillEffectTypeEnum.SKILL_EFFECT_ADD_TURN_ATK:
      case SkillEffectTypeEnum.SKILL_EFFECT_ADD_PROTECT:
        round = skillEffectPro.tRoundNum;
        break;
      }
    }

    PersistEffect effect = new PersistEffect();
    effect.endRound = currentRound + round;
    effect.skill = (SkillEnum)skillPro.tId;

    switch ((SkillEnum)skillPro.tId) {
    case SkillEnum.SKILL_LAO_DANG_YI_ZHUANG:
      Debuger.Log("SKILL_LAO_DANG_YI_ZHUANG");
      effect.obj = laodangyizhuangSprite.gameObject;
      laodangyizhuangSprite.gameObject.SetActive(true);

      persistEffectList.Add(effect);
      break;
    case SkillEnum.SKILL_JIN_ZHONG_ZHAO_1:
    // Hu dun fang shen shares the jin zhong zhao overlay; RemoveProdect can drop it before its end
    // round.
    case SkillEnum.SKILL_HU_DUN_FANG_SHEN:
    case SkillEnum.SKILL_JIN_ZHONG_ZHAO:
      Debuger.Log("SKILL_JIN_ZHONG_ZHAO");
      effect.obj = jinZhongZhaoSprite.gameObject;
      jinZhongZhaoSprite.gameObject.SetActive(true);

      persistEffectList.Add(effect);
      break;
    case SkillEnum.SKILL_JIAN_REN_LUAN_WU_1:
    case SkillEnum.SKILL_JIAN_REN_LUAN_WU:
      Debuger.Log("SKILL_JIAN_REN_LUAN_WU");
      effect.obj = jianrenluanwuSprite.gameObject;
      jianrenluanwuSprite.gameObject.SetActive(true);
      persistEffectList.Add(effect);
      break;
    default:
      break;
    }
  }

  private void NewRound() {
    RemoveOldEffect();
  }

  /// <summary>
  /// Removes the first hu dun fang shen entry. The shared overlay is hidden only if no remaining
  /// entry uses the same object, so an active jin zhong zhao keeps it visible.
  /// </summary>
  public void RemoveProdect() {
    if (persistEffectList == null) {
      return;
    }

    PersistEffect target = persistEffectList.Find((o) => o.skill == SkillEnum.SKILL_HU_DUN_FANG_SHEN);
    if (target == null) {
      return;
    }

    SkillEnum skillEnum = target.skill;
    persistEffectList.Remove(target);

    if (!persistEffectList.Exists((o) => o.obj == target.obj)) {
      target.obj.SetActive(false);
    }
  }

  /// <summary>
  /// Only entries whose endRound equals the current round exactly are removed.
  /// </summary>
  private void RemoveOldEffect() {
    int currentRound = FightingManager.Instance.Round;

    if (persistEffectList == null) {
      return;
    }

    PersistEffect target = persistEffectList.Find((o) => o.endRound == currentRound);
    if (target == null) {
      return;
    }

    // Each entry ending this round is removed in turn. An overlay is hidden only once no other
    // entry still references it.
    while (target != null) {
      SkillEnum skillEnum = target.skill;
      persistEffectList.Remove(target);
      if (!persistEffectList.Exists((o) => o.obj == target.obj)) {
        target.obj.SetActive(false);
      }
      target = persistEffectList.Find((o) => o.endRound == currentRound);
    }
  }
}
