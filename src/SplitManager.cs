/*
 * Turns separator-delimited text into lines and ends every piece with a newline, so "a|b" becomes
 * "a\nb\n".
 */
using UnityEngine;
using System;

public class SplitManager {

	public static string GetSplitMsg(string msg) {
		return GetSplitMsg (msg, '|');
	}

	public static string GetSplitMsg(string msg, char split) {
		string[] strs = msg.Split (split);
		string msgReturn = string.Empty;
		foreach (string s in strs) {
			msgReturn += s;
			msgReturn += '\n';
		}
		return msgReturn;
	}
}
