/*
 * Asks PopViewManager to open the "Lobby/Illustrations" pop-up panel when this object gets an NGUI
 * click.
 */
using UnityEngine;

public class CreatePop : MonoBehaviour 
{

    void OnClick()
    {
        PopViewManager.CreatePopPanel("Lobby/Illustrations");
    }
}
