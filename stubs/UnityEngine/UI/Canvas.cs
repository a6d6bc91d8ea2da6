// Part of the engine stand-in: a canvas holds UI; nothing is drawn. It owns the default UI material.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public float scaleFactor = 1f;

        static Material s_DefaultMaterial;

        public static Material GetDefaultCanvasMaterial()
        {
            if (s_DefaultMaterial == null)
                s_DefaultMaterial = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };
            return s_DefaultMaterial;
        }
    }
}
