/*
 * Same alpha ping-pong as the sprite version, but driven on a UITexture. Start sets startAlpha and
 * derives the rate from the range and gap, and Update steps alpha by rate times frame time,
 * reversing at either bound.
 */
using UnityEngine;

public class AlphaTextureControl : MonoBehaviour
{
    public UITexture texture;

    //第一次变化的方向
    public enum ChangeOrient
    {
        ChangeOrientUp = 0,
        ChangeOrientDown = 1,
    }



    //最小透明度
    public float minAlpha;

    //启动透明度
    public float startAlpha;


    //第一次变化的方向
    public ChangeOrient changeOrient;


    private float speed = 1;
    //最大透明度
    public float maxAlpha = 1;

    public float gap = 0.5f;

    void Start()
    {
        texture.alpha = startAlpha;
        // With min 0, max 1 and gap 0.5 this is 2 alpha per second, independent of frame rate.
        speed = (maxAlpha - minAlpha) / gap;
    }

    // Update is called once per frame
    void Update()
    {

        // The direction flips only once a bound is reached, so changeOrient set in the inspector
        // chooses the first direction.
        if (changeOrient == ChangeOrient.ChangeOrientUp)
        {
            texture.alpha += speed * Time.deltaTime;
            if (texture.alpha >= maxAlpha)
            {
                changeOrient = ChangeOrient.ChangeOrientDown;
            }
        }
        else
        {
            texture.alpha -= speed * Time.deltaTime;
            if (texture.alpha <= minAlpha)
            {
                changeOrient = ChangeOrient.ChangeOrientUp;
            }
        }

    }
}
