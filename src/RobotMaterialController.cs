using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// RobotMaterialController.cs controls the outline shader for each robot mesh
/// Currently outline depend on team color RED or BLUE, does not matter if they
/// are MY_TEAM or OPPONENT_TEAM team
/// </summary>
public class RobotMaterialController : MonoBehaviour
{
    private List<Material> _robotMats;
    //list of colors associated with each team
    public List<Color> teamColors;
    public float outlineOffsetThickness = 0.07f;

    //init material for meshes, colors
    public void Awake()
    {
        // This overwrites any colours assigned in the Inspector. Index 0 is blue and index 1 is
        // red, so Team must be 0 or 1.
        teamColors = new List<Color>();
        teamColors.Add(new Color(0, 0.96f, 1));//blue
        teamColors.Add(new Color(1, 0, 0));//red

        _robotMats = new List<Material>();
        var meshes = transform.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (var mesh in meshes)
        {
            // Renderer.materials creates per-renderer copies, which is why OnDestroy destroys
            // them.
            foreach (var mat in mesh.materials)
            {
                if (mat.shader.name.Contains("RobotShader"))
                    _robotMats.Add(mat);
            }
        }
    }

    //given team, set team color
    public void SetTeamOutlineColor(int Team)
    {
        foreach (var mat in _robotMats)
        {
            mat.SetColor("_HighlightColor", teamColors[Team]);
            mat.SetFloat("_HighlightRimWidth", outlineOffsetThickness);
        }
    }

    //has color param and can override team colors
    public void SetOutlineColorGeneric(Color color)
    {
        foreach (var mat in _robotMats)
        {
            mat.SetColor("_HighlightColor", color);
            mat.SetFloat("_HighlightRimWidth", outlineOffsetThickness);
        }
    }

    public void RemoveOutline()
    {
        foreach (var mat in _robotMats)
        {
            // Width 0 hides the rim; black is only a neutral value.
            mat.SetColor("_HighlightColor", Color.black);
            mat.SetFloat("_HighlightRimWidth", 0);
        }
    }

    //only destroys materials after game ends to free memory to prevent crashing
    //an alternative solution is to use destoryimmdiate during init process of robot
    public void OnDestroy()
    {
        foreach (var mat in _robotMats)
        {
            Destroy(mat);
        }
    }
}
