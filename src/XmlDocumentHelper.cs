/*
 * Loads the XML file on every call to read or rewrite the text of the first direct child with a
 * given name under the nodes an XPath selects. It also builds the default settings document as a
 * string.
 */
using UnityEngine;
using System.Xml;

public class XmlDocumentHelper : Singleton<XmlDocumentHelper> {

	protected XmlDocumentHelper () {}

	public bool Update(string path, string node, string name, string text)
	{
		XmlDocument vXmlDoc = new XmlDocument();
		// A null resolver stops the loader from fetching external DTDs or entities.
		vXmlDoc.XmlResolver = null;

		try
		{
			vXmlDoc.Load(path);

			XmlNodeList vXmlNodeLst = vXmlDoc.SelectNodes(node);

			foreach (XmlNode vXmlNodeCh_i in vXmlNodeLst)
			{
				foreach (XmlNode vXmlNodeChi in  vXmlNodeCh_i)
				{
					if (vXmlNodeChi.Name == name)
					{
						vXmlNodeChi.InnerText = text;
						// The file is saved only when a match is found; a missing file, bad XML or
						// no match returns false with nothing written.
						vXmlDoc.Save(path);

						return true;
					}
				}
			}
		}
		catch
		{

		}

		return false;
	}

	public string Read(string path, string node, string name)
	{
		XmlDocument vXmlDoc = new XmlDocument();
		vXmlDoc.XmlResolver = null;

		try {
			vXmlDoc.Load (path);

			XmlNodeList vXmlNodeLst = vXmlDoc.SelectNodes (node);


			foreach (XmlNode vXmlNodeCh_i in vXmlNodeLst) {
				foreach (XmlNode vXmlNodeChi in vXmlNodeCh_i) {
					if (vXmlNodeChi.Name == name) {
						// An empty element and a missing one both return an empty string.
						return vXmlNodeChi.InnerText;
					}
				}
			}
		}catch {
		}
		return string.Empty;
	}

	public string Create()
	{
		XmlDocument vXmlDoc = new XmlDocument();

        try
        {
            XmlDeclaration vXmlDeclaraction = vXmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            XmlElement vXmlConfiguration = vXmlDoc.CreateElement("configuration");

            XmlElement vXmlUserInfo = vXmlDoc.CreateElement("userinfo");
            XmlElement vXmlUserName = vXmlDoc.CreateElement("username");

            vXmlUserName.InnerText = string.Empty;

            vXmlUserInfo.AppendChild(vXmlUserName);

            // The declaration is appended before the root element because XmlDocument requires it
            // to be the first node; the document is returned as text, not saved.
            vXmlDoc.AppendChild(vXmlDeclaraction);
            vXmlDoc.AppendChild(vXmlConfiguration);

            vXmlConfiguration.AppendChild(vXmlUserInfo);

            return vXmlDoc.InnerXml;
        }
        catch 
        {

        }

        return string.Empty;
	}
}
