// Stand-in for the engine's renderer: colliders, materials, render textures and an orthographic
// camera. Nothing is drawn; Graphics.Blit only writes a line saying what it would do.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class BoxCollider : Component
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        /// <summary>
        /// The stub hands back the shared material, whereas the engine's Renderer.material makes
        /// and returns a per-renderer copy of it.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
    }

    public enum HideFlags
    {
        None = 0,
        HideAndDontSave = 61,
    }

    public class Shader : Object
    {
        public bool isSupported { get { return true; } }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>
        /// The stub ignores the shader it is given, while an engine material keeps it as its
        /// shader.
        /// </summary>
        public Material(Shader shader) { }

        public HideFlags hideFlags { get; set; }
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public float GetFloat(string propertyName) { return floats.TryGetValue(propertyName, out float v) ? v : 0f; }
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear,
    }

    public enum RenderTextureFormat
    {
        ARGB32,
        Default = 7,
    }

    public class RenderTexture : Object
    {
        /// <summary>Stand-in only: temporaries taken and not yet released.</summary>
        public static int TemporaryCount { get; internal set; }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.format = format;
        }

        public int width { get; }
        public int height { get; }
        public RenderTextureFormat format { get; }
        public FilterMode filterMode { get; set; }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            TemporaryCount++;
            return new RenderTexture(width, height, depthBuffer, format);
        }

        /// <summary>
        /// The stub only lowers the count; GetTemporary always builds a new texture, whereas the
        /// engine pools released temporaries and reuses them.
        /// </summary>
        public static void ReleaseTemporary(RenderTexture temp) { TemporaryCount--; }
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest) { Blit(source, dest, null, -1); }
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { Blit(source, dest, mat, -1); }

        public static void Blit(RenderTexture source, RenderTexture dest, Material mat, int pass)
        {
            Debug.Log("Blit " + source.width + "x" + source.height + " -> " + dest.width + "x" + dest.height + " pass " + pass);
        }
    }

    /// <summary>An orthographic camera looking down -z from its position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - 0.5f) * 2f * orthographicSize * aspect,
                               c.y + (position.y - 0.5f) * 2f * orthographicSize,
                               c.z + position.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) / (2f * orthographicSize * aspect) + 0.5f,
                               (position.y - c.y) / (2f * orthographicSize) + 0.5f,
                               position.z - c.z);
        }

        /// <summary>Hands a screen-sized source and destination to each enabled image effect on this object.</summary>
        public void Render()
        {
            RenderTexture src = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.Default);
            RenderTexture dst = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.Default);
            foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (b.enabled && Host.Allowed(b))
                    Host.Send(b, "OnRenderImage", src, dst);
        }
    }
}
