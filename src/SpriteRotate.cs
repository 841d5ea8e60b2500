/*
 * Spins this object's UISprite around the z axis at minus 40 degrees per second, scaled by frame
 * time.
 */
using UnityEngine;

public class SpriteRotate : MonoBehaviour
{
    UISprite sprite;

    void Awake()
    {
        sprite = GetComponent<UISprite>();
    }

    void Update()
    {
        sprite.transform.Rotate(new Vector3(0, 0, -40 * Time.deltaTime));
    }
}
