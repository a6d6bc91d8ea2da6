using UnityEngine;
using UnityEngine.Rendering;
 
/// Applies the render, lightmap and light probe settings stored
/// in this component when the object is loaded.
public class RenderSettingsComponent : MonoBehaviour
{
	// fog settings
	public bool fog = false;
    public Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1);
    public FogMode fogMode = FogMode.ExponentialSquared;
    public float fogDensity = 0.01F; 
    public float linearFogStart = 0;
    public float linearFogEnd = 300;
	
	// skybox used by the scene
	public Material skyboxMaterial;
 
    public LightmapsMode LightmapDirectionalMode = LightmapsMode.NonDirectional;
 
	// ambient, halo and flare settings
    public Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
    public float ambientIntensity = 0.2f;
    public float haloStrength = 0.5f;
    public float flareStrength = 1.0f;
 
	// Serializable copy of the coefficients of a baked light probe
    [System.Serializable]
    public class SphericalHarmonicsL2Momentum
    {
        /// <summary>
        /// 27 = 9 coefficients times 3 colour channels, the size of one SphericalHarmonicsL2.
        /// </summary>
        public float[] coefficients = new float[27];
 
        public void Read(ref SphericalHarmonicsL2 sh)
        {
            // Flattens 9 coefficients by 3 colour channels as i*3+j, so coefficient 2 of channel 1
            // lands at index 7; Write must use the same order.
            for (int i = 0; i < 9; ++i)
                for (int j = 0; j < 3; ++j)
                    coefficients[i * 3 + j] = sh[j, i];
        }
 
        public void Write(ref SphericalHarmonicsL2 sh)
        {
            for (int i = 0; i < 9; ++i)
                for (int j = 0; j < 3; ++j)
                    sh[j, i] = coefficients[i * 3 + j];
        }
    }
 
	// The stored light probe data
    public SphericalHarmonicsL2Momentum[] lightProbes;

	// set this to true if you want lightprobes otherwise don't use these settings
    public bool applyLightProbesOnAwake = false;

	
	/// Awake is called when the item is loaded into the level.
    void Awake()
    {
		// set the render settings to the current values
        RenderSettings.fog = fog;
        RenderSettings.fogColor = fogColor;
        RenderSettings.fogMode = fogMode;
        RenderSettings.fogDensity = fogDensity;
        RenderSettings.fogStartDistance = linearFogStart;
        RenderSettings.fogEndDistance = linearFogEnd;
        RenderSettings.ambientLight = ambientLight;
        RenderSettings.ambientIntensity = ambientIntensity;
        RenderSettings.skybox = skyboxMaterial;
        RenderSettings.haloStrength = haloStrength;
        RenderSettings.flareStrength = flareStrength;
        // These values are global to the scene, so the last component to run Awake decides them.
        LightmapSettings.lightmapsMode = LightmapDirectionalMode;

		// Pulls any lightprobes into the level 
        if (applyLightProbesOnAwake)
        {
            ApplyBakedLightProbes();
        }
    }


	/// Builds the baked light probes from the stored coefficients
    public SphericalHarmonicsL2[] GenerateBakedLightProbes()
    {
        // New structs start zeroed, and Write overwrites all 27 values of each.
        SphericalHarmonicsL2[] bakedProbes = new SphericalHarmonicsL2[lightProbes.Length];
        for (int i = 0; i < lightProbes.Length; ++i)
        {
            lightProbes[i].Write(ref bakedProbes[i]);
        }
        return bakedProbes;
    }

	/// Sets the lightProbe to the newly generated list
    public void ApplyBakedLightProbes()
    {
        // Needs a light probe set in the scene; the number of stored probes should match the probe
        // positions already baked there.
        LightmapSettings.lightProbes.bakedProbes = GenerateBakedLightProbes();
    }

	/// Clears the baked light probes of the scene
    public void ResetBakedLightProbes()
    {
        // bakedProbes returns a copy, so the cleared array has to be assigned back for it to take
        // effect.
        SphericalHarmonicsL2[] bakedProbes = LightmapSettings.lightProbes.bakedProbes;

        for (int i = 0; i < bakedProbes.Length; ++i) bakedProbes[i].Clear();
        LightmapSettings.lightProbes.bakedProbes = bakedProbes;
    }
}
