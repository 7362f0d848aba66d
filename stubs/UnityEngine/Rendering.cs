// Stand-in for UnityEngine's rendering types (renderers, materials, meshes, textures, shaders,
// lights, render settings, projectors): nothing is drawn; state is held. Not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] slots = new Material[0];
        // Materials this renderer made from shared ones when `materials` or `material` was read.
        List<Material> instances = new List<Material>();

        public Material[] sharedMaterials
        {
            get { return (Material[])slots.Clone(); }
            set { slots = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        public Material sharedMaterial
        {
            get { return slots.Length > 0 ? slots[0] : null; }
            set
            {
                if (slots.Length == 0)
                {
                    slots = new Material[1];
                }
                slots[0] = value;
            }
        }

        /// <summary>
        /// The renderer's own copies of its materials, named "name (Instance)": made on the first
        /// read, so edits do not reach the shared assets.
        /// </summary>
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < slots.Length; i++)
                {
                    slots[i] = Own(slots[i]);
                }
                return (Material[])slots.Clone();
            }
            set { sharedMaterials = value; }
        }

        public Material material
        {
            get
            {
                if (slots.Length == 0)
                {
                    return null;
                }
                slots[0] = Own(slots[0]);
                return slots[0];
            }
            set { sharedMaterial = value; }
        }

        Material Own(Material m)
        {
            if (m == null || instances.Contains(m))
            {
                return m;
            }
            Material copy = new Material(m);
            copy.name = m.name + " (Instance)";
            instances.Add(copy);
            return copy;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }

        // Blank placeholder for missing art.
        public Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        // A property never set reads as zero.
        public Color GetColor(string name)
        {
            return colors.TryGetValue(name, out Color c) ? c : new Color(0f, 0f, 0f, 0f);
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return floats.TryGetValue(name, out float f) ? f : 0f;
        }
    }

    public class Shader : Object
    {
    }

    public class Mesh : Object
    {
        Vector3[] vertexList = new Vector3[0];
        Color32[] colorList = new Color32[0];
        List<int[]> subMeshes = new List<int[]>();

        // Blank placeholder for missing art: no vertices, no submeshes.
        public Mesh()
        {
        }

        // Meshes made here always keep their data readable.
        public bool isReadable
        {
            get { return true; }
        }

        /// <summary>
        /// Unity's Mesh.vertices can be assigned, but this stub has no setter and nothing ever
        /// fills the vertex or submesh lists. As a result, vertices, triangles and GetVertices
        /// always come back empty and subMeshCount stays 0.
        /// </summary>
        public Vector3[] vertices
        {
            get { return (Vector3[])vertexList.Clone(); }
        }

        public Color32[] colors32
        {
            get { return (Color32[])colorList.Clone(); }
            set { colorList = value == null ? new Color32[0] : (Color32[])value.Clone(); }
        }

        /// <summary>
        /// All submeshes' indices in order.
        /// </summary>
        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                foreach (int[] s in subMeshes)
                {
                    all.AddRange(s);
                }
                return all.ToArray();
            }
        }

        public int subMeshCount
        {
            get { return subMeshes.Count; }
        }

        public int[] GetTriangles(int submesh)
        {
            return (int[])subMeshes[submesh].Clone();
        }

        public void GetVertices(List<Vector3> vertices)
        {
            vertices.Clear();
            vertices.AddRange(vertexList);
        }

        public void SetColors(Color32[] inColors)
        {
            colors32 = inColors;
        }
    }

    public class Texture : Object
    {
        // Blank placeholder for missing art.
        public Texture()
        {
        }
    }

    public class RenderTexture : Texture
    {
        public int width { get; set; }
        public int height { get; set; }

        /// <summary>
        /// The depth argument is ignored here, whereas Unity uses it as the bit count of the
        /// texture's depth buffer.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class Graphics
    {
        // Stand-in only: how many times Blit was called, so a test can see an effect ran.
        public static int blitCount;

        // Copies nothing.
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            blitCount++;
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color fogColor = Color.grey;
        public static float fogDensity = 0.01f;
    }

    public class Projector : Behaviour
    {
        public float orthographicSize = 10f;
        public float farClipPlane = 100f;
    }
}
