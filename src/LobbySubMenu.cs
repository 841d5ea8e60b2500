/*
 * Empty component whose public constructor does nothing; it holds no state.
 */
using UnityEngine;

public class LobbySubMenu : MonoBehaviour {
    public LobbySubMenu() {
    }
}
