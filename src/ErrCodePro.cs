/*
 * Pairs an error code with its display string.
 */
using UnityEngine;

public class ErrCodePro {
	public Errcode mErrcodeId;
	public string mErrCodeStr;
}
