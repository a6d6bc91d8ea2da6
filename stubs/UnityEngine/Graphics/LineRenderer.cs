// Engine stand-in: line and trail renderers keep the points and times they are given; nothing is drawn.
namespace UnityEngine
{
    public sealed class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[0];

        public int positionCount { get { return m_Positions.Length; } set { System.Array.Resize(ref m_Positions, value); } }

        public void SetVertexCount(int count) { positionCount = count; }

        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < positions.Length && i < m_Positions.Length; i++) m_Positions[i] = positions[i];
        }

        public Vector3 GetPosition(int index) { return m_Positions[index]; }
    }

    public sealed class TrailRenderer : Renderer
    {
        public float time = 5f;
    }
}
