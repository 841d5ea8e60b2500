/*
 * Receives payment success and failure notifications from the SDK message handler and only logs
 * the info strings; no game state changes here.
 */
using UnityEngine;

public class PayCallbackImpl :Singleton<PayCallbackImpl>, PayCallback
{
	private PayCallbackImpl() { }
		
	/**
	 * 支付成功回调
	 */ 
	public void OnPaySuccess(string successInfo) {
		log("PayCallback implement onPaySuccess successInfo:" + successInfo);
	}

	/**
	 * 支付失败回调
	 */ 
	public void OnPayFail(string failInfo) {
		log("PayCallback implement onPayFail failInfo:" + failInfo);
	}
	
	private static void log(string msg) {
		Debuger.Log("ljSdk demo " + msg);
	}
}
