// Part of the engine stand-in: the scene's lightmaps and light probes, kept as set.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum LightmapsMode { NonDirectional = 0, CombinedDirectional = 1 }

    public sealed class LightmapData
    {
        public Texture2D lightmapLight { get; set; }
        public Texture2D lightmapFar { get { return lightmapLight; } set { lightmapLight = value; } }
    }

    public sealed class LightProbes : Object
    {
        SphericalHarmonicsL2[] m_BakedProbes = new SphericalHarmonicsL2[0];

        internal LightProbes() { }

        /// <summary>A copy: change the array, then assign it back.</summary>
        public SphericalHarmonicsL2[] bakedProbes
        {
            get { return (SphericalHarmonicsL2[])m_BakedProbes.Clone(); }
            set { m_BakedProbes = value == null ? new SphericalHarmonicsL2[0] : (SphericalHarmonicsL2[])value.Clone(); }
        }
    }

    public static class LightmapSettings
    {
        static LightmapData[] s_Lightmaps = new LightmapData[0];

        /// <summary>A copy: build a new array and assign it.</summary>
        public static LightmapData[] lightmaps
        {
            get { return (LightmapData[])s_Lightmaps.Clone(); }
            set { s_Lightmaps = value == null ? new LightmapData[0] : (LightmapData[])value.Clone(); }
        }

        public static LightmapsMode lightmapsMode { get; set; } = LightmapsMode.NonDirectional;

        /// <summary>The scene's probe set; the stand-in's scene has one, with no probes until some are set.</summary>
        public static LightProbes lightProbes { get; set; } = new LightProbes();

        /// <summary>A new run: no lightmaps.</summary>
        internal static void Reset()
        {
            s_Lightmaps = new LightmapData[0];
        }
    }
}
