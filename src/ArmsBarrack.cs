/*
 * Builds the troop-type list. A coroutine creates one button per ranker entry under the grid,
 * preselects the first and shows it in the shared info panel, and spreads the creation across
 * frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArmsBarrack : MonoBehaviour
{
	public GameObject armsBtn;
	public GameObject seeInfo;
	public UIGrid grid;
	void Start()
	{
		StartCoroutine ( Init() );
	}

	private IEnumerator Init ()
	{
		List<RankerShowData> rankerShowDataList = Singleton<UserDataManager>.Instance.mRankerDataManager.GetGetRankerShowDataList();
		int cout = 0;
		foreach ( RankerShowData rsd in rankerShowDataList ) {
			GameObject obj = (GameObject)(Instantiate ( armsBtn ) as GameObject);
			obj.GetComponent<ArmsBtn>().Init ( rsd, seeInfo.GetComponent<ArmsInfo>() );
			obj.transform.parent = grid.gameObject.transform;
			obj.transform.localScale = Vector3.one;
			if ( cout == 0 ) {
				obj.GetComponent<UIToggle>().value = true;
				seeInfo.GetComponent<ArmsInfo>().Init ( rsd );
			}
			cout++;
			// Yields a frame after every third button. For example, seven entries pause after the
			// third and sixth, and the final reposition below places the seventh.
			if ( cout % 3 == 0 ) {
				grid.repositionNow = true;
				yield return null;
			}
		}
		grid.repositionNow = true;
	}
}
