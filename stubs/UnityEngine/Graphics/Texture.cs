// Part of the engine stand-in: textures are assets that keep their size; no pixels are held.
namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_Width, m_Height;

        protected Texture() { }

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }
    }
}
