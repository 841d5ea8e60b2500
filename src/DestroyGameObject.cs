/*
 * Removes its own GameObject two seconds after Start, through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class DestroyGameObject : MonoBehaviour {

	void Start () {
        StartCoroutine(Des());
	}

    IEnumerator Des()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
}
