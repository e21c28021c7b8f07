/*
 * Runs one round of play. It shows the game screen, times the round, triggers the wall fall and
 * three floor breaks on a schedule, and ends the round when the ball drops below cGameOverY.
 * StartFadeIn activates the screen and enters play only when the fade in completes. ResetParams,
 * called by GameManager, restores the ball, the field, the timer and the level. The elapsed timer
 * is the result used for the success check, and the static helpers format it.
 */
using UnityEngine;
using UnityEngine.UI;
using ELDETEC.Unity;
using ELDETEC.Math;
using ELDETEC.Translate;

public class GameSceneManager : SingletonMonoBehaviour<GameSceneManager> {

	protected const int cStateSleep = 0;
	protected const int cStateGame = 1;
	protected const int cStateFinished = 2;


	public Text		timerText;

	private const float	cDaySec			= 10f;
	public float		cGameOverY		= -0.1f;
	public float		cMinNextWindTime	= 3f;
	public float		cMaxNextWindTime	= 6f;

	public GameObject	ball;
	public float[]		cFallDownWaitTime;

	protected int				state;
	protected int				nextState;
	protected int				stateCounter;
	protected float				stateTimer;
	protected SimpleSceneObjectController sceneObjCtrl;
	protected BallController	ballCtrl;

	protected float		nextWindTime;

	protected float		timer;
	protected int		currLevel;

	public static int TimeToSec( float t )
	{
		return (int)t % 60;
	}
	public static int TimeToMinute( float t )
	{
		return (int)( t / 60 );
	}
	public static string TimeToDisplayString( float t )
	{
		// The three fields are minutes, seconds within the minute and hundredths of a second, each
		// padded to two digits; t = 75.5 gives 01:15:50.
		float f = t - UnityEngine.Mathf.Floor(t);
		int sec = (int)t % 60;
		int millisec = (int)( f * 100);
		int minute = (int)( t / 60 );
		return minute.ToString( "D2" ) + ":" + sec.ToString( "D2" ) + ":" + millisec.ToString( "D2" );
	}

	public static string TimeToResultString( float t )
	{
		// Builds the text from translated pieces. For 75 seconds, which is 1 minute and 15
		// seconds, it joins the minute text, the 1009 text, the seconds text and the 1010 text.
		// Under a minute or on a whole minute, the zero part is left out.
		int sec = (int)t % 60;
		int minute = (int)( t / 60 );
		string retSting = string.Empty;
		string strSec = string.Empty;
		string stringId = "1006"; 				//{0}秒
		if ( sec == 1 ) {
			stringId = "1005";			//{0}秒
		}
		
		strSec = sec.ToString() + TranslateManager.Instance.GetText( stringId );
		
		//分○○秒
		if ( minute != 0 ) {
			string stringId2 = "1004";			//{0}分
			if ( minute == 1 ) {
				stringId2 = "1003";			//{0}分
			}
			
			retSting = minute.ToString() + TranslateManager.Instance.GetText( stringId2 );
		}
		
		//○秒
		if ( minute == 0 ) {
			return strSec + TranslateManager.Instance.GetText( "1010" );
		}
		
		//○分
		if ( sec == 0 ) {
			return retSting + TranslateManager.Instance.GetText( "1010" );
		}
		return retSting + TranslateManager.Instance.GetText( "1009" ) + strSec + TranslateManager.Instance.GetText( "1010" );
	}


	
	public bool IsSuccessed()
	{
		// Compares the elapsed timer against GameManager's cSuccessResult, 60 by default, counting
		// an equal value as success.
		return GetResult() >= SingletonMonoBehaviour<GameManager>.Instance.cSuccessResult;
	}
	public float GetResult()
	{
		return timer;
	}

	public void Init()
	{
		sceneObjCtrl.Init( false, false );
	}

	public void StartFadeIn()
	{
		gameObject.SetActive( true );
		// The game state, and with it the timer, starts only from the OnComplete callback, after
		// the fade in finishes.
		changeState( cStateSleep );
		sceneObjCtrl.FadeIn().OnComplete( ()=>{
			changeState( cStateGame );
		} );
	}

	public void ResetParams()
	{
		Debug.Assert( ballCtrl != null );

		ballCtrl.gameObject.SetActive( true );
		ballCtrl.ResetParams();

		
		SingletonMonoBehaviour<FieldController>.Instance.ResetParams();


		timer = 0;
		currLevel = 0;
	}
	// Use this for initialization
	protected override void Awake () {
		base.Awake();
		stateCounter	= 0;
		stateTimer	= 0;
		state		= cStateSleep;
		nextState	= cStateSleep;
		sceneObjCtrl	= GetComponent<SimpleSceneObjectController>();


	}
	void Start()
	{
		// Resolved here in Start, and ResetParams asserts it is set.
		ballCtrl = ball.GetComponent<BallController>();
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
			case cStateSleep:	updateSleep();	break;
			case cStateGame:	updateGame();	break;
			case cStateFinished:	updateFinished();	break;
		}
	}


	void changeState( int next_state )
	{
		nextState = next_state;
	}
	

	void updateSleep()
	{
		if( stateCounter == 0 ) {
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}
	}
	void updateGame()
	{
		if( stateCounter == 0 ) {
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			ballCtrl.WakeUp();
			SingletonMonoBehaviour<CameraController>.Instance.SetTargetLocation( 1 );
			SingletonMonoBehaviour<FogManager>.Instance.ApproachGameParams();
		}
		// The timer advances only in the game state, so fade time is not counted.
		timer += Time.deltaTime;
		
		timerText.text = TimeToDisplayString( timer );

		if( currLevel == 0 ) {
			// stateTimer counts from entering the game state, not from the previous step, so the
			// wait times are cumulative. With waits of 5, 15, 25 and 35, the walls fall at 5
			// seconds and floors 0, 1 and 2 break from 15, 25 and 35 seconds once the wind is
			// calm. cFallDownWaitTime needs at least four entries.
			if( stateTimer > cFallDownWaitTime[ currLevel ] ) {
				SingletonMonoBehaviour<FieldController>.Instance.FallDownWalls();
				currLevel ++;
			}
		} else if( currLevel == 1 ) {
			if( !SingletonMonoBehaviour<WindManager>.Instance.IsBlowing() && stateTimer > cFallDownWaitTime[ currLevel ] ) {
				SingletonMonoBehaviour<FieldController>.Instance.BreakStart( currLevel -1 );
				currLevel ++;
			}
		} else if( currLevel == 2) {
			if( !SingletonMonoBehaviour<WindManager>.Instance.IsBlowing() && stateTimer > cFallDownWaitTime[ currLevel ] ) {
				SingletonMonoBehaviour<FieldController>.Instance.BreakStart( currLevel -1 );
				currLevel ++;
			}
		} else if( currLevel == 3 ) {
			if( !SingletonMonoBehaviour<WindManager>.Instance.IsBlowing() && stateTimer > cFallDownWaitTime[ currLevel ] ) {
				SingletonMonoBehaviour<FieldController>.Instance.BreakStart( currLevel -1 );
				currLevel ++;
			}
		}



		// These all run in one frame. The switch to Finished takes effect at the next Update, so
		// this check does not fire again.
		if( ballCtrl.GetPosition().y < cGameOverY ) {
			SingletonMonoBehaviour<GameManager>.Instance.GoToResult();
			SingletonMonoBehaviour<ELDETEC.Audio.SoundManager>.Instance.PlaySe( "fall" );
			SingletonMonoBehaviour<FieldController>.Instance.Finish();
			ballCtrl.gameObject.SetActive( false );
			changeState( cStateFinished );
			sceneObjCtrl.FadeOut().OnComplete( ()=>{
				gameObject.SetActive( false );
			} );
			SingletonMonoBehaviour<WindManager>.Instance.FadeOutWind();
		}
	}

	void updateFinished()
	{
		if( stateCounter == 0 ) {
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}
	}
}
