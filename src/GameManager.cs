/*
 * Drives the top-level flow between the title, game and result screens, and keeps the saved play
 * count, unlocked ranks and best score in PlayerPrefs. Start initialises the scene managers and
 * enters PreGame, which resets the field and fades the title in. GoToGame and GoToResult switch
 * states directly. GoToTitle runs a full-screen fade that resets behind the cover before returning
 * to PreGame. Each state's setup runs on its first frame, when stateCounter is 0.
 */
using UnityEngine;
using ELDETEC.Collections;
using ELDETEC.Unity;
using ELDETEC.Translate;
using ELDETEC.Audio;

public class GameManager : SingletonMonoBehaviour<GameManager> {
	private const string IS_FIRST_LAUNCH = "isFirst";

	private const int cStateIdle	= 0;
	private const int cStatePreGame	= 1;
	private const int cStateGame	= 2;
	private const int cStateResult	= 3;

	public float[]		cFallDownWaitTime;
	public Fader		sceneChangeFader;
	public IntroductionSceneManager	introductionSceneMgr;
	public TitleSceneManager	titleSceneMgr;
	public ResultSceneManager	resultSceneMgr;
	public GameSceneManager		gameSceneMgr;
	[SerializeField]
	public BestScoreDisplayController bestScoreDisplayCtrl;

	public bool			isFirstLaunch { get; protected set; }


	const string		cPlayCounterKey	= "PlayCounterKey";
	const string		cGotRankKey	= "GotRank";
	const string		cBestKey	= "BestKey";

	int			playCounter;
	int			gotRank;
	float			bestScore;

	public float BestScore { get { return bestScore; } }

	public bool UpdateBest( float score )
	{
		// Only a strictly higher score replaces the best. The display's updated marker is switched
		// on for a new best and off otherwise.
		if( score > BestScore ) {
			bestScore = score;
			PlayerPrefs.SetFloat( cBestKey, score );
			bestScoreDisplayCtrl.SetBest( bestScore );
			bestScoreDisplayCtrl.SetEnableUpdated( true );
			return true;
		}
		bestScoreDisplayCtrl.SetEnableUpdated( false );
		return false;
	}

	public void SetGotRank( int rank )
	{
		// Unlocked ranks are bits of one int, so rank 3 adds the value 8.
		gotRank |= 1 << ( rank & 31 );
		PlayerPrefs.SetInt( cGotRankKey, gotRank );
	}

	public bool IsGotRank( int rank )
	{
		return ( gotRank & ( 1 << rank ) ) != 0;
	}

	public float cFrame = 1f;
	public float cSuccessResult = 60f;

	int				state;
	int				nextState;
	int				stateCounter;
	float				stateTimer;


	public GameManager()
	{
	}



	public void GoToTitle()
	{
		sceneChangeFader.Fade( 0.5f ).OnFadeInFinish( ()=>{
			// These run while the fader is fully opaque, so the reset happens out of sight.
			ResetParams();
			SingletonMonoBehaviour<FogManager>.Instance.SetTitleParams();
		} ).OnFadeOutFinish( ()=>{
			changeState( cStatePreGame);
		} );
	}
	public void GoToGame()
	{
		titleSceneMgr.StartFadeOut();
		changeState( cStateGame );
	}
	public void GoToResult()
	{
		changeState( cStateResult );
	}

	void ResetParams()
	{
		SingletonMonoBehaviour<CameraController>.Instance.SetLocation( 0 );
		gameSceneMgr.ResetParams();
	}

	protected override void Awake()
	{
		base.Awake();

		Config.androidAppId = "YOUR_ANDROID_APP_ID";
		Config.iOSAppId = "YOUR_IOS_APP_ID";

		stateCounter	= 0;
		stateTimer	= 0;
		state		= cStateIdle;
		nextState	= cStateIdle;

		Application.targetFrameRate = 60;
		Screen.fullScreen = false;

		// Read once here. The stored flag is set on the first game start, but this property stays
		// true for the rest of the session.
		isFirstLaunch	= PlayerPrefs.GetInt( IS_FIRST_LAUNCH, 0 ) == 0;
		playCounter	= PlayerPrefs.GetInt( cPlayCounterKey, 0 );
		gotRank		= PlayerPrefs.GetInt( cGotRankKey, 0 );
		bestScore	= PlayerPrefs.GetFloat( cBestKey, 0 );
		bestScoreDisplayCtrl.SetBest( bestScore );

		// 翻訳情報の読み取り
		TranslateManager.Instance.Read( "Text/texts" );
		TranslateManager.Instance.ApplyAllUIText();
	}

	// Use this for initialization
	void Start () {
		introductionSceneMgr.Init();
		titleSceneMgr.Init();
		resultSceneMgr.Init();
		gameSceneMgr.Init();
		SingletonMonoBehaviour<FogManager>.Instance.SetTitleParams();

		// The introduction slides in only when no game has been started before.
		if( isFirstLaunch ) {
			introductionSceneMgr.StartSlideIn();
		}
		changeState( cStatePreGame );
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
		case cStatePreGame:	updatePreGame();	break;
		case cStateGame:	updateGame();	break;
		case cStateResult:	updateResult();	break;
		}
	}


	void changeState( int next_state )
	{
		nextState = next_state;
	}
	


	void updateIdle()
	{
	}


	void updatePreGame()
	{
		if( stateCounter == 0 ) {
			ResetParams();
			resultSceneMgr.gameObject.SetActive( false );
			gameSceneMgr.gameObject.SetActive( false );
			titleSceneMgr.StartFadeIn();
		}
	}
	void updateGame()
	{
		if( stateCounter == 0 ) {
			if( isFirstLaunch ) {
				PlayerPrefs.SetInt( IS_FIRST_LAUNCH, 1 );
			}
			ResetParams();
			gameSceneMgr.StartFadeIn();
		}
	}

	
	void updateResult()
	{
		if( stateCounter == 0 ) {
			// The play count is saved as soon as the result state begins, before the fade.
			playCounter++;
			PlayerPrefs.SetInt( cPlayCounterKey, playCounter );

			// The 2-second hold keeps the screen covered while the camera jumps to the result view
			// and the result screen starts fading in.
			sceneChangeFader.Fade( 2f ).OnFadeInFinish( ()=>{
				SingletonMonoBehaviour<CameraController>.Instance.SetResultLocation();
				resultSceneMgr.StartFadeIn();
			} );
		}

	}
}
