// Part of the engine stand-in: the UI's screen-space helpers, computed through the camera.
namespace UnityEngine
{
    public sealed class RectTransformUtility
    {
        RectTransformUtility() { }

        /// <summary>
        /// The screen point of a world point; with no camera (an overlay canvas) the world point's
        /// x and y are already screen coordinates, as in Unity.
        /// </summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
            var p = cam.WorldToScreenPoint(worldPoint);
            return new Vector2(p.x, p.y);
        }
    }
}
