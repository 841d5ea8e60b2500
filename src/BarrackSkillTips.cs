/*
 * Tips panel for one talent. Init shows the remaining talent points, the description, the current
 * and next level effects and the cost. The study button sends a train request, and a train or
 * reset packet re-runs Init with the stored talent to refresh the text.
 */
using UnityEngine;

public class BarrackSkillTips : MonoBehaviour
{
	public UILabel tPoint;
	public UILabel titleLab;
	public UILabel descLab;
	public UILabel nowLv;
	public UILabel nextLv;
	public UILabel needPayLab;
	public GameObject studyBtn;
	private RankeTelectShowData mRankeTelectShowData;
	
	
	void Start()
	{
		UIEventListener.Get ( studyBtn ).onClick = GetStudy;
	}

	void OnEnable()
	{
		PacketManager.OnReceiveEvent += OnReceive;
	}
	
	
	void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}
	
	/// <summary>
	/// Needs Init to have stored a talent first. The handler is attached only while the panel is
	/// enabled.
	/// </summary>
	void OnReceive ( Opcodes opCode )
	{
		switch ( opCode ) {
		case Opcodes.RANKER_TRAIN:
		case Opcodes.RANKER_RESET_TELENT:
			Init ( mRankeTelectShowData );
			break;
		}
	}

	public void Init ( RankeTelectShowData rankeTelectShowData )
	{
		mRankeTelectShowData = rankeTelectShowData;
		tPoint.text = "剩余天赋点：[00FF00]" + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr ( AttrType.ATTR_RANKER_POINT );
		titleLab.text = mRankeTelectShowData.mRankerTelentTypePro.tName;
		descLab.text = mRankeTelectShowData.mRankerTelentTypePro.tDesc;
		nowLv.text = "当前：" + mRankeTelectShowData.GetNowStr ();
		nextLv.text = "升级后：" + mRankeTelectShowData.GetNexIncStr();
		needPayLab.text = "消耗：" + mRankeTelectShowData.CostTrainPointStr () + "天赋点";
	}

	private void GetStudy ( GameObject sender )
	{
		// Sends only the request; the labels change when the answering packet reaches OnReceive.
		Singleton<SendPacket>.Instance.RANKER_TRAIN ( mRankeTelectShowData.mRankerTelentTypePro.mRankerTypeEnum, mRankeTelectShowData.mRankerTelentTypePro.mRankerSkillTypeEnum );
	}
}
