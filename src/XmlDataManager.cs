/*
 * Reads and updates named entries under configuration/userinfo in Config.xml in the data folder,
 * passing the file work to XmlDocumentHelper. Failures yield an empty string or false.
 */
using UnityEngine;

// 读取写入本地数据
public class XmlDataManager : Singleton<XmlDataManager> {

	protected XmlDataManager () {}

	public string ReadConfigInfo(string name)
	{
		string vStrPath = Application.dataPath + "/Config.xml";

		return Singleton<XmlDocumentHelper>.Instance.Read(vStrPath, "configuration/userinfo", name);
	}

	public bool UpdateConfigInfo(string name, string text)
	{
		string vStrPath = Application.dataPath + "/Config.xml";

		return Singleton<XmlDocumentHelper>.Instance.Update(vStrPath, "configuration/userinfo", name, text);
	}
}
