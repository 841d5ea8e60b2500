/*
 * Scrolls the texture horizontally by 4 UV units per second, starting again from offset 0 whenever
 * it is enabled.
 */
using UnityEngine;

public class SkillTexMove : MonoBehaviour {
  private UITexture texture;

  void Awake() {
    texture = GetComponent<UITexture>();
  }

  void Start() {

  }

  void Update() {
    Rect rect = texture.uvRect;
    rect.x += 4 * Time.deltaTime;
    texture.uvRect = rect;
  }

  void OnEnable() {
    Rect rect = texture.uvRect;
    rect.x = 0;
    texture.uvRect = rect;
  }
}
