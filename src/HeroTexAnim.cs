/*
 * Tints one cropped hero portrait: Reset crops a texture to a slice around a head pixel and places
 * the split line, and Play starts a timed white-to-mColor-and-back fade that LateUpdate drives
 * from Time.time.
 */
using UnityEngine;
/// <summary>
/// Hero tex controller.heroTex
/// </summary>
public class HeroTexAnim : MonoBehaviour
{
    public UITexture texture;
    public UISprite splitLineSprite;
    public float appearTime;
    public float redTime;
    public float redDisappearTime;
    public Color mColor;
    public bool isPlay = false;
    private float startTime;

    void Start()
    {

    }

    public void Reset(int texCount, Texture mTexture, int headPixel, int width)
    {
        int imgWidth = mTexture.width;
        int tempWidth = imgWidth / texCount;

        splitLineSprite.gameObject.SetActive(true);
        // Scales headPixel from display width to texture pixels and centers a slice on it; e.g. a
        // 1024-wide texture with texCount 2 gives 512-pixel slices, and headPixel 100 at width 180
        // gives 100*512/180-256 ≈ 28.4, clamped to 0..512.
        float _headPixel = Mathf.Clamp(headPixel * (tempWidth * 1.0f / width) - tempWidth * 0.5f, 0, imgWidth - tempWidth);
        float uvOffsetX = Mathf.Clamp01(_headPixel * 1.0f / imgWidth);

        texture.mainTexture = mTexture;
        texture.color = Color.white;
        texture.depth = 3;
        texture.width = width;
        texture.uvRect = new Rect(uvOffsetX, 0, 1.0f / texCount, 1);
        splitLineSprite.transform.localPosition = new Vector3((width + 3) * 0.5f, 0, 0);
        splitLineSprite.depth = 4;

    }

    /// <summary>
    /// 开启色值变化（红）
    /// </summary>
    public void Play()
    {
        isPlay = true;
        startTime = Time.time;
    }

    void LateUpdate()
    {
        if (isPlay)
        {
            // There are three phases: fade in over appearTime, hold mColor for redTime, fade back
            // over redDisappearTime, then stop. A zero-length phase is skipped without dividing.
            if ((Time.time - startTime) < appearTime)
            {
                texture.color = Color.Lerp(Color.white, mColor, (Time.time - startTime) / appearTime);
            }
            else if ((Time.time - startTime - appearTime) < redTime)
            {
                texture.color = mColor;
            }
            else if ((Time.time - startTime - appearTime - redTime) < redDisappearTime)
            {
                texture.color = Color.Lerp(mColor, Color.white, (Time.time - startTime - appearTime - redTime) / redDisappearTime);
            }
            else
            {
                texture.color = Color.white;
                isPlay = false;
            }
        }
    }
}
