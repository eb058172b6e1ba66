/*
 * Full-screen camera effect that halves the image size and draws the result to the output through
 * a material made from CustomShader, with the shader's _Amount set from ScaleAmount each frame.
 * Start disables the component when the device lacks image effect support or the shader is missing
 * or unsupported. The material is created on first use and destroyed in OnDisable.
 */
using UnityEngine;


[ExecuteInEditMode]
public class ImageEffect_0 : MonoBehaviour
{
    public Camera camera;
    public Shader CustomShader;
    private Material CustomMaterial;
    public float ScaleAmount = 1F;

    private Material material
    {
        get
        {
            if (CustomMaterial == null)
            {
                CustomMaterial = new Material(CustomShader);
                CustomMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return CustomMaterial;
        }
    }

    // Use this for initialization
    private void Start()
    {
        if (
            !SystemInfo.supportsImageEffects
            )
        {
            enabled = false;
            return;
        }

        if (
            !CustomShader || !CustomShader.isSupported
            )
        {
            enabled = false;
        }
    }

    private void OnRenderImage(RenderTexture srcTexture, RenderTexture dstTexture)
    {
        if (CustomShader != null)
        {
            material.SetFloat("_Amount", ScaleAmount);
            // Example: a 1920x1080 source gives a 960x540 temporary; odd sizes truncate, so a
            // height of 1081 gives 540.
            int rtW = (int)(srcTexture.width * 0.5f);
            int rth = (int)(srcTexture.height * 0.5f);
            RenderTexture tmpTex = RenderTexture.GetTemporary(rtW, rth, 0, srcTexture.format);
            Graphics.Blit(srcTexture, tmpTex);
            Graphics.Blit(tmpTex, dstTexture, material);
            RenderTexture.ReleaseTemporary(tmpTex);
        }
        else
        {
            // Without a shader the image is copied unchanged.
            Graphics.Blit(srcTexture, dstTexture);
        }
    }


    // Update is called once per frame
    private void Update()
    {
    }

    private void OnDisable()
    {
        if (CustomMaterial)
        {
            DestroyImmediate(CustomMaterial);
        }
    }
}
