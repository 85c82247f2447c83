// Stand-in for the Unity engine's renderers: they keep their materials and sorting; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        Material[] instances;
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public bool receiveShadows { get; set; }
        /// <summary>
        /// Unity's isVisible means some camera sees the renderer, but here it only means enabled
        /// and active.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        /// <summary>
        /// Always a zero-size box at the position, unlike Unity's bounds, which come from the mesh.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public Material sharedMaterial { get { return shared.Length > 0 ? shared[0] : null; } set { sharedMaterials = new[] { value }; } }
        public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = value ?? new Material[0]; instances = null; } }
        /// <summary>This renderer's own copies of its shared materials, made on first use.</summary>
        public Material[] materials
        {
            get
            {
                if (instances == null) instances = shared.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
                return (Material[])instances.Clone();
            }
            set { shared = value ?? new Material[0]; instances = shared; }
        }
        public Material material
        {
            get { Material[] m = materials; if (m.Length > 0) return m[0]; Material fresh = new Material(); materials = new[] { fresh }; return fresh; }
            set { materials = new[] { value }; }
        }
        internal override void OnCopied() { instances = null; }
    }

    public class MeshRenderer : Renderer { }
    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }
}
