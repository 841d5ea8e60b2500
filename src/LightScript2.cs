using UnityEngine;

public class LightScript2 : MonoBehaviour
{
    // Use this for initialization
    public float speed = -20;

    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        gameObject.transform.Rotate(0, 0, speed * Time.deltaTime);
    }
}
