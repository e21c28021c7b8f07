/*
 * Fades a CanvasGroup overlay in, holds it, then fades it out, blocking UI raycasts while it is
 * up. Fade starts the sequence and returns the fader, so OnFadeInFinish and OnFadeOutFinish can
 * attach one-shot callbacks. These run when the overlay is fully opaque and when it is clear
 * again. State changes are requested and applied at the start of the next Update.
 */
using UnityEngine;
using System;
public class Fader : MonoBehaviour {

	protected const int cStateIdle = 0;
	protected const int cStateFadeIn = 1;
	protected const int cStateFadeWait = 2;
	protected const int cStateFadeOut = 3;
	public float alphaSpeed = 5f;
	protected int state;
	protected int nextState;
	protected int stateCounter;
	protected float stateTimer;
	protected CanvasGroup canvasGroup;

	protected System.Action fadeInFinishCallback;
	protected System.Action fadeOutFinishCallback;
	protected float waitTime;

	public Fader()
	{
	}


	public bool IsFadeFinished()
	{
		// The state only changes in Update, so right after Fade this still returns true until the
		// next frame.
		return state == cStateIdle;
	}

	public Fader Fade( float wait_time )
	{
		waitTime = wait_time;
		// Alpha is not reset, so a Fade called during a fade-out rises from the current alpha.
		changeState( cStateFadeIn );
		canvasGroup.blocksRaycasts = true;

		return this;
	}

	public Fader OnFadeInFinish( Action callback )
	{
		fadeInFinishCallback = callback;
		return this;
	}
	public Fader OnFadeOutFinish( Action callback )
	{
		fadeOutFinishCallback = callback;
		return this;

	}
	void Awake()
	{
		canvasGroup = GetComponent<CanvasGroup>();
		Debug.Assert( canvasGroup != null );
		canvasGroup.alpha = 0;
		canvasGroup.blocksRaycasts = false;
		stateCounter	= 0;
		stateTimer	= 0;
		state		= cStateIdle;
		nextState	= cStateIdle;
	}

	// Use this for initialization
	void Start ()
	{
		gameObject.transform.localPosition = new Vector3( 0f, 0f, 0f );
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
			case cStateIdle: break;
			case cStateFadeIn:
				// At the default alphaSpeed of 5, the fade in takes about 0.2 seconds, roughly 12
				// frames at 60 fps.
				canvasGroup.alpha += alphaSpeed * Time.deltaTime;
				if( canvasGroup.alpha >= 1f ) {
					canvasGroup.alpha = 1f;
					doFadeInFinishCallback();
					changeState( cStateFadeWait );
				}
				break;
			case cStateFadeWait:
			// stateTimer was zeroed on entering this state, so the overlay stays opaque for
			// waitTime seconds.
			if( stateTimer > waitTime ) {
				changeState( cStateFadeOut );
				}
				break;
			case cStateFadeOut:
				canvasGroup.alpha -= alphaSpeed * Time.deltaTime;
				if( canvasGroup.alpha <= 0f ) {
					canvasGroup.alpha = 0;
					canvasGroup.blocksRaycasts = false;
					// Idle is requested before the callback, so a Fade called from inside it
					// overrides this request and starts a new fade.
					changeState( cStateIdle );
					doFadeOutFinishCallback();
				}
				break;
		}
	}

	void changeState( int next_state )
	{
		nextState = next_state;
	}

	void doFadeInFinishCallback()
	{
		if( fadeInFinishCallback != null ) {
			fadeInFinishCallback();
			fadeInFinishCallback = null;
		}
	}
	void doFadeOutFinishCallback()
	{
		if( fadeOutFinishCallback != null ) {
			// Cleared before the call, so a callback that chains a new fade keeps its own callback.
			Action callback = fadeOutFinishCallback;
			fadeOutFinishCallback = null;
			callback();
		}
	}
}
