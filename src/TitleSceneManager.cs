/*
 * Fades the title screen in and out and opens the leaderboard UI on request. It uses the same
 * deferred state machine as the other scene managers: changeState sets nextState, and Update
 * applies it next frame while zeroing the counter and timer. Init starts a fade-in without
 * entering the fade-in state. StartFadeIn reactivates the object, enters fade-in, and returns to
 * idle when the fade completes. StartFadeOut deactivates the object after fading and leaves the
 * state as it was.
 */
using System.Runtime.Serialization.Formatters;
using ELDETEC.Unity;
using UnityEngine;

public class TitleSceneManager : ELDETEC.Unity.SingletonMonoBehaviour<TitleSceneManager>
{
	#region EnumState
	protected const int cStateFadeIn = 0;
	protected const int cStateIdle = 1;
	protected const int cStateFadeOut = 2;
	#endregion

	#region Inspector
	#endregion

	#region VarState
	protected int state;
	protected int nextState;
	protected int stateCounter;
	protected float stateTimer;
	#endregion

	private SimpleSceneObjectController sceneObjCtrl;


	public void Init() {
		this.sceneObjCtrl.Init(false, false);
		// State is already idle from Awake here, so the completion callback only re-requests idle.
		this.sceneObjCtrl.FadeIn().OnComplete(
			delegate() {
				changeState(cStateIdle);
			}
		);
	}

	public void StartFadeIn() {
		this.gameObject.SetActive(true);
		this.sceneObjCtrl.FadeIn().OnComplete(
			delegate() {
				changeState(cStateIdle);
			}
		);
		// The request is made after starting the fade. If the fade completes within this call, the
		// later fade-in request overrides its idle request.
		changeState(cStateFadeIn);
	}

	public void StartFadeOut() {
		this.sceneObjCtrl.FadeOut().OnComplete(
			delegate() {
				this.gameObject.SetActive(false);
			}
		);
	}

	public void ShowRanking() {
		SingletonMonoBehaviour<RankingManager>.Instance.Show();
	}


	protected override void Awake() {
		base.Awake();
		this.stateCounter = 0;
		this.stateTimer = 0.0f;
		// Idle is the resting state before any fade has been requested.
		this.state = this.nextState = cStateIdle;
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
			case cStateFadeIn: updateFadeIn(); break;
			case cStateIdle: updateIdle(); break;
		}
	}

	private void changeState(int next_state) {
		this.nextState = next_state;
	}


	private void updateFadeIn() {

	}

	private void updateIdle() {

	}
}
