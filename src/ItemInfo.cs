/*
 * Tooltip panel that ItemBase fills and animates. Init writes the card's image, name and
 * description, then tweens scale and position from its current spot toward the target. Hide plays
 * both tweens backwards. While the scale tween runs, Update keeps the panel inside its bounds.
 */
using UnityEngine;

public class ItemInfo : MonoBehaviour
{

    public UISprite sprite;
    public UILabel nameLabel;
    public UILabel descLabel;
    public UILabel priceLabel;
    TweenScale tweenScale;
    TweenPosition tweenPos;

    UIPanel mPanel;

    void Awake()
    {
        tweenScale = GetComponent<TweenScale>();
        tweenPos = GetComponent<TweenPosition>();
        mPanel = GetComponent<UIPanel>();
        
    }

    public void Init(ICard card, Vector3 endPos)
    {
        KitBagAtlasManager.Instance.SetSprite(sprite, card.GetImg());
        nameLabel.text = card.GetName();
        priceLabel.text = string.Empty;
        descLabel.text = card.GetDesc();

        tweenPos.from = transform.localPosition;
        tweenPos.to = endPos;
     
        // If the last play ran forward, rewinding first makes a new press animate again from the
        // start.
        if (tweenScale.direction == AnimationOrTween.Direction.Forward)
        {
            tweenScale.ResetToBeginning();
            tweenPos.ResetToBeginning();
        }
        tweenScale.PlayForward();
        tweenPos.PlayForward();
    }

    public void Hide()
    {
        tweenScale.PlayReverse();
        tweenPos.PlayReverse();
    }

    void Update()
    {
        if (tweenScale.enabled)
        {
             mPanel.ConstrainTargetToBounds(transform, true);
        }


    }
}
