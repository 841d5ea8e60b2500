/*
 * Exit callbacks routed from the SDK message handler: a confirmed exit quits the application, and
 * a missing SDK dialog falls back to the game's own quit prompt.
 */
using UnityEngine;

public class ExitCallbackImpl : Singleton<ExitCallbackImpl>, ExitCallback
{
    private ExitCallbackImpl() { }

	/**
	 * 确认是退出，SDK此时已经结束浮窗
	 * 游戏需要在这个方法里进行退出游戏操作
	 */ 
	public void OnGameExit() {
		log("ExitCallbackImpl call OnGameExit method");
		Application.Quit();
	}

	/**
	 * 所有SDK退出弹出框因网络原因没有弹出时调用，
	 * 游戏接到此回调时，需要让玩家确认是否退出游戏
	 */ 
	public void OnNo3rd() {
		log("ExitCallbackImpl call OnNo3rd method");
        GlobalModule.Instance.ShowQuit();
	}

	private static void log(string msg) {
		Debuger.Log("ljSdk demo " + msg);
	}
}
