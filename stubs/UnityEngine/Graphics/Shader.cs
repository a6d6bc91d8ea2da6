// Part of the engine stand-in: a shader is only a name; Shader.Find gives one shader per name.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        Shader() { }

        /// <summary>No shader files exist here, so every name is found.</summary>
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Shader shader;
            if (!s_Shaders.TryGetValue(name, out shader) || shader == null)
                s_Shaders[name] = shader = new Shader { name = name };
            return shader;
        }
    }
}
