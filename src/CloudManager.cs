/*
 * Plays a cloud transition on request. ShowCloud runs a four-second timeline that closes the
 * clouds, shows the search effects for two seconds, reopens the clouds and finally deactivates
 * this object.
 */
using UnityEngine;
using System.Collections;

public class CloudManager : MonoBehaviour {
	public GameObject Cloud;		//启动云对象
	public GameObject search;		//卯眼飞出闪烁物体
	public GameObject searchLab;	//搜索中动画
	
	void Start() {
		search.SetActive(false);	//卯眼不显示
		searchLab.SetActive(false);	//搜索中文字不显示
	}
	
	//启动云效果一按钮通知打开
	void Open() {
		UIPlayTween play = Cloud.GetComponent<UIPlayTween>();
		play.playDirection = AnimationOrTween.Direction.Reverse;
		play.Play(true);
	}
	
	//启动云效果二按钮通知关闭
	void Close() {
		UIPlayTween play = Cloud.GetComponent<UIPlayTween>();
		play.playDirection = AnimationOrTween.Direction.Forward;
		play.Play(true);
	}
	//效果开启命令
	public void ShowCloud(){
		StartCoroutine(WaitFor());
	}
	
	//时间轴:效果一播放-->暂停1秒-->卯眼&搜索文字显示-->效果二播放-->卯眼&搜索文字关闭
	IEnumerator WaitFor() {
		Close();
		yield return new WaitForSeconds(1f);
		search.SetActive(true);
		searchLab.SetActive(true);
		yield return new WaitForSeconds(2f);
		Open();
		search.SetActive(false);
		searchLab.SetActive(false);
		yield return new WaitForSeconds(1f);
		// Deactivating itself ends the sequence; the object must be active again before ShowCloud
		// can start another coroutine.
		gameObject.SetActive(false);
	}
}
