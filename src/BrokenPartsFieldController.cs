/*
 * Controls one breakable floor section made of child BrokenPartsController pieces. FieldController
 * calls PreBreak and FallDown, which pass through to every piece, and ResetParams, which puts the
 * section back. ResetParams relies on Start having cached the starting local pose and the child
 * pieces. A requested state takes effect at the start of the next Update.
 */
using UnityEngine;
using ELDETEC.Unity;
public class BrokenPartsFieldController : MonoBehaviour {

	protected const int cStateIdle = 0;
	protected const int cStatePreFalling = 1;
	protected const int cStateFalling = 2;



	protected BrokenPartsController[]	brokenParts;


	protected int				state;
	protected int				nextState;
	protected int				stateCounter;
	protected float				stateTimer;
	protected Vector3			startPosition;
	protected Quaternion			startRotation;

	public BrokenPartsFieldController()
	{
	}

	public void ResetParams()
	{
		// Reattaching to the field root before restoring the local pose makes that pose relative
		// to the tilting field again.
		transform.SetParent( SingletonMonoBehaviour<FieldController>.Instance.transform );
		transform.localPosition = startPosition;
		transform.localRotation = startRotation;
		foreach( var part in brokenParts ) {
			part.ResetParams();
		}
		changeState(cStateIdle);
	}

	public void PreBreak()
	{
		foreach( var part in brokenParts ) {
			part.PreBreak();
		}
	}
	public void FallDown()
	{
		foreach( var part in brokenParts ) {
			part.FallDown();
		}
		changeState( cStatePreFalling );
	}


	void Awake()
	{
		stateCounter	= 0;
		stateTimer	= 0;
		state		= cStateIdle;
		nextState	= cStateIdle;
	}

	// Use this for initialization
	void Start ()
	{
		startPosition = transform.localPosition;
		startRotation = transform.localRotation;
		brokenParts = transform.GetComponentsInChildren<BrokenPartsController>();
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
		case cStatePreFalling:	updatePreFalling();	break;
		}
	}


	void changeState( int next_state )
	{
		nextState = next_state;
	}
	

	void updateIdle()
	{
	}


	void updatePreFalling()
	{
		// About 0.3 seconds after FallDown, the section moves under the dust root. SetParent keeps
		// its world pose, but from then on it no longer follows the field's tilt and offset. The
		// falling state has no update of its own.
		if( stateTimer > 0.3f ) {
			transform.SetParent( SingletonMonoBehaviour<FieldController>.Instance.GetFieldDustRoot() );
			changeState( cStateFalling );
		}
	}
}
