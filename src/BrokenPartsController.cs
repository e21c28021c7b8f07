using UnityEngine;

/// <summary>
/// A loose piece of the field: a wall, or a part of a broken floor.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class BrokenPartsController : MonoBehaviour
{
	private Rigidbody body;
	private Vector3 startPosition;
	private Quaternion startRotation;

	/// <summary>
	/// Back at its start pose, held in place.
	/// </summary>
	public void ResetParams() {
		this.transform.localPosition = this.startPosition;
		this.transform.localRotation = this.startRotation;
		this.body.isKinematic = true;
		this.body.useGravity = false;
		this.body.velocity = Vector3.zero;
		this.body.angularVelocity = Vector3.zero;
	}

	/// <summary>
	/// Loosened, but it still holds until FallDown.
	/// </summary>
	public void PreBreak() {
		this.body.isKinematic = false;
	}

	public void FallDown() {
		this.body.useGravity = true;
	}

	void Awake() {
		this.body = GetComponent<Rigidbody>();
		this.startPosition = this.transform.localPosition;
		this.startRotation = this.transform.localRotation;
	}
}
