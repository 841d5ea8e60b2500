/*
 * Masks or detects chat words from a list that is loaded from the Table/ShieldWord text resource
 * when the singleton is built. InitDic groups the words by their first character, so a scan only
 * tests the words that start with the current character. Shield replaces each match with asterisks
 * of the same length. ShieldContent only reports whether any match exists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 聊天屏蔽字的类
/// </summary>
public class WordsShielding : Singleton<WordsShielding> {

    /// <summary>
    /// 字典列表
    /// </summary>
    public Dictionary<char,List<string>> dicList;
    
    /// <summary>
    /// 构造函数执行Load
    /// </summary>
    WordsShielding()
    {
        TextAsset textAsset = Resources.Load("Table/ShieldWord") as TextAsset;
        InitDic(textAsset.text);
    }

    /// <summary>
    /// 要聊天的内容存放的字符串变量
    /// 
    /// </summary>
    public string Shield(string text)
    {
        StringBuilder sb = new StringBuilder(text.Length);
        int len = text.Length;

        for (int i = 0; i < len; i++)
        {
            char c = text[i];
            if (dicList.ContainsKey(c))
            {
                int flag = 0;

                // Sorting longest first makes the longest word win; e.g. with "bad" and "badword",
                // the text "a badword!" becomes "a *******!" rather than having only "bad" masked.
                dicList[c].Sort((string a, string b) => { return b.Length.CompareTo(a.Length); });
                foreach (var item in dicList[c])
                {
                    if (i + item.Length <= len)
                    {
                        string s = text.Substring(i, item.Length);
                        if (s == item)
                        {
                            flag = 1;
                            // After the jump below, the loop's i++ lands on the first character
                            // past the match, so masked text is not scanned again.
                            sb.Append(GetString(s));

                            //要跳过选择的字符串还要跳过
                            i = i + item.Length - 1;
                            break;
                        }
                    }
                }
                if (flag == 0) 
                {
                    sb.Append(c);
                } 
            }
            else
            {
                sb.Append(c);
            }
        }	

        return sb.ToString();
    }

    public bool ShieldContent(string text)
    {
        StringBuilder sb = new StringBuilder(text.Length);
        int len = text.Length;

        for (int i = 0; i < len; i++)
        {
            char c = text[i];
            if (dicList.ContainsKey(c))
            {
				int flag = 0;
				dicList[c].Sort((string a, string b) => { return a.Length.CompareTo(b.Length); });
				foreach (var item in dicList[c])
				{
					if (i + item.Length <= len)
					{
						string s = text.Substring(i, item.Length);
						if (s == item)
						{
							flag = 1;
							sb.Append(GetString(s));
							//要跳过选择的字符串还要跳过
							i = i + item.Length - 1;
                            // Returns at the first match, so only the fact of a match matters, not
                            // which word matched or the sort order.
                            return true;
						}
					}
				}
				if (flag == 0)
				{
					sb.Append(c);
				}
            }
            else
            {
                sb.Append(c);
            }
        }

        return false;
    }


	public void InitDic(string dic)
	{
		dicList = new Dictionary<char, List<string>>();
		string[] lines = dic.Split('\n');
		foreach (var text in lines)
		{
			// Trim also removes the '\r' that '\n' splitting leaves from Windows line endings, and
			// blank lines are skipped.
			if (text.Trim().Length == 0)
			{
				continue;
			}
			char c = text[0];
			if (dicList.ContainsKey(c))
			{
				dicList[c].Add(text.Trim());
			}
			else
			{
				dicList.Add(c, new List<string>() { text.Trim() });
			}
		}
	}

	private static string GetString(string value)
	{
		string s = string.Empty;

		// Adds one asterisk per character; e.g. "abc" gives "***" and an empty word gives an empty
		// string.
		for (int i = 0; i < value.Length; i++)
		{
			s += "*";
		}
		return s;
	}

}
