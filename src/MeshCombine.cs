/*
 * Merges the shared mesh of every MeshFilter in this object and its children into one new mesh on
 * this object's MeshFilter, then deactivates the sources and reactivates this object.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]

public class MeshCombine : MonoBehaviour {

	bool isMashCombine;
	void Start () {
		MashCombineFunc ();
	}
	
	public void MashCombineFunc () {

		if (isMashCombine) {
			return;
		}
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter> ();
		CombineInstance[] combine = new CombineInstance[meshFilters.Length];
		
		for (int i = 0; i < meshFilters.Length; i++) {
			combine [i].mesh = meshFilters [i].sharedMesh;
			// Vertices are baked with localToWorldMatrix, so the merged mesh lines up with the
			// originals only while this object has an identity transform.
			combine [i].transform = meshFilters [i].transform.localToWorldMatrix;
			meshFilters [i].gameObject.active= false;
		}
		transform.GetComponent<MeshFilter> ().mesh = new Mesh ();
		transform.GetComponent<MeshFilter> ().mesh.CombineMeshes (combine);
		transform.gameObject.active = true;
	}
}
