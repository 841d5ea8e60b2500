/*
 * Creates floating numbers from a pool of ShowNumber labels, reusing the first one not in use or
 * spawning a new prefab child. The Vector3 overload keeps the label under this manager and moves
 * its rise path to that point. The Transform overload parents the label to the given object.
 * instance is set in OnEnable and cleared in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowNumberManager : MonoBehaviour {
  public static ShowNumberManager instance;

  public GameObject prefab;

  public List<ShowNumber> numberList = new List<ShowNumber>();

  void Start () {
    if (instance == null) {
      instance = this;
    }
  }

  public void CreateNumber(string text, ShowTextType textType, Vector3 position){
    ShowNumber number = numberList.Find ((a) => {
      return !a.isUsed;
    });

    if (number == null) {
      GameObject tmpNumber = NGUITools.AddChild (gameObject, prefab);
      number = tmpNumber.GetComponent<ShowNumber> ();
    }

    // Reused labels may still sit under another parent from the Transform overload, so they are
    // brought back here.
    number.transform.parent = transform;

    number.Init (text, textType);

    // Set after Init because Init writes its own from/to; these replace them with a 90-unit rise
    // from the requested point in this manager's space.
    TweenPosition tp = number.gameObject.GetComponent<TweenPosition> ();
    Vector3 tmp = transform.InverseTransformPoint(position);
    tp.from = tmp;
    tp.to = new Vector3 (tmp.x, tmp.y + 90, tmp.z);
  }

  public void CreateNumber(string text, ShowTextType textType, Transform position){
    ShowNumber number = numberList.Find ((a) => {
      return !a.isUsed;
    });

    if (number == null) {
      GameObject tmpNumber = NGUITools.AddChild (gameObject, prefab);
      number = tmpNumber.GetComponent<ShowNumber> ();
    }

    number.transform.parent = position;

    number.Init (text, textType);
  }

  void OnEnable(){
    instance = this;
  }

  void OnDisable(){
    instance = null;
  }
}
