/*
 * Selectable starting role: id, sex, name and image.
 */
using UnityEngine;

public class RoleSelectPro {
	public int tId;
	public SexType tSex;
	public string tName;
	public string tImgName;
}
