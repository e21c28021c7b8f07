/*
 * Runs the result screen. It sets lighting by success, fades in, and then enters a falling-egg
 * state. That state computes the result once, reports a new best score, fills the score, rank and
 * message texts and shows the matching model. After 1.3 s it plays a landing or crash sound. In
 * idle, a successful run later plays a chick sound. As in the other scene managers, changeState
 * requests take effect at the start of the next Update, which zeroes the frame counter and timer.
 * GoToTitle notifies GameManager at once and leaves the cleanup, ad or review prompt to the
 * fade-out's completion.
 */
using System.Runtime.Serialization.Formatters;
using ELDETEC.Unity;
using UnityEngine;
using UnityEngine.UI;
using ELDETEC.Translate;
using ELDETEC.Audio;

public class ResultSceneManager : ELDETEC.Unity.SingletonMonoBehaviour<ResultSceneManager>
{
	#region EnumState
	protected const int cStateSleep = 0;
	protected const int cStateEggFall = 1;
	protected const int cStateIdle = 2;
	#endregion

	#region Inspector
	public Text resultSubText;
	public Text resultText;
	public Text rankText;
	public GameObject eggGrotesque;
	public GameObject eggFlat0;
	public GameObject eggFlat1;
	public GameObject eggFlat2;
	public GameObject chick;
	public GameObject chicken;
	public MosaicEffect mosaic;
	#endregion

	#region VarState
	protected int state;
	protected int nextState;
	protected int stateCounter;
	protected float stateTimer;
	#endregion

	private SimpleSceneObjectController sceneObjCtrl;
	/// <summary>
	/// Cached at fade-in so lighting, the message and the sounds all use one success value for this
	/// showing.
	/// </summary>
	protected bool currSuccess;


	public void Init() {
		this.sceneObjCtrl.Init(false, false);
	}

	/// <summary>
	/// GameManager.GoToTitle runs immediately, while everything in the callback waits until the
	/// fade-out finishes.
	/// </summary>
	public void GoToTitle() {
		this.sceneObjCtrl.FadeOut().OnComplete(
			delegate() {
				changeState(cStateSleep);
				this.gameObject.SetActive(false);
				SingletonMonoBehaviour<LightingManager>.Instance.Default();
				// The counter is incremented before the timing check, so the check includes this
				// return to the title.
				SingletonMonoBehaviour<AskReviewSceneManager>.Instance.IncrementAskCounter();
				if(SingletonMonoBehaviour<AskReviewSceneManager>.Instance.IsAskTiming()) {
					SingletonMonoBehaviour<AskReviewSceneManager>.Instance.AskToReview();
				} else {
                    Debug.Log("ShowInterstitial");
                    // Either the review prompt or an interstitial is shown after a result, never
                    // both.
                    SingletonMonoBehaviour<AdListener>.Instance.ShowInterstitial();
				}
				SingletonMonoBehaviour<MosaicEffect>.Instance.SetEnable(false);
			}
		);
		SingletonMonoBehaviour<GameManager>.Instance.GoToTitle();
	}

	public void StartFadeIn() {
		this.currSuccess = SingletonMonoBehaviour<GameSceneManager>.Instance.IsSuccessed();
		if(this.currSuccess) {
			SingletonMonoBehaviour<LightingManager>.Instance.Bright();
		} else {
			SingletonMonoBehaviour<LightingManager>.Instance.Dark();
		}
		this.gameObject.SetActive(true);
		// Sleep holds the screen still during the fade-in, and the fade's completion moves it to
		// EggFall.
		changeState(cStateSleep);
		
		this.sceneObjCtrl.FadeIn().OnComplete(
			delegate() {
				changeState(cStateEggFall);
			}
		);
	}



	protected override void Awake() {
		base.Awake();
		this.stateCounter = 0;
		this.stateTimer = 0.0f;
		this.state = this.nextState = cStateSleep;
		this.sceneObjCtrl = GetComponent<SimpleSceneObjectController>();
	}

	void Update() {
		this.stateCounter++;
		this.stateTimer += Time.deltaTime;
		if(this.state != this.nextState) {
			this.state = this.nextState;
			this.stateCounter = 0;
			this.stateTimer = 0.0f;
		}
		switch(this.state) {
			case cStateSleep: updateSleep(); break;
			case cStateEggFall: updateEggFall(); break;
			case cStateIdle: updateIdle(); break;
		}
	}

	private void changeState(int next_state) {
		this.nextState = next_state;
	}


	private void updateSleep() {

	}

	private void updateEggFall() {
		// stateCounter is zero only on the first Update in EggFall, because Update resets it on
		// the switch, so this setup runs once per showing.
		if(stateCounter == 0) {
			float result = SingletonMonoBehaviour<GameSceneManager>.Instance.GetResult();

			var isBest = SingletonMonoBehaviour<GameManager>.Instance.UpdateBest(result);
			if(isBest) {
				// The leaderboard score is in hundredths: a result of 12.5 becomes 1250, and
				// anything finer is truncated.
				long score = (long)(result * 100.0f);
				SingletonMonoBehaviour<RankingManager>.Instance.Report(score);
			}

			resultSubText.text = GameSceneManager.TimeToResultString(result);

			// The same rank drives the label, the model and the rank stored in GameManager.
			int rank = SingletonMonoBehaviour<GameParams>.Instance.GetRank(result);
			this.rankText.text = "Rank " + SingletonMonoBehaviour<GameParams>.Instance.GetRankString(rank);
			setRankModel(rank);
			SingletonMonoBehaviour<GameManager>.Instance.SetGotRank(rank);
            if (this.currSuccess) {
                this.resultText.text = ELDETEC.Utils.Singleton<TranslateManager>.Instance.GetText("1001");
            } else {
                this.resultText.text = ELDETEC.Utils.Singleton<TranslateManager>.Instance.GetText("1002");
            }
			SingletonMonoBehaviour<FogManager>.Instance.SetResultParams();
		}


		// stateTimer was zeroed on entry, so the sound plays about 1.3 s after EggFall begins.
		// Moving to Idle stops this from repeating.
		if(this.stateTimer > 1.3f) {
			if(this.currSuccess) {
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySe("landing");
			} else {
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySe("eggCrash");
			}
			changeState(cStateIdle);
		}
	}

	private void updateIdle() {
		// The counter restarts on entering Idle, so 30 means the 31st idle frame. The sound plays
		// once, and only for successful results.
		if(this.currSuccess && this.stateCounter == 30) {
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySe("chick");
		}
	}

	/// <summary>
	/// Every model is hidden first so that at most one is shown. Ranks 0–1 show eggFlat0, 2–3 show
	/// eggFlat1, and 4–5 show eggFlat2. cGrotesqueRank shows the grotesque egg and applies the
	/// mosaic effect. Rank 7 shows the chick and 8–11 the chicken, and any other value leaves all
	/// hidden.
	/// </summary>
	private void setRankModel(int rank) {
		this.eggGrotesque.SetActive(false);
		this.eggFlat0.SetActive(false);
		this.eggFlat1.SetActive(false);
		this.eggFlat2.SetActive(false);
		this.chick.SetActive(false);
		this.chicken.SetActive(false);
		switch(rank) {
			case 0: this.eggFlat0.SetActive(true); break;
			case 1: this.eggFlat0.SetActive(true); break;
			case 2: this.eggFlat1.SetActive(true); break;
			case 3: this.eggFlat1.SetActive(true); break;
			case 4: this.eggFlat2.SetActive(true); break;
			case 5: this.eggFlat2.SetActive(true); break;
			case GameParams.cGrotesqueRank: this.eggGrotesque.SetActive(true);
				SingletonMonoBehaviour<MosaicEffect>.Instance.Grotesque();
				break;
			case 7: this.chick.SetActive(true); break;
			case 8: this.chicken.SetActive(true); break;
			case 9: this.chicken.SetActive(true); break;
			case 10: this.chicken.SetActive(true); break;
			case 11: this.chicken.SetActive(true); break;
		}
	}
}
