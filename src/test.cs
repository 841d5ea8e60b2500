/*
 * Logs the local player's external IP, IP address and guid from Network.player once at start.
 */
using UnityEngine;

public class test : MonoBehaviour {

	void Start () {
		Debuger.LogError ("Network.player.externalIP = " + Network.player.externalIP);
		Debuger.LogError ("Network.player.ipAddress = " + Network.player.ipAddress);
		Debuger.LogError ("Network.player.guid = " + Network.player.guid);
	}

	void Update () {
	
	}
}
