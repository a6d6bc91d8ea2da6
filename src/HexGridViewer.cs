using System;
using BridaFen.Robocon.Domain.Battle.ATB;
using UnityEngine;

/// <summary>
/// Script to test the radial grid
/// </summary>
[ExecuteInEditMode]
public class HexGridViewer : MonoBehaviour
{
    public bool isAxial;
    public bool isHexShaped;
    public int radius;
    public int rows;
    public int cols;
    private IGrid grid;
    public float cellSize = 3f;
    public Color gridColor = Color.blue;
    public Transform probe;
    [HideInInspector]
    public Material hexMaterial;

    /// <summary>
    /// Setup the grid and material on Awake
    /// </summary>
	void Awake ()
    {
        SetupGrid();
        SetupGridMat();
    }

    /// <summary>
    /// Creates the grid with the right data.
    /// </summary>
    public void SetupGrid()
    {
        if (isHexShaped)
        {
            // The first argument is passed as null because this viewer only needs the grid shape.
            grid = new HexGrid(null, radius);
        }
        else
        {
            grid = new HexGrid(null, rows, cols);
        }
    }

    /// <summary>
    /// Used to debug the probe game objects postion to see what cell it is on
    /// </summary>
    public void CheckProbeCell()
    {
        // Uses the same cellSize as drawing, so the cell reported matches the outline drawn.
        var coords = grid.GetCell(probe.transform.position, cellSize);
        Debug.LogError(isAxial? coords.Axial.ToString() : coords.Offset.ToString());
    }

    /// <summary>
    /// Sets up the material for drawing the grid
    /// </summary>
    public void SetupGridMat()
    {
        Shader shader = Shader.Find("Hidden/Internal-Colored");
        hexMaterial = new Material(shader);
        // Not saved with the scene and not shown in the hierarchy; the material is created again
        // on Awake.
        hexMaterial.hideFlags = HideFlags.HideAndDontSave;
        hexMaterial.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
        hexMaterial.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
        hexMaterial.SetInt("_Cull", (int)UnityEngine.Rendering.CullMode.Off);
        hexMaterial.SetInt("_ZWrite", 0);
    }

    /// <summary>
    /// Used to debug draw the hex cells of the grid
    /// </summary>
    public void DrawGrid()
    {
        foreach (var cell in grid.Cells)
        {
            var pos = grid.GetCellPosition(cell, cellSize);
            CreateHexPolygon(pos, cellSize, gridColor);
        }
    }

    /// <summary>
    /// Create the hex shape on the screen 
    /// </summary>
    /// <param name="center">center position of the hex shape</param>
    /// <param name="radius">the outer radius of the hex shape</param>
    /// <param name="color">the color of the outline of the shape</param>
    void CreateHexPolygon(Vector3 center, float radius, Color color)
    {
        //used to store the vertex points
        var points = new System.Collections.Generic.List<Vector3>();
        // Uses only x and z of the centre; the outline is drawn at height 0 in local space.
        Vector3 lastP = new Vector3(center[0], 0f, center[2]);
        points.Add(lastP);
        Vector3 P = new Vector3(00.0f, 0, 0);

        // 60 degrees between corners, starting on the +x axis, which gives flat-topped hexagons.
        float iFrac = ((float)Math.PI * 2f) / 6;
        hexMaterial.SetPass(0);

        //Push the mathmatix to gl stack machine so our draw call
        //will show up in unity the right way. 
        GL.PushMatrix();
        // Draws in this object's local space, so moving the viewer moves the drawn grid.
        GL.MultMatrix(transform.localToWorldMatrix);
        //Now we begin drawing, using lines to show the grid
        GL.Begin(GL.LINES);
        GL.Color(color);

        var i = 0;
        // Seven passes where six edges are enough; the last pass draws the first edge a second
        // time.
        for (i = 0; i < 7; i++)
        {
            float x1 = (float)(center[0] + radius * Math.Cos(iFrac * i));
            float y1 = (float)(center[2] + radius * Math.Sin(iFrac * i));

            float x2 = (float)(center[0] + radius * Math.Cos(iFrac * (i + 1)));
            float y2 = (float)(center[2] + radius * Math.Sin(iFrac * (i + 1)));

            lastP = new Vector3(x1, 0, y1);
            P = new Vector3(x2, 0, y2);
            GL.Vertex3(lastP.x, lastP.y, lastP.z);
            GL.Vertex3(P.x, P.y, P.z);

            points.Add(lastP);
            lastP = P;
        }
        GL.End();
        GL.PopMatrix();
    }
}
