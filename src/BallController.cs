/*
 * Holds a ball's rigidbodies frozen without gravity until WakeUp releases them, and moves a shadow
 * projector to follow the ball's local position plus an offset. SetBall must run first, which
 * Start does with the assigned ball, since the other methods use the bodies and transform it
 * caches.
 */
using UnityEngine;


public class BallController : MonoBehaviour {
	public GameObject ball;
	public Projector shadowProjector;
	public Vector3 shadowOffset;
	public float velocityLimit = 0.57f;
	public float velocityScale = 1.0f * 0.114f;

	private Transform ballTransform;
	private Rigidbody[] bodies;
	/// <summary>
	/// While this is false, Update re-freezes the bodies every frame. Only WakeUp sets it true, and
	/// ResetParams clears it.
	/// </summary>
	private bool isWakeup = false;

	public void ResetParams() {
		Debug.Assert(ballTransform != null);
		ballTransform.localPosition = new Vector3(0,0.1f,0);
		ballTransform.localRotation = Quaternion.identity;
		Sleep ();
		isWakeup = false;
	}
	public void SetBall(GameObject obj) {
		ball = obj;
		bodies = ball.GetComponentsInChildren<Rigidbody>();
		ballTransform = ball.transform;
		Debug.Assert(ballTransform != null);
	}
	public Transform GetBallTransform() {
		return ball.transform;
	}
	public float GetBallMass() {
		// Sums every rigidbody under the ball, giving zero when there are none.
		float mass = 0.0f;
		foreach( Rigidbody body in bodies ) {
			mass += body.mass;
		}
		return mass;
	}
	public void Sleep() {
		foreach( Rigidbody body in bodies ) {
			body.velocity = Vector3.zero;
			body.angularVelocity = Vector3.zero;
			body.sleepThreshold = 0.0f;
			body.Sleep();
			body.useGravity = false;
		}
	}
	public void WakeUp() {
		foreach( Rigidbody body in bodies ) {
			body.useGravity = true;
			body.WakeUp();
		}
		isWakeup = true;
	}
	public Vector3 GetPosition() {
		return ballTransform.localPosition;
	}
	void Awake()
	{
	}
	// Use this for initialization
	void Start () {
		SetBall( ball );
		
	}

	// Update is called once per frame
	void Update () {
		if( ! isWakeup ) {
			Sleep ();
		}


		// Shadow position
		shadowProjector.transform.localPosition = ballTransform.localPosition + shadowOffset;
	}
}
