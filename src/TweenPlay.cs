/*
 * Restarts the sibling TweenPosition from its beginning each time the object is enabled.
 */
using UnityEngine;

public class TweenPlay : MonoBehaviour
{
    TweenPosition tween;

    void OnEnable()
    {
        tween = GetComponent<TweenPosition>();
        tween.ResetToBeginning();
        tween.PlayForward();
    }

    void OnDisable()
    {
     
    }
}
