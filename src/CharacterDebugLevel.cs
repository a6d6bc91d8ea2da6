/*
 * Holds inspector-assigned references for a character debug scene: a canvas and content panels for
 * the robot list and robot states, transforms for the camera rotate, pitch, zoom and target
 * groups, the main camera with its sliders and toggles, a prefab path, an FX factory and a list of
 * FX bindings per animation state.
 */
using BridaFen.Robocon.App.Battle;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable so that Unity can show and save a list of these; each entry ties one
/// CharacterDebugLevelRobotStates value to an integer FX and an event name.
/// </summary>
[System.Serializable]
public class FX_State_Binding
{
    public CharacterDebugLevelRobotStates state;
#pragma warning disable 108
    public int FX;
#pragma warning restore 108
    public string EventName;
}

public class CharacterDebugLevel : MonoBehaviour
{
    public Canvas AvailableRobotCanvas;
    public Transform ContentPanelAvailRobot;

    public Transform ContentPanelRobotStates;

    public Transform CameraRotateGroup;
    public Transform CameraPitchGroup;
    public Transform CameraZoomGroup;
    public Transform CameraTargetGroup;

    public GameObject MainCamera;
    public Slider RotateSlider;
    public Slider PitchSlider;
    public Slider ZoomSlider;
    public Toggle GameCamToggle;
    public Toggle GroundCamToggle;
    public Slider MovementSpeedSlider;

    [Tooltip("Path in project where robot prefabs are stored.")]
    public string RobotResourcesPath = "Assets/AssetBundle/Robot/";

    [Tooltip("Add one entry for each Animation State. Set the bindings here, or in the resulting association at the top of the inspector.")]
    [HideInInspector]
    public List<FX_State_Binding> FX_Bindings;

    public FXFactory fxFactory;

    private GameObject LoadedCharacter;
    private Transform CanvasTrans;

    /// <summary>
    /// The maximum and minimum speed of travel for the AI.
    /// </summary>
    [Tooltip("The maximum and minimum speed of travel for the AI. (Default: 15)")]
    public float MovementSpeedExtents = 15f;
}
