/*
 * Switches scene lighting between three presets by setting fog, the ambient mode and colors, and a
 * directional and a spot light. Start records the directional light's initial intensity, which
 * Bright and Default restore. Dark turns that light off, narrows and brightens the spot, and uses
 * dim bluish trilight ambient colors. Dark, Bright or Default called before Start would read or
 * restore an intensity that has not yet been recorded.
 */
using ELDETEC.Unity;
using UnityEngine;
using UnityEngine.Rendering;

public class LightingManager : ELDETEC.Unity.SingletonMonoBehaviour<LightingManager>
{
	#region Inspector
	public Light directional;
	public Light spot;
	#endregion

	private float defaultDirectionalIntensity;

	/// <summary>
	/// Fog is turned off here so the dark ambient is not hidden behind it.
	/// </summary>
	public void Dark() {
		RenderSettings.fog = false;
		this.spot.intensity = 8.0f;
		this.spot.spotAngle = 60.0f;
		this.directional.intensity = 0.0f;
		RenderSettings.ambientMode = AmbientMode.Trilight;
		RenderSettings.ambientSkyColor = new Color(0.0f, 0.0f, 0.2f, 1.0f);
		RenderSettings.ambientEquatorColor = new Color(0.0f, 0.1f, 0.1f, 1.0f);
		RenderSettings.ambientGroundColor = new Color(0.1f, 0.0f, 0.1f, 1.0f);
	}

	public void Bright() {
		RenderSettings.fog = true;
		this.directional.intensity = this.defaultDirectionalIntensity;
		RenderSettings.ambientMode = AmbientMode.Skybox;
		this.spot.intensity = 3.0f;
		this.spot.spotAngle = 80.0f;
	}

	/// <summary>
	/// Default leaves the spot light as the last preset set it.
	/// </summary>
	public void Default() {
		RenderSettings.fog = true;
		this.directional.intensity = this.defaultDirectionalIntensity;
		RenderSettings.ambientMode = AmbientMode.Skybox;
	}

	// Use this for initialization
	void Start () {
		this.defaultDirectionalIntensity = this.directional.intensity;
	}

	// Update is called once per frame
	void Update () {
	}
}
