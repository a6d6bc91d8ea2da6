/*
 * Keeps a per-instance copy of a UI Image's layered material in step with the public fields of
 * this component. Awake finds the Image, reads every shader property and the ProgressBar keyword
 * into the public fields, swaps the Image onto a new copy of its material, and records each value
 * in a private shadow field. LateUpdate compares each public field with its shadow and writes only
 * the changed values to the copy. The numbered Set and Get methods touch only the public fields,
 * so their effect reaches the material in the next LateUpdate, and OnDestroy destroys the copy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// This script controls the layer and progress properties of the
/// material of an icon image
public class RobotIconMaterialController : MonoBehaviour
{
	#region Inspector interface

	/// <summary>
	/// If left empty, Awake looks for an Image on this object and then in its children; if none is
	/// found, _material stays null and LateUpdate does nothing.
	/// </summary>
	public Image _image;

	/// <summary>
	/// Whatever is entered here in the inspector is overwritten in Awake by the value the material
	/// already holds, so only edits made after Awake reach the material.
	/// </summary>
	public Color layer1Color;
	public Texture layer1Tex;
	public Vector4 layer1UVtrans;
	public float layer1ClipU;
	public float layer1ClipV;
	public float layer1DesaturationValue;

	public Color layer2Color;
	public Texture layer2Tex;
	public Vector4 layer2UVtrans;
	public float layer2ClipU;
	public float layer2ClipV;
	public float layer2DesaturationValue;

	public Color layer3Color;
	public Texture layer3Tex;
	public Vector4 layer3UVtrans;
	public float layer3ClipU;
	public float layer3ClipV;
	public float layer3DesaturationValue;

	public Color layer4Color;
	public Texture layer4Tex;
	public Vector4 layer4UVtrans;
	public float layer4ClipU;
	public float layer4ClipV;
	public float layer4DesaturationValue;

	/// <summary>
	/// Mirrors the ProgressBar shader keyword rather than a material property; the progress values
	/// below are only pushed to the material while it is on.
	/// </summary>
	public bool useProgress;
	public Color progressColor;
	public Texture progressTex;
	public Vector4 progressTexUVtrans;
	public float progressCropRangeU;
	public float progressCropRangeV;
	public float progressTexClipV;
	public float progress;
	public float progressDeSaturation;

	#endregion // Inspector interface

	#region Private members

	/// <summary>
	/// The copy created and owned by this component. It is null before Awake succeeds and after
	/// OnDestroy, and LateUpdate uses that as its guard.
	/// </summary>
	private Material _material;

	// Layer properties to track for changes
	private Color _layer1Color;
	/// <summary>
	/// Each shadow holds the value last written to _material; a difference from its public twin is
	/// what causes a write in LateUpdate.
	/// </summary>
	private Texture _layer1Tex;
	private Vector4 _layer1UVtrans;
	private float _layer1ClipU;
	private float _layer1ClipV;
	private float _layer1DesaturationValue;

	private Color _layer2Color;
	private Texture _layer2Tex;
	private Vector4 _layer2UVtrans;
	private float _layer2ClipU;
	private float _layer2ClipV;
	private float _layer2DesaturationValue;

	private Color _layer3Color;
	private Texture _layer3Tex;
	private Vector4 _layer3UVtrans;
	private float _layer3ClipU;
	private float _layer3ClipV;
	private float _layer3DesaturationValue;

	private Color _layer4Color;
	private Texture _layer4Tex;
	private Vector4 _layer4UVtrans;
	private float _layer4ClipU;
	private float _layer4ClipV;
	private float _layer4DesaturationValue;

	// Progress properties to track for changes
	private bool _useProgress;
	/// <summary>
	/// These shadows are only compared and updated while _useProgress is true, so progress changes
	/// made while the keyword is off stay pending and are written once it is turned on again.
	/// </summary>
	private Color _progressColor;
	private Texture _progressTex;
	private Vector4 _progressTexUVtrans;
	private float _progressCropRangeU;
	private float _progressCropRangeV;
	private float _progressTexClipV;
	private float _progress;
	private float _progressDeSaturation;
	#endregion // Private members

	#region MonoBehaviour interface

	/// <summary>
	/// Order matters here: every value is read from the Image's current material before the copy
	/// replaces it, and the shadows are filled last so they match what the copy holds.
	/// </summary>
	private void Awake ()
	{
		if ( _image == null ) {
			_image = this.gameObject.GetComponent<Image>();
			if ( _image == null ) {
				_image = this.gameObject.GetComponentInChildren<Image>();
			}
		}
		
		// Without an Image the component stays inert: no copy is made and no fields are read.
		if ( _image == null ) {
			return;
		}

		layer1Color = _image.material.GetColor( "_Layer1Color" );
		layer2Color = _image.material.GetColor( "_Layer2Color" );
		layer3Color = _image.material.GetColor( "_Layer3Color" );
		layer4Color = _image.material.GetColor( "_Layer4Color" );

		layer1Tex = _image.material.GetTexture( "_Layer1Tex" );
		layer2Tex = _image.material.GetTexture( "_Layer2Tex" );
		layer3Tex = _image.material.GetTexture( "_Layer3Tex" );
		layer4Tex = _image.material.GetTexture( "_Layer4Tex" );

		layer1UVtrans = _image.material.GetVector( "_Layer1UVtrans" );
		layer2UVtrans = _image.material.GetVector( "_Layer2UVtrans" );
		layer3UVtrans = _image.material.GetVector( "_Layer3UVtrans" );
		layer4UVtrans = _image.material.GetVector( "_Layer4UVtrans" );

		layer1ClipU = _image.material.GetFloat( "_Layer1ClipU" );
		layer2ClipU = _image.material.GetFloat( "_Layer2ClipU" );
		layer3ClipU = _image.material.GetFloat( "_Layer3ClipU" );
		layer4ClipU = _image.material.GetFloat( "_Layer4ClipU" );

		layer1ClipV = _image.material.GetFloat( "_Layer1ClipV" );
		layer2ClipV = _image.material.GetFloat( "_Layer2ClipV" );
		layer3ClipV = _image.material.GetFloat( "_Layer3ClipV" );
		layer4ClipV = _image.material.GetFloat( "_Layer4ClipV" );

		layer1DesaturationValue = _image.material.GetFloat( "_Layer1DesaturationValue" );
		layer2DesaturationValue = _image.material.GetFloat( "_Layer2DesaturationValue" );
		layer3DesaturationValue = _image.material.GetFloat( "_Layer3DesaturationValue" );
		layer4DesaturationValue = _image.material.GetFloat( "_Layer4DesaturationValue" );

		// The on/off state comes from the keyword, so a material without ProgressBar enabled
		// starts with useProgress false.
		useProgress = _image.material.IsKeywordEnabled( "ProgressBar" );
		progressColor = _image.material.GetColor( "_ProgressColor" );
		progressTex = _image.material.GetTexture( "_ProgressTex" );
		progressTexUVtrans = _image.material.GetVector( "_ProgressTexUVtrans" );
		progressCropRangeU = _image.material.GetFloat( "_ProgressCropRangeU" );
		progressCropRangeV = _image.material.GetFloat( "_ProgressCropRangeV" );
		progressTexClipV = _image.material.GetFloat( "_ProgressTexClipV" );
		progress = _image.material.GetFloat( "_Progress" );
		progressDeSaturation = _image.material.GetFloat( "_ProgressDeSaturation" );

		// One chained assignment gives the Image the new copy and keeps a reference to it, so
		// later writes change only this icon and not other users of the source material.
		_image.material = _material = new Material( _image.material );

		// Sets the keyword on the copy from the value just read, so the copy and the _useProgress
		// shadow below agree before the first LateUpdate.
		if ( useProgress ) {
			_material.EnableKeyword( "ProgressBar" );
		} else {
			_material.DisableKeyword( "ProgressBar" );
		}

		// Seeding every shadow with the value just read means the first LateUpdate writes nothing
		// unless a field was changed in between.
		_useProgress = useProgress;
		_progressColor = progressColor;
		_progressTex = progressTex;
		_progressTexUVtrans = progressTexUVtrans;
		_progressCropRangeU = progressCropRangeU;
		_progressCropRangeV = progressCropRangeV;
		_progressTexClipV = progressTexClipV;
		_progress = progress;
		_progressDeSaturation = progressDeSaturation;

		_layer1ClipV = layer1ClipV;
		_layer2ClipV = layer2ClipV;
		_layer3ClipV = layer3ClipV;
		_layer4ClipV = layer4ClipV;

		_layer1ClipU = layer1ClipU;
		_layer2ClipU = layer2ClipU;
		_layer3ClipU = layer3ClipU;
		_layer4ClipU = layer4ClipU;

		_layer1UVtrans = layer1UVtrans;
		_layer2UVtrans = layer2UVtrans;
		_layer3UVtrans = layer3UVtrans;
		_layer4UVtrans = layer4UVtrans;

		_layer1Tex = layer1Tex;
		_layer2Tex = layer2Tex;
		_layer3Tex = layer3Tex;
		_layer4Tex = layer4Tex;

		_layer1Color = layer1Color;
		_layer2Color = layer2Color;
		_layer3Color = layer3Color;
		_layer4Color = layer4Color;

		_layer1DesaturationValue = layer1DesaturationValue;
		_layer2DesaturationValue = layer2DesaturationValue;
		_layer3DesaturationValue = layer3DesaturationValue;
		_layer4DesaturationValue = layer4DesaturationValue;
	}

	/// <summary>
	/// The copy was made with new Material in Awake, so this component destroys it; clearing the
	/// field also stops any later LateUpdate from using it.
	/// </summary>
	private void OnDestroy ()
	{
		if ( _material != null ) {
			Destroy( _material );
			_material = null;
		}
	}

	/// <summary>
	/// LateUpdate runs after every Update of the frame, so Set calls made in Update are applied to
	/// the material in the same frame.
	/// </summary>
	private void LateUpdate ()
	{
		if ( _material == null ) {
			return;
		}

		// Update values for the 4 layers
		if ( layer1Color != _layer1Color ) {
			// Unity compares colors approximately, so a change too small to pass that test is not
			// written and the shadow keeps the old value.
			_material.SetColor( "_Layer1Color", layer1Color );
			_layer1Color = layer1Color;
		}

		if ( layer2Color != _layer2Color ) {
			_material.SetColor( "_Layer2Color", layer2Color );
			_layer2Color = layer2Color;
		}

		if ( layer3Color != _layer3Color ) {
			_material.SetColor( "_Layer3Color", layer3Color );
			_layer3Color = layer3Color;
		}

		if ( layer4Color != _layer4Color ) {
			_material.SetColor( "_Layer4Color", layer4Color );
			_layer4Color = layer4Color;
		}

		if ( layer1Tex != _layer1Tex ) {
			// Textures are compared as Unity objects, so assigning a different texture, or null,
			// triggers a write.
			_material.SetTexture( "_Layer1Tex", layer1Tex );
			_layer1Tex = layer1Tex;
		}

		if ( layer2Tex != _layer2Tex ) {
			_material.SetTexture( "_Layer2Tex", layer2Tex );
			_layer2Tex = layer2Tex;
		}

		if ( layer3Tex != _layer3Tex ) {
			_material.SetTexture( "_Layer3Tex", layer3Tex );
			_layer3Tex = layer3Tex;
		}

		if ( layer4Tex != _layer4Tex ) {
			_material.SetTexture( "_Layer4Tex", layer4Tex );
			_layer4Tex = layer4Tex;
		}

		if ( layer1UVtrans != _layer1UVtrans ) {
			// Vector4 inequality in Unity is approximate as well, so a very small change to a UV
			// vector is not detected.
			_material.SetVector( "_Layer1UVtrans", layer1UVtrans );
			_layer1UVtrans = layer1UVtrans;
		}

		if ( layer2UVtrans != _layer2UVtrans ) {
			_material.SetVector( "_Layer2UVtrans", layer2UVtrans );
			_layer2UVtrans = layer2UVtrans;
		}

		if ( layer3UVtrans != _layer3UVtrans ) {
			_material.SetVector( "_Layer3UVtrans", layer3UVtrans );
			_layer3UVtrans = layer3UVtrans;
		}

		if ( layer4UVtrans != _layer4UVtrans ) {
			_material.SetVector( "_Layer4UVtrans", layer4UVtrans );
			_layer4UVtrans = layer4UVtrans;
		}

		if ( layer1ClipU != _layer1ClipU ) {
			// Float fields are compared exactly, so any change, however small, is written; a NaN
			// never equals itself and would be written again every frame.
			_material.SetFloat( "_Layer1ClipU", layer1ClipU );
			_layer1ClipU = layer1ClipU;
		}

		if ( layer2ClipU != _layer2ClipU ) {
			_material.SetFloat( "_Layer2ClipU", layer2ClipU );
			_layer2ClipU = layer2ClipU;
		}

		if ( layer3ClipU != _layer3ClipU ) {
			_material.SetFloat( "_Layer3ClipU", layer3ClipU );
			_layer3ClipU = layer3ClipU;
		}

		if ( layer4ClipU != _layer4ClipU ) {
			_material.SetFloat( "_Layer4ClipU", layer4ClipU );
			_layer4ClipU = layer4ClipU;
		}

		if ( layer1ClipV != _layer1ClipV ) {
			_material.SetFloat( "_Layer1ClipV", layer1ClipV );
			_layer1ClipV = layer1ClipV;
		}

		if ( layer2ClipV != _layer2ClipV ) {
			_material.SetFloat( "_Layer2ClipV", layer2ClipV );
			_layer2ClipV = layer2ClipV;
		}

		if ( layer3ClipV != _layer3ClipV ) {
			_material.SetFloat( "_Layer3ClipV", layer3ClipV );
			_layer3ClipV = layer3ClipV;
		}

		if ( layer4ClipV != _layer4ClipV ) {
			_material.SetFloat( "_Layer4ClipV", layer4ClipV );
			_layer4ClipV = layer4ClipV;
		}

		if ( layer1DesaturationValue != _layer1DesaturationValue ) {
			_material.SetFloat( "_Layer1DesaturationValue", layer1DesaturationValue );
			_layer1DesaturationValue = layer1DesaturationValue;
		}

		if ( layer2DesaturationValue != _layer2DesaturationValue ) {
			_material.SetFloat( "_Layer2DesaturationValue", layer2DesaturationValue );
			_layer2DesaturationValue = layer2DesaturationValue;
		}

		if ( layer3DesaturationValue != _layer3DesaturationValue ) {
			_material.SetFloat( "_Layer3DesaturationValue", layer3DesaturationValue );
			_layer3DesaturationValue = layer3DesaturationValue;
		}

		if ( layer4DesaturationValue != _layer4DesaturationValue ) {
			_material.SetFloat( "_Layer4DesaturationValue", layer4DesaturationValue );
			_layer4DesaturationValue = layer4DesaturationValue;
		}

		// Update progress values
		// If using progress renderer
		if ( useProgress != _useProgress  ) {
			// The keyword is switched only when the flag changes, so a frame where useProgress
			// stays the same costs no keyword call.
			if ( useProgress ) {
				_material.EnableKeyword( "ProgressBar" );
			} else {
				_material.DisableKeyword( "ProgressBar" );
			}

			_useProgress = useProgress;
		}

		// Tests the shadow, which was just brought in line with useProgress, so turning progress
		// on writes any pending progress values in the same frame.
		if ( _useProgress ) {
			if ( progressColor != _progressColor ) {
				_material.SetColor( "_ProgressColor", progressColor );
				_progressColor = progressColor;
			}

			if ( progressTex != _progressTex ) {
				_material.SetTexture( "_ProgressTex", progressTex );
				_progressTex = progressTex;
			}

			if ( progressTexUVtrans != _progressTexUVtrans ) {
				_material.SetVector( "_ProgressTexUVtrans", progressTexUVtrans );
				_progressTexUVtrans = progressTexUVtrans;
			}

			if ( progressCropRangeU != _progressCropRangeU ) {
				_material.SetFloat( "_ProgressCropRangeU", progressCropRangeU );
				_progressCropRangeU = progressCropRangeU;
			}

			if ( progressCropRangeV != _progressCropRangeV ) {
				_material.SetFloat( "_ProgressCropRangeV", progressCropRangeV );
				_progressCropRangeV = progressCropRangeV;
			}

			if ( progressTexClipV != _progressTexClipV ) {
				_material.SetFloat( "_ProgressTexClipV", progressTexClipV );
				_progressTexClipV = progressTexClipV;
			}

			if ( progress != _progress ) {
				// For example, setting progress from 0.25 to 0.5 writes _Progress once; in the
				// following frames the values match and nothing is written.
				_material.SetFloat( "_Progress", progress );
				_progress = progress;
			}

			if ( progressDeSaturation != _progressDeSaturation ) {
				_material.SetFloat( "_ProgressDeSaturation", progressDeSaturation );
				_progressDeSaturation = progressDeSaturation;
			}
		}
	}

	#endregion // MonoBehaviour interface

	#region Public interface

	/// <summary>
	/// Layers are numbered 1 to 4; any other number throws ArgumentOutOfRangeException. For
	/// example, SetLayerColor(2, Color.red) sets layer2Color, and the next LateUpdate sees it
	/// differ from _layer2Color and writes _Layer2Color.
	/// </summary>
	public void SetLayerColor(int layer, Color color)
	{
		switch (layer) {
			case 1:
				layer1Color = color;
				break;
			case 2:
				layer2Color = color;
				break;
			case 3:
				layer3Color = color;
				break;
			case 4:
				layer4Color = color;
				break;
			default:
				throw new ArgumentOutOfRangeException("layer");
		}
	}

	/// <summary>
	/// Same numbering and exception as the other setters; null is accepted and is written to the
	/// material as a change like any other texture.
	/// </summary>
	public void SetLayerTexture(int layer, Texture texture)
	{
		switch (layer) {
			case 1:
				layer1Tex = texture;
				break;
			case 2:
				layer2Tex = texture;
				break;
			case 3:
				layer3Tex = texture;
				break;
			case 4:
				layer4Tex = texture;
				break;
			default:
				throw new ArgumentOutOfRangeException("layer");
		}
	}

	/// <summary>
	/// Stores the four-component vector as given; no component is checked or clamped here.
	/// </summary>
	public void SetLayerUV(int layer, Vector4 uvs)
	{
		switch (layer) {
			case 1:
				layer1UVtrans = uvs;
				break;
			case 2:
				layer2UVtrans = uvs;
				break;
			case 3:
				layer3UVtrans = uvs;
				break;
			case 4:
				layer4UVtrans = uvs;
				break;
			default:
				throw new ArgumentOutOfRangeException("layer");
		}
	}

	/// <summary>
	/// Stores the value unchanged; no range is enforced here, so the shader receives exactly what
	/// is passed.
	/// </summary>
	public void SetLayerClipU(int layer, float clipU)
	{
		switch (layer) {
			case 1:
				layer1ClipU = clipU;
				break;
			case 2:
				layer2ClipU = clipU;
				break;
			case 3:
				layer3ClipU = clipU;
				break;
			case 4:
				layer4ClipU = clipU;
				break;
			default:
				throw new ArgumentOutOfRangeException("layer");
		}
	}

	/// <summary>
	/// Like the other setters, this only changes the public field; nothing reaches the material
	/// until LateUpdate, and nothing at all if no Image was found.
	/// </summary>
	public void SetLayerClipV(int layer, float clipV)
	{
		switch (layer) {
			case 1:
				layer1ClipV = clipV;
				break;
			case 2:
				layer2ClipV = clipV;
				break;
			case 3:
				layer3ClipV = clipV;
				break;
			case 4:
				layer4ClipV = clipV;
				break;
			default:
				throw new ArgumentOutOfRangeException("layer");
		}
	}

	/// <summary>
	/// Same layer numbering and exception as the other setters.
	/// </summary>
	public void SetLayerDesaturationValue(int layer, float desaturationValue)
	{
		switch (layer) {
			case 1:
				layer1DesaturationValue = desaturationValue;
				break;
			case 2:
				layer2DesaturationValue = desaturationValue;
				break;
			case 3:
				layer3DesaturationValue = desaturationValue;
				break;
			case 4:
				layer4DesaturationValue = desaturationValue;
				break;
			default:
				throw new ArgumentOutOfRangeException("layer");
		}
	}

	/// <summary>
	/// Returns the public field, which after a Set call may hold a value not yet written to the
	/// material if LateUpdate has not run since.
	/// </summary>
	public Color GetLayerColor(int layer)
	{
		switch (layer) {
			case 1:
				return layer1Color;
			case 2:
				return layer2Color;
			case 3:
				return layer3Color;
			case 4:
				return layer4Color;
			default:
				throw new ArgumentOutOfRangeException("layer");
		}
	}

	public Texture GetLayerTexture(int layer)
	{
		switch (layer) {
			case 1:
				return layer1Tex;
			case 2:
				return layer2Tex;
			case 3:
				return layer3Tex;
			case 4:
				return layer4Tex;
			default:
				throw new ArgumentOutOfRangeException("layer");
		}
	}

	public Vector4 GetLayerUV(int layer)
	{
		switch (layer) {
			case 1:
				return layer1UVtrans;
			case 2:
				return layer2UVtrans;
			case 3:
				return layer3UVtrans;
			case 4:
				return layer4UVtrans;
			default:
				throw new ArgumentOutOfRangeException("layer");
		}
	}

	public float GetLayerClipU(int layer)
	{
		switch (layer) {
			case 1:
				return layer1ClipU;
			case 2:
				return layer2ClipU;
			case 3:
				return layer3ClipU;
			case 4:
				return layer4ClipU;
			default:
				throw new ArgumentOutOfRangeException("layer");
		}
	}

	public float GetLayerClipV(int layer)
	{
		switch (layer) {
			case 1:
				return layer1ClipV;
			case 2:
				return layer2ClipV;
			case 3:
				return layer3ClipV;
			case 4:
				return layer4ClipV;
			default:
				throw new ArgumentOutOfRangeException("layer");
		}
	}

	/// <summary>
	/// Like the other getters, throws ArgumentOutOfRangeException for any layer outside 1 to 4
	/// rather than returning a default.
	/// </summary>
	public float GetLayerDesaturationValue(int layer)
	{
		switch (layer) {
			case 1:
				return layer1DesaturationValue;
			case 2:
				return layer2DesaturationValue;
			case 3:
				return layer3DesaturationValue;
			case 4:
				return layer4DesaturationValue;
			default:
				throw new ArgumentOutOfRangeException("layer");
		}
	}

	#endregion // Public interface
}
