// Part of the engine stand-in: a camera keeps its settings; nothing is rendered.
using System;

namespace UnityEngine
{
    [Flags]
    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

    public sealed class Camera : Behaviour
    {
        internal float m_Depth;
        internal DepthTextureMode m_DepthTextureMode;

        public float depth { get { return m_Depth; } set { m_Depth = value; } }
        public DepthTextureMode depthTextureMode { get { return m_DepthTextureMode; } set { m_DepthTextureMode = value; } }
    }
}
