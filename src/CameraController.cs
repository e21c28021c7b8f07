/*
 * Moves the camera between preset positions and X-axis tilts read from GameParams. SetLocation and
 * SetResultLocation snap at once by setting both the target and the current values.
 * SetTargetLocation only sets the target and leaves Update to ease toward it each frame. Only the
 * X rotation is tracked; Y and Z are always written as zero.
 */
using UnityEngine;
using ELDETEC.Unity;
using ELDETEC.Math;
public class CameraController : SingletonMonoBehaviour<CameraController> {

	protected Transform	cameraTransform;

	public float		cameraSpeed	= 5f;


	protected Vector3	targetPosition;
	protected float		targetRotation;
	protected float		currRotation;

	public CameraController()
	{
	}


	public void SetResultLocation()
	{
		targetPosition = SingletonMonoBehaviour<GameParams>.Instance.resultCameraPosition;
		cameraTransform.localPosition = targetPosition;


		targetRotation = SingletonMonoBehaviour<GameParams>.Instance.resultCameraAngle;
		currRotation = targetRotation;
		cameraTransform.localRotation = Quaternion.Euler( currRotation, 0f, 0f );
	}

	public void SetLocation( int index )
	{
		targetPosition = SingletonMonoBehaviour<GameParams>.Instance.cameraPositions[ index ];
		cameraTransform.localPosition = targetPosition;


		targetRotation = SingletonMonoBehaviour<GameParams>.Instance.cameraAngles[ index ];
		currRotation = targetRotation;
		cameraTransform.localRotation = Quaternion.Euler( currRotation, 0f, 0f );
	}


	public void SetTargetLocation( int index )
	{
		targetPosition = SingletonMonoBehaviour<GameParams>.Instance.cameraPositions[ index ];

		targetRotation = SingletonMonoBehaviour<GameParams>.Instance.cameraAngles[ index ];
		currRotation = transform.localRotation.eulerAngles.x;
	}


	protected override void Awake ()
	{
		cameraTransform = gameObject.GetComponent<Transform>();
	}

	// Use this for initialization
	void Start () {
		// Until a Set call arrives, the targets equal the starting pose, so Update holds the
		// camera where it is.
		targetPosition = transform.localPosition;
		currRotation = transform.localRotation.eulerAngles.x;
		targetRotation = currRotation;
	}
	
	// Update is called once per frame
	void Update () {


		bool f;

		// Position and angle get the same step, cameraSpeed times deltaTime, which is about 0.083
		// at the default speed of 5 and 60 fps. Their final arguments differ, 0.001 and 0.01, and
		// the out flag is not used.
		cameraTransform.localPosition = ELDETEC.Math.Mathf.Approach( out f, targetPosition, cameraTransform.localPosition, cameraSpeed * Time.deltaTime, 0.001f );
		currRotation = ELDETEC.Math.Mathf.Approach( out f, targetRotation, currRotation, cameraSpeed * Time.deltaTime, 0.01f );
		cameraTransform.localRotation = Quaternion.Euler( currRotation, 0, 0 );
	}
}
