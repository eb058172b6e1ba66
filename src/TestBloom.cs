/*
 * Blurs the camera image by running pass 0 of FilterMat BlurCount + 2 times: once from the source
 * into a texture of the chosen size, BlurCount times between temporaries, and once into the
 * output. The shader's sampling step is FilterOffset texels of the source.
 */
using UnityEngine;


[ExecuteInEditMode]
public class TestBloom : MonoBehaviour
{
    public Material FilterMat;
    public ScreenSize screensize;
    public FilterMode texturefilter;

    public enum ScreenSize
    {
        full,
        half,
        quater,
    }

    public enum TexFilter
    {
        neariest,
        bilinear,
    }

    [Range(0.0F, 20.0F)]
    public float FilterOffset = 1;

    [Range(1, 8)]
    public int BlurCount = 1;

    void OnRenderImage(RenderTexture src, RenderTexture dst)
    {
        // Example: a 1280-pixel-wide source with FilterOffset 2 gives _PixelSizeX = 2 / 1280 =
        // 0.0015625.
        Vector2 offset = new Vector2(1.0f / src.width, 1.0f / src.height);
        offset *= FilterOffset;
        FilterMat.SetFloat("_PixelSizeX", offset.x);
        FilterMat.SetFloat("_PixelSizeY", offset.y);

        int rtw = src.width;
        int rth = src.height;
        if (screensize == ScreenSize.half)
        {
            // half shifts by one bit and quater by two, so 1280x720 becomes 640x360 or 320x180,
            // while full keeps the source size.
            rtw = src.width >> 1;
            rth = src.height >> 1;
        }
        else if (screensize == ScreenSize.quater)
        {
            rtw = src.width >> 2;
            rth = src.height >> 2;
        }

        RenderTexture TempTex = RenderTexture.GetTemporary(rtw, rth, 0, src.format);

        TempTex.filterMode = texturefilter;
        src.filterMode = texturefilter;

        Graphics.Blit(src, TempTex, FilterMat, 0);

        for (int i = 0; i < BlurCount; i++)
        {
            RenderTexture tempblur = RenderTexture.GetTemporary(rtw, rth, 0, src.format);
            tempblur.filterMode = texturefilter;
            Graphics.Blit(TempTex, tempblur, FilterMat, 0);
            // The previous texture is released as soon as it has been read, so at most two
            // temporaries are held at once.
            RenderTexture.ReleaseTemporary(TempTex);
            TempTex = tempblur;
        }

        Graphics.Blit(TempTex, dst, FilterMat, 0);
        RenderTexture.ReleaseTemporary(TempTex);
    }
}
