// Part of the engine stand-in: a material keeps its shader, properties and keywords; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Shader m_Shader;
        // Colors and vectors share one store, as in Unity (GetVector reads what SetColor wrote).
        Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        Dictionary<string, Vector2> m_TextureOffsets = new Dictionary<string, Vector2>();
        HashSet<string> m_Keywords = new HashSet<string>();

        /// <summary>The renderer whose material/materials getter made this instance.</summary>
        internal Renderer m_InstanceOwner;

        public Material(Shader shader) { m_Shader = shader; }

        public Material(Material source)
        {
            CopyFrom(source);
            name = source.name;
        }

        public Shader shader { get { return m_Shader; } set { m_Shader = value; } }

        public void SetColor(string name, Color value) { m_Vectors[name] = value; }
        public Color GetColor(string name) { Vector4 v; return m_Vectors.TryGetValue(name, out v) ? (Color)v : new Color(0f, 0f, 0f, 0f); }
        public void SetVector(string name, Vector4 value) { m_Vectors[name] = value; }
        public Vector4 GetVector(string name) { Vector4 v; return m_Vectors.TryGetValue(name, out v) ? v : new Vector4(0f, 0f, 0f, 0f); }
        public void SetFloat(string name, float value) { m_Floats[name] = value; }

        public void SetInt(string name, int value) { SetFloat(name, value); }
        public int GetInt(string name) { return (int)GetFloat(name); }
        /// <summary>
        /// This stub always returns true and sets up nothing. Unity's SetPass activates the pass
        /// for drawing, and a false result there means nothing should be rendered.
        /// </summary>
        public bool SetPass(int pass) { return true; }
        public float GetFloat(string name) { float f; return m_Floats.TryGetValue(name, out f) ? f : 0f; }
        public void SetTexture(string name, Texture value) { m_Textures[name] = value; }
        public Texture GetTexture(string name) { Texture t; return m_Textures.TryGetValue(name, out t) ? t : null; }
        public void SetTextureOffset(string name, Vector2 value) { m_TextureOffsets[name] = value; }
        public Vector2 GetTextureOffset(string name) { Vector2 o; return m_TextureOffsets.TryGetValue(name, out o) ? o : new Vector2(0f, 0f); }

        public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }

        void CopyFrom(Material source)
        {
            m_Shader = source.m_Shader;
            m_Vectors = new Dictionary<string, Vector4>(source.m_Vectors);
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
            m_TextureOffsets = new Dictionary<string, Vector2>(source.m_TextureOffsets);
            m_Keywords = new HashSet<string>(source.m_Keywords);
        }

        internal override Object CloneAsset()
        {
            var copy = (Material)base.CloneAsset();
            copy.CopyFrom(this);
            copy.m_InstanceOwner = null;
            return copy;
        }

        /// <summary>The per-renderer copy that Renderer.material makes: "name (Instance)".</summary>
        internal Material MakeInstance(Renderer owner)
        {
            var copy = new Material(this) { name = name + " (Instance)" };
            copy.m_InstanceOwner = owner;
            return copy;
        }
    }
}
