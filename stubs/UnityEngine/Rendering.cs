// Stand-in for Unity's rendering types that the render-look components use (shaders, materials,
// meshes, renderers, textures, legacy Animation, RenderSettings, quality settings, gizmos, the screen): plain value keepers. Nothing is
// drawn; shader globals, keywords and material properties are kept by property id so they can be read back;
// a keyword turned on or off and a change of the quality level are logged.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();
        private static readonly Dictionary<int, object> s_globals = new Dictionary<int, object>();
        private static readonly HashSet<string> s_keywords = new HashSet<string>();

        public static int PropertyToID(string name)
        {
            if (!s_ids.TryGetValue(name, out var id))
                s_ids[name] = id = s_ids.Count + 1;
            return id;
        }

        public static void SetGlobalFloat(int id, float value) => s_globals[id] = value;
        public static void SetGlobalInt(int id, int value) => s_globals[id] = value;
        public static void SetGlobalColor(int id, Color value) => s_globals[id] = value;
        public static void SetGlobalVector(int id, Vector4 value) => s_globals[id] = value;
        public static void SetGlobalTexture(int id, Texture value) => s_globals[id] = value;
        public static float GetGlobalFloat(int id) => s_globals.TryGetValue(id, out var value) ? Convert.ToSingle(value) : 0f;
        public static int GetGlobalInt(int id) => s_globals.TryGetValue(id, out var value) ? Convert.ToInt32(value) : 0;
        public static Color GetGlobalColor(int id) => s_globals.TryGetValue(id, out var value) ? (Color)value : default;
        public static void EnableKeyword(string keyword)
        {
            if (s_keywords.Add(keyword))
                Debug.Log($"[Shader] {keyword} on");
        }

        public static void DisableKeyword(string keyword)
        {
            if (s_keywords.Remove(keyword))
                Debug.Log($"[Shader] {keyword} off");
        }
        public static bool IsKeywordEnabled(string keyword) => s_keywords.Contains(keyword);
    }

    public class Material : Object
    {
        private readonly Dictionary<int, object> m_properties = new Dictionary<int, object>();

        public Material() { }
        public Material(Shader shader) => this.shader = shader;

        public Shader shader { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public Color color { get; set; } = Color.white;
        public void SetFloat(int id, float value) => m_properties[id] = value;
        public void SetInt(int id, int value) => m_properties[id] = value;
        public void SetColor(int id, Color value) => m_properties[id] = value;
        public void SetVector(int id, Vector4 value) => m_properties[id] = value;
        public void SetTexture(int id, Texture value) => m_properties[id] = value;
        public float GetFloat(int id) => m_properties.TryGetValue(id, out var value) ? Convert.ToSingle(value) : 0f;
        public Color GetColor(int id) => m_properties.TryGetValue(id, out var value) ? (Color)value : default;
    }

    public class Texture : Object { }

    public sealed class Texture2D : Texture { }

    public sealed class Mesh : Object
    {
        private readonly Dictionary<int, List<Vector2>> m_uvs = new Dictionary<int, List<Vector2>>();

        /// <summary>
        /// The arrays are kept and handed out as they are, so writing to an element changes the
        /// mesh; Unity's getters and setters copy them.
        /// </summary>
        public Vector3[] vertices { get; set; } = Array.Empty<Vector3>();
        public Vector2[] uv { get; set; } = Array.Empty<Vector2>();
        public int[] triangles { get; set; } = Array.Empty<int>();
        public int vertexCount => vertices.Length;
        public void SetUVs(int channel, List<Vector2> uvs) => m_uvs[channel] = new List<Vector2>(uvs);
        public void GetUVs(int channel, List<Vector2> uvs) { uvs.Clear(); if (m_uvs.TryGetValue(channel, out var kept)) uvs.AddRange(kept); }
    }

    public sealed class MeshFilter : Component
    {
        private Mesh m_mesh;

        public Mesh sharedMesh { get; set; }

        // The filter's own copy of its shared mesh, made on first use, as Unity does.
        public Mesh mesh
        {
            // The copy takes only vertices, uv and triangles, and it holds the same arrays as the
            // shared mesh; Unity copies the whole mesh.
            get => m_mesh ??= sharedMesh == null ? new Mesh() : new Mesh { vertices = sharedMesh.vertices, uv = sharedMesh.uv, triangles = sharedMesh.triangles };
            set => m_mesh = sharedMesh = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public sealed class Animation : Behaviour
    {
        public string playing { get; private set; }
        /// <summary>
        /// Nothing plays and the result is always true; Unity returns false when no clip of that
        /// name exists.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here, starting at a fixed 1080 by 1920; in Unity width and height are read-only
        /// and come from the display.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public enum ShadowResolution { Low, Medium, High }
    public enum ShadowQuality { Disable, HardOnly, All }
    public enum AnisotropicFiltering { Disable, Enable }
    public enum SkinWeights { TwoBones = 2, FourBones = 4 }

    public static class QualitySettings
    {
        private static int s_level = 2;

        public static ShadowResolution shadowResolution { get; set; } = ShadowResolution.Medium;
        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
        public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;
        public static int masterTextureLimit { get; set; }
        public static SkinWeights skinWeights { get; set; } = SkinWeights.FourBones;
        public static int vSyncCount { get; set; }
        public static float lodBias { get; set; } = 1f;
        public static int particleRaycastBudget { get; set; } = 256;
        public static int shadowCascades { get; set; } = 1;
        public static int antiAliasing { get; set; }
        public static int GetQualityLevel() => s_level;

        // A change of the quality level is logged, so a person sees what the game chose.
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            if (index != s_level)
                Debug.Log($"[QualitySettings] quality level {index}");
            s_level = index;
        }
    }

    // Editor drawing: nothing is drawn.
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MinAttribute : Attribute { public MinAttribute(float min) { } }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode { Zero, One, DstColor, SrcColor, OneMinusDstColor, SrcAlpha, OneMinusSrcColor, DstAlpha, OneMinusDstAlpha, SrcAlphaSaturate, OneMinusSrcAlpha }
}
