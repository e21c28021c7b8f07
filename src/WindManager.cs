using System;
using UnityEngine;
using ELDETEC.Unity;

/// <summary>
/// A gust blows at full strength for its time, then fades linearly to nothing over
/// cWindFadeDuration.
/// </summary>
public class WindManager : SingletonMonoBehaviour<WindManager>
{
	public float cWindFadeDuration = 1.0f;

	private float strength;
	private float direction;
	private float blowTimer;
	private float fadeTimer;

	/// <summary>
	/// direction is in degrees.
	/// </summary>
	public void StartWind(float strength, float time, float direction) {
		this.strength = strength;
		this.direction = direction;
		this.blowTimer = time;
		this.fadeTimer = cWindFadeDuration;
	}

	/// <summary>
	/// True until the fade ends.
	/// </summary>
	public bool IsBlowing() {
		return this.fadeTimer > 0.0f;
	}

	/// <summary>
	/// The fade starts at once from the current strength.
	/// </summary>
	public void FadeOutWind() {
		this.blowTimer = 0.0f;
	}

	/// <summary>
	/// The wind's tilt in x and y, added to the device's.
	/// </summary>
	public Vector3 GetWindAcceralation() {
		float current = this.blowTimer > 0.0f ? this.strength : this.strength * Math.Max(this.fadeTimer, 0.0f) / cWindFadeDuration;
		double radian = this.direction * Math.PI / 180.0;
		return new Vector3((float)Math.Cos(radian) * current, (float)Math.Sin(radian) * current, 0.0f);
	}

	void Update() {
		if(this.blowTimer > 0.0f) {
			this.blowTimer -= Time.deltaTime;
		} else if(this.fadeTimer > 0.0f) {
			this.fadeTimer -= Time.deltaTime;
		}
	}
}
