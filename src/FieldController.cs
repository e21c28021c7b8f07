/*
 * Tilts and shifts the play field every frame from device acceleration, the current wind and the
 * ball's pull, and sequences the breaking of walls and floor layers. FallDownWalls and BreakStart
 * start short chains of states, a wind gust first and then the break, each chain ending back in
 * Idle. Every state calls controllField, so the tilt never pauses. ResetParams restores the first
 * floor layer and caches the ball transform and mass that controllField reads.
 */
using UnityEngine;
using ELDETEC.Unity;
public class FieldController : SingletonMonoBehaviour<FieldController> {

	protected const int	cStateIdle		= 0;
	protected const int	cStatePreWallBreak	= 1;
	protected const int	cStateWallBreak		= 2;
	protected const int	cStateWindFloorBreak	= 3;
	protected const int	cStatePreFloorBreak	= 4;
	protected const int	cStateFloorBreak	= 5;
	protected const int	cStateFinished		= 6;
	public WallsController	wallsCtrl;
	public GameObject[]	fields;
	/// <summary>
	/// Indexed in parallel with fields: brokenFields[i] is shown in place of fields[i] when that
	/// layer breaks.
	/// </summary>
	public BrokenPartsFieldController[]	brokenFields;
	public BallController	ballCtrl;
	public Transform		fieldDustRoot;
	[SerializeField]
	private float		rotateLimit	= 10f;
	[SerializeField]
	private float		rotateScale	= 2f;
	[SerializeField]
	private float		moveLimit	= 0.1f;
	[SerializeField]
	private float		moveSpeed	= 5f;
	[SerializeField]
	private float		moveScale	= .5f;
	[SerializeField]
	private float		momentumScale	= 15f;

	protected int breakingLevel;
	private Vector3	rotate	= new Vector3();
	private Vector3	position= new Vector3();
	protected Transform	cachedTransform;
	protected Transform	ballTransform;
	protected float		ballMass;

	protected int				state;
	protected int				nextState;
	protected int				stateCounter;
	protected float				stateTimer;


	public Transform GetFieldDustRoot()
	{
		return fieldDustRoot;
	}


	public void Finish()
	{
		changeState( cStateFinished );
	}

	public void FallDownWalls()
	{
		changeState( cStatePreWallBreak );
	}

	public void BreakStart( int level )
	{
		breakingLevel = level;
		changeState( cStateWindFloorBreak );
	}

	public bool IsBallOn()
	{
		// True when the ball is above the field or less than 0.1 below it. For example, field y 0
		// and ball y -0.2 gives 0.2, so the ball counts as off.
		return cachedTransform.position.y - ballTransform.position.y < 0.1f;
	}

	public void ResetParams()
	{
		
		for( int i = 0; i < fields.Length; ++i ) {
			fields[i].SetActive( false );
		}
		for( int i = 0; i < brokenFields.Length; ++i ) {
			brokenFields[i].ResetParams();
			brokenFields[i].gameObject.SetActive( false );
		}
		fields[0].SetActive( true );

		wallsCtrl.ResetParams();

		ballTransform = ballCtrl.GetBallTransform();
		ballMass = ballCtrl.GetBallMass();
	}
	// Use this for initialization
	protected override void Awake() {
		base.Awake();
		stateCounter	= 0;
		stateTimer	= 0;
		state		= cStateIdle;
		nextState	= cStateIdle;
		cachedTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		stateCounter++;
		stateTimer += Time.deltaTime;

		if( state != nextState ) {
			state = nextState;
			stateCounter = 0;
			stateTimer = 0;
		}
		switch( state ) {
			case cStateIdle:	updateIdle();	break;
			case cStatePreWallBreak:	updatePreWallBreak();	break;
			case cStateWallBreak:	updateWallBreak();	break;
			case cStateWindFloorBreak:	updateWindFloorBreak();	break;
			case cStatePreFloorBreak:	updatePreFloorBreak();	break;
			case cStateFloorBreak:	updateBreak();	break;
			case cStateFinished:	updateFinished();	break;
		}
	}


	void changeState( int next_state )
	{
		nextState = next_state;
	}
	

	void controllField()
	{
		rotate.y = 0;
		position.y = 0;

		Vector3 direction = Vector3.zero;
		float momentum = 0;
		if( IsBallOn() ) {
			// The ball's pull comes from its horizontal offset from the field: the direction is
			// normalised and momentum is distance times mass times momentumScale. So a ball 0.2
			// units out along x with mass 1 gives momentum 3 along +x.
			direction = ballTransform.position - cachedTransform.position;
			direction.y = 0;
			float mag = direction.magnitude;
			if( mag != 0 ) {
				direction /= mag;
			}
			momentum = mag * ballMass * momentumScale;
		}
		Vector3 wind = SingletonMonoBehaviour<WindManager>.Instance.GetWindAcceralation();


		// Rotation about x follows the y and z inputs, and rotation about z follows the x inputs
		// with the sign flipped. With only Input.acceleration.y at 0.5, rotate.x is 10 times 0.5,
		// which is 5 degrees.
		rotate.x = rotateLimit * ( Input.acceleration.y + wind.y + direction.z * momentum );
		rotate.z = -rotateLimit * ( Input.acceleration.x + wind.x + direction.x * momentum);
		position.x = moveLimit * (Input.acceleration.x + wind.x + direction.x* momentum);
		position.z = moveLimit * (Input.acceleration.y + wind.y + direction.z* momentum);

		// Only the rotation is clamped. With the momentum of 3 above, position.x gets a target of
		// 0.3, while rotate.z is clamped from -30 to -10.
		rotate.x = Mathf.Clamp( rotate.x, -rotateLimit, rotateLimit );
		rotate.z = Mathf.Clamp( rotate.z, -rotateLimit, rotateLimit );

		cachedTransform.localRotation = Quaternion.Euler(rotate);
		bool f;


		// The step is capped at 0.99, so a long frame never passes a step of 1 or more to
		// Approach.
		cachedTransform.localPosition = ELDETEC.Math.Mathf.Approach( out f, position, cachedTransform.localPosition, Mathf.Min( moveSpeed * Time.deltaTime, 0.99f), 1e-6f);
	}


	void updateIdle()
	{
		controllField();
	}
	void updatePreWallBreak()
	{
		controllField();
		if( stateCounter == 0 ) {	// 壁落下前の風が吹く
			float strength = 1f;
			float time = Random.Range( 0.2f, 0.4f );
			float direction = Random.Range( 0f, 360f );
			SingletonMonoBehaviour<WindManager>.Instance.StartWind( strength, time, direction );
		} else if( !SingletonMonoBehaviour<WindManager>.Instance.IsBlowing() ) {	// 風が止んだ
			changeState( cStateWallBreak );
		}
	}
	void updateWallBreak()
	{
		controllField();
		if( stateCounter == 0 ) {
			SingletonMonoBehaviour<ELDETEC.Audio.SoundManager>.Instance.PlaySe( "break" );
			wallsCtrl.PreBreak();
		} else if( stateCounter == 1 ) {
			wallsCtrl.FallDown();
			changeState( cStateIdle );
		}
	}
	void updateWindFloorBreak()
	{
		controllField();

		float strength = 1f;
		if( stateCounter == 0 ) {	// 床崩落前の風が吹く
			float time = Random.Range( 0.2f, 0.4f );
			float direction = Random.Range( 0f, 360f );
			SingletonMonoBehaviour<WindManager>.Instance.StartWind( strength, time, direction );
		} else if( stateTimer > SingletonMonoBehaviour<WindManager>.Instance.cWindFadeDuration ) {	// 風が止む途中から床が割れ始める
			changeState( cStatePreFloorBreak);
		}
	}

	void updatePreFloorBreak()
	{
		controllField();
		if( stateCounter == 0 ) {
			SingletonMonoBehaviour<ELDETEC.Audio.SoundManager>.Instance.PlaySe( "preBreak" );
			fields[ breakingLevel ].SetActive( false );
			// The next layer is shown only if one exists, so breaking the last layer leaves no
			// solid layer in its place.
			if( breakingLevel + 1 < fields.Length ) {
				fields[ breakingLevel + 1 ].SetActive( true );
			}
			brokenFields[ breakingLevel ].gameObject.SetActive( true );
			brokenFields[ breakingLevel ].PreBreak();
		}
		// One second after the warning, the broken layer falls.
		if( stateTimer > 1f ) {
			changeState( cStateFloorBreak);
		}
	}



	void updateBreak()
	{
		controllField();
		if( stateCounter == 0 ) {
			SingletonMonoBehaviour<ELDETEC.Audio.SoundManager>.Instance.PlaySe( "break" );

			brokenFields[ breakingLevel ].FallDown();
			changeState( cStateIdle );

			// Camera presets from index 2 on follow the broken layers, one per breakingLevel.
			SingletonMonoBehaviour<CameraController>.Instance.SetTargetLocation( breakingLevel + 2 );
		}
	}

	void updateFinished()
	{
		controllField();
	}
}
