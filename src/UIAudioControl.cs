/*
 * Plays the selected UI sound id through AudioManager whenever this object is clicked.
 */
using UnityEngine;

public class UIAudioControl : MonoBehaviour
{
    public UIAudioEnum select = UIAudioEnum.common_click_feedback;
    void OnClick()
    {
        AudioManager.Instance.PlayAudio((int)select);
    }
}
