// Part of the engine stand-in: renderers keep their materials and lightmap index; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        internal bool m_Enabled = true;
        internal int m_LightmapIndex = -1;
        internal Material[] m_Materials = new Material[0];

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        /// <summary>No mesh is held: the bounds are a point at the object's position.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public int lightmapIndex { get { return m_LightmapIndex; } set { m_LightmapIndex = value; } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { SetFirst(value); }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        /// <summary>The first material, copied for this renderer on first use as Unity does.</summary>
        public Material material
        {
            get { return m_Materials.Length > 0 ? Instance(0) : null; }
            set { SetFirst(value); }
        }

        /// <summary>All materials, each copied for this renderer on first use.</summary>
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++) Instance(i);
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; }
        }

        Material Instance(int i)
        {
            var m = m_Materials[i];
            if (m != null && !ReferenceEquals(m.m_InstanceOwner, this)) m_Materials[i] = m = m.MakeInstance(this);
            return m;
        }

        void SetFirst(Material value)
        {
            if (m_Materials.Length == 0) m_Materials = new Material[1];
            m_Materials[0] = value;
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class SkinnedMeshRenderer : Renderer { }
}
