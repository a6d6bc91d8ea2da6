using System.Collections.Generic;
using UnityEngine;

public partial class UserControlCamera
{
    /// <summary>
    /// Corners of the axis-aligned box around the points: each axis of min is the smallest value on
    /// that axis, and of max the largest. No points give zero for both.
    /// </summary>
    private static void MinAndMaxPoint(IEnumerable<Vector3> positions, out Vector3 min, out Vector3 max)
    {
        min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        bool any = false;
        foreach (var position in positions)
        {
            any = true;
            min = new Vector3(Mathf.Min(min.x, position.x), Mathf.Min(min.y, position.y), Mathf.Min(min.z, position.z));
            max = new Vector3(Mathf.Max(max.x, position.x), Mathf.Max(max.y, position.y), Mathf.Max(max.z, position.z));
        }
        if (!any)
        {
            min = Vector3.zero;
            max = Vector3.zero;
        }
    }
}
