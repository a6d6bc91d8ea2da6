// Part of the engine stand-in: the state an Animator last played on a layer, and how far into it.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        string m_Name, m_FullPath;
        float m_NormalizedTime;

        internal AnimatorStateInfo(string name, string fullPath, float normalizedTime)
        {
            m_Name = name;
            m_FullPath = fullPath;
            m_NormalizedTime = normalizedTime;
        }

        public float normalizedTime { get { return m_NormalizedTime; } }

        /// <summary>True for the state's name or its full path ("Base Layer.Name").</summary>
        public bool IsName(string name) { return name != null && (name == m_Name || name == m_FullPath); }
    }
}
