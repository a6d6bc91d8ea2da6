/*
 * Serializable camera pose given as yaw, pitch and distance to a target.
 */
using System;
using UnityEngine;

[Serializable]
public struct CameraCorkscrewPoint  {
	public float yaw;
	public float pitch;
	public float distanceToTarget;
}
