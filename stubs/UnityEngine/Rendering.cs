// Stand-in for part of UnityEngine (renderers, materials, textures, camera, canvas, light, colliders, audio source, layers; plus UnityEngine.Rendering.SortingGroup and UnityEngine.Playables.PlayableAsset), written from the game's use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Named shader values, shared by Material and MaterialPropertyBlock. No shader exists here,
    /// so any name is accepted and read back as it was written.
    /// </summary>
    internal sealed class ShaderPropertySheet
    {
        internal readonly Dictionary<string, float> Floats = new Dictionary<string, float>();
        internal readonly Dictionary<string, Color> Colors = new Dictionary<string, Color>();
        internal readonly Dictionary<string, Texture> Textures = new Dictionary<string, Texture>();
        internal readonly Dictionary<string, Vector2> TextureOffsets = new Dictionary<string, Vector2>();

        internal void Clear()
        {
            Floats.Clear();
            Colors.Clear();
            Textures.Clear();
            TextureOffsets.Clear();
        }

        internal void CopyFrom(ShaderPropertySheet other)
        {
            Clear();
            if (other == null) return;
            foreach (var pair in other.Floats) Floats[pair.Key] = pair.Value;
            foreach (var pair in other.Colors) Colors[pair.Key] = pair.Value;
            foreach (var pair in other.Textures) Textures[pair.Key] = pair.Value;
            foreach (var pair in other.TextureOffsets) TextureOffsets[pair.Key] = pair.Value;
        }

        internal static TValue Get<TValue>(Dictionary<string, TValue> values, string name)
        {
            // A property that was never set reads as its default (0, clear, null, zero offset).
            TValue value;
            return name != null && values.TryGetValue(name, out value) ? value : default(TValue);
        }

        internal static void Set<TValue>(Dictionary<string, TValue> values, string name, TValue value)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));
            values[name] = value;
        }
    }

    /// <summary>
    /// A material: only its named property values, since no shaders or assets exist here.
    /// </summary>
    public class Material : Object
    {
        internal readonly ShaderPropertySheet Properties = new ShaderPropertySheet();

        /// <summary>
        /// Stand-in only: Unity builds a material from a Shader, and no shaders exist here. The
        /// material starts with no properties set.
        /// </summary>
        public Material()
        {
        }

        /// <summary>Copies the name and every property value of <paramref name="source"/>.</summary>
        public Material(Material source)
        {
            if (ReferenceEquals(source, null)) throw new ArgumentNullException(nameof(source));
            name = source.name;
            Properties.CopyFrom(source.Properties);
        }

        public void SetFloat(string name, float value) => ShaderPropertySheet.Set(Properties.Floats, name, value);
        public float GetFloat(string name) => ShaderPropertySheet.Get(Properties.Floats, name);

        public void SetColor(string name, Color value) => ShaderPropertySheet.Set(Properties.Colors, name, value);
        public Color GetColor(string name) => ShaderPropertySheet.Get(Properties.Colors, name);

        public void SetTexture(string name, Texture value) => ShaderPropertySheet.Set(Properties.Textures, name, value);

        public void SetTextureOffset(string name, Vector2 value) =>
            ShaderPropertySheet.Set(Properties.TextureOffsets, name, value);

        public Vector2 GetTextureOffset(string name) => ShaderPropertySheet.Get(Properties.TextureOffsets, name);
    }

    /// <summary>
    /// Per-renderer property overrides. Renderer.SetPropertyBlock copies the values, so a block
    /// can be reused for many renderers, as the game does.
    /// </summary>
    public sealed class MaterialPropertyBlock
    {
        internal readonly ShaderPropertySheet Properties = new ShaderPropertySheet();

        public void SetFloat(string name, float value) => ShaderPropertySheet.Set(Properties.Floats, name, value);

        public void SetColor(string name, Color value) => ShaderPropertySheet.Set(Properties.Colors, name, value);

        public void SetTexture(string name, Texture value) => ShaderPropertySheet.Set(Properties.Textures, name, value);
    }

    /// <summary>Placeholder for an image asset; no art exists here.</summary>
    public sealed class Sprite : Object
    {
    }

    /// <summary>Base of textures: no pixels are uploaded anywhere.</summary>
    public class Texture : Object
    {
    }

    /// <summary>
    /// A texture whose pixels are not decoded: GetPixelBilinear returns <see cref="fillColor"/>
    /// everywhere.
    /// </summary>
    public class Texture2D : Texture
    {
        /// <summary>The colour every sample returns; white unless the engine sets another.</summary>
        internal Color fillColor = Color.white;

        /// <summary>A texture asset read from data: a blank 1x1 placeholder.</summary>
        private Texture2D() : this(1, 1)
        {
        }

        public Texture2D(int width, int height)
        {
            if (width <= 0 || height <= 0)
                throw new ArgumentException("Texture dimensions must be positive: " + width + "x" + height);
        }

        /// <summary>Nothing is uploaded anywhere, so this does nothing.</summary>
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false)
        {
        }

        /// <summary>
        /// Sample at UV (u, v). Pixels are never decoded here, so this is <see cref="fillColor"/>
        /// at every UV.
        /// </summary>
        public Color GetPixelBilinear(float u, float v) => fillColor;
    }

    /// <summary>Image decoding entry point; as in Unity, LoadImage is an extension of Texture2D.</summary>
    public static class ImageConversion
    {
        /// <summary>
        /// Reads a PNG or JPEG header; true when it gives the image's size. Like Unity, other data
        /// (or an empty array) gives false. Pixels are not decoded.
        /// </summary>
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable = false)
        {
            if (ReferenceEquals(tex, null)) throw new ArgumentNullException(nameof(tex));
            if (data == null || data.Length == 0) return false;

            int w, h;
            return TryReadPngSize(data, out w, out h) || TryReadJpegSize(data, out w, out h);
        }

        private static bool TryReadPngSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (d.Length < 24) return false;
            for (int i = 0; i < signature.Length; i++)
                if (d[i] != signature[i]) return false;
            // The first chunk must be IHDR: width and height are big-endian at offsets 16 and 20.
            if (d[12] != (byte)'I' || d[13] != (byte)'H' || d[14] != (byte)'D' || d[15] != (byte)'R') return false;
            w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
            h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
            return w > 0 && h > 0;
        }

        private static bool TryReadJpegSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
            int p = 2;
            while (p + 3 < d.Length)
            {
                if (d[p] != 0xFF) return false;
                byte marker = d[p + 1];
                if (marker == 0xFF) { p++; continue; }             // fill byte
                if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) { p += 2; continue; }
                if (marker == 0xD9 || marker == 0xDA) return false;  // end of image or scan before any frame header
                int length = (d[p + 2] << 8) | d[p + 3];
                if (length < 2) return false;
                bool isFrameHeader = marker >= 0xC0 && marker <= 0xCF
                                     && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                if (isFrameHeader)
                {
                    if (p + 8 >= d.Length) return false;
                    h = (d[p + 5] << 8) | d[p + 6];
                    w = (d[p + 7] << 8) | d[p + 8];
                    return w > 0 && h > 0;
                }
                p += 2 + length;
            }
            return false;
        }
    }

    /// <summary>
    /// Draws nothing; keeps its material, sorting order and property block. A renderer that was
    /// given no material gets an empty default one on first use, since prefabs' materials are not
    /// available here.
    /// </summary>
    public class Renderer : Component
    {
        private Material _sharedMaterial;
        private Material _ownMaterial;
        private readonly ShaderPropertySheet _propertyBlock = new ShaderPropertySheet();

        public int sortingOrder { get; set; }

        public Material sharedMaterial
        {
            get
            {
                if (ReferenceEquals(_sharedMaterial, null))
                    _sharedMaterial = new Material { name = "Default-Material" };
                return _sharedMaterial;
            }
            set
            {
                _sharedMaterial = value;
                _ownMaterial = null;
            }
        }

        /// <summary>
        /// As in Unity, the first read copies the shared material into one owned by this
        /// renderer (named "... (Instance)") and makes it the shared material too.
        /// </summary>
        public Material material
        {
            get
            {
                if (ReferenceEquals(_ownMaterial, null))
                {
                    Material source = sharedMaterial;
                    _ownMaterial = new Material(source) { name = source.name + " (Instance)" };
                    _sharedMaterial = _ownMaterial;
                }
                return _ownMaterial;
            }
            set
            {
                _sharedMaterial = value;
                _ownMaterial = value;
            }
        }

        /// <summary>Replaces the contents of <paramref name="properties"/> with this renderer's block.</summary>
        public void GetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (properties == null) throw new ArgumentNullException(nameof(properties));
            properties.Properties.CopyFrom(_propertyBlock);
        }

        /// <summary>Copies the block's values into this renderer; null clears them.</summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            _propertyBlock.CopyFrom(properties == null ? null : properties.Properties);
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public bool flipX { get; set; }
        public bool flipY { get; set; }

        /// <summary>Drawn size in world units; (1, 1) until set, as in a new Unity SpriteRenderer.</summary>
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
    }

    /// <summary>
    /// Camera maths only; nothing renders. Screen pixels come from Screen.width/height; the
    /// camera covers the whole screen.
    /// </summary>
    public class Camera : Behaviour, Stubs.IDescribed
    {
        private float? _aspect;

        string Stubs.IDescribed.Describe()
        {
            return "position " + transform.position;
        }

        /// <summary>The first enabled, active camera tagged "MainCamera", or null.</summary>
        public static Camera main => FindMain();

        internal static Camera FindMain()
        {
            foreach (var camera in FindObjectsOfType<Camera>())
            {
                if (!ReferenceEquals(camera, null) && camera.isActiveAndEnabled && camera.tag == "MainCamera")
                    return camera;
            }
            return null;
        }

        public float nearClipPlane { get; set; } = 0.3f;

        /// <summary>Vertical field of view in degrees, used when the camera is perspective.</summary>
        public float fieldOfView { get; set; } = 60f;

        public bool orthographic { get; set; }

        /// <summary>Half the view height in world units, used when the camera is orthographic.</summary>
        public float orthographicSize { get; set; } = 5f;

        public int pixelWidth => Math.Max(1, Screen.width);
        public int pixelHeight => Math.Max(1, Screen.height);

        /// <summary>Width over height: the screen's until assigned, then the assigned value.</summary>
        public float aspect
        {
            get => _aspect ?? (float)pixelWidth / pixelHeight;
            set => _aspect = value;
        }

        /// <summary>Pixels to viewport fractions: (0, 0) bottom left, (1, 1) top right; z is kept.</summary>
        public Vector3 ScreenToViewportPoint(Vector3 position) =>
            new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);

        /// <summary>
        /// Viewport point (x, y in 0..1, z = distance in front of the camera) to world space,
        /// through the camera's position and rotation (scale is ignored, as in Unity).
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographic
                ? orthographicSize
                : position.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfWidth = halfHeight * aspect;
            var local = new Vector3((position.x - 0.5f) * 2f * halfWidth,
                (position.y - 0.5f) * 2f * halfHeight,
                position.z);
            Transform t = transform;
            return t.position + t.rotation * local;
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }

        /// <summary>Distance of the canvas plane from its camera; 100 by default, as in Unity.</summary>
        public float planeDistance { get; set; } = 100f;
    }

    public class CanvasRenderer : Component
    {
        private float _alpha = 1f;

        public void SetAlpha(float alpha) => _alpha = alpha;
    }

    public class Light : Behaviour
    {
        public float range { get; set; } = 10f;
    }

    /// <summary>
    /// No physics here. The bounds sit on the transform's position with a size of zero unless the
    /// engine gives the collider a shape through the internal fields.
    /// </summary>
    public class Collider : Component
    {
        internal Vector3 shapeCenter;
        internal Vector3 shapeSize;

        public Bounds bounds => new Bounds(transform.position + shapeCenter, shapeSize);
    }

    public class Collider2D : Behaviour
    {
    }

    /// <summary>Placeholder: the game plays its sounds elsewhere and only requires the component.</summary>
    public class AudioSource : Behaviour
    {
    }

    [Serializable]
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> BuiltinLayers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 },
        };

        /// <summary>Index of Unity's built-in layers by name; -1 for any other name (no project layers exist here).</summary>
        public static int NameToLayer(string layerName)
        {
            int layer;
            return layerName != null && BuiltinLayers.TryGetValue(layerName, out layer) ? layer : -1;
        }
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
    }
}

namespace UnityEngine.Playables
{
    /// <summary>Placeholder for a timeline asset; the game only keeps references to them.</summary>
    public abstract class PlayableAsset : ScriptableObject
    {
    }
}
