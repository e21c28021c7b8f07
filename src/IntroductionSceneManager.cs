/*
 * Runs an intro screen that slides in, waits, and slides out on touch, using a small integer state
 * machine. changeState only records the next state, and Update applies it on its next call,
 * resetting the per-state frame counter and timer. Init hides the object, and StartSlideIn shows
 * it and enters the slide-in state, moving to idle when the slide completes. In idle, a touch
 * after more than two seconds calls StartSlideOut, which hides the object once its slide ends.
 */
using System.Runtime.Serialization.Formatters;
using ELDETEC.Unity;
using UnityEngine;

public class IntroductionSceneManager : ELDETEC.Unity.SingletonMonoBehaviour<IntroductionSceneManager>
{
	#region EnumState
	protected const int cStateSlideIn = 0;
	protected const int cStateIdle = 1;
	protected const int cStateSlideOut = 2;
	#endregion

	#region VarState
	/// <summary>
	/// state is what Update acts on. nextState is the pending request, applied at the start of the
	/// next Update.
	/// </summary>
	protected int state;
	protected int nextState;
	protected int stateCounter;
	protected float stateTimer;
	#endregion


	private SlideInSceneObjController sceneObjCtrl;


	public void Init() {
		this.sceneObjCtrl.Init(false, false);
		this.gameObject.SetActive(false);
	}

	public void StartSlideIn() {
		this.gameObject.SetActive(true);
		this.sceneObjCtrl.SlideIn().OnComplete(
			delegate() {
				changeState(cStateIdle);
			}
		);
		changeState(cStateSlideIn);
	}

	public void StartSlideOut() {
		this.sceneObjCtrl.SlideOut().OnComplete(
			delegate() {
				this.gameObject.SetActive(false);
			}
		);
		changeState(cStateSlideOut);
	}


	protected override void Awake() {
		base.Awake();
		this.stateCounter = 0;
		this.stateTimer = 0.0f;
		// The manager starts idle, but Init deactivates the object, so Update does not run until
		// StartSlideIn shows it.
		this.state = this.nextState = cStateIdle;
		this.sceneObjCtrl = GetComponent<SlideInSceneObjController>();
	}

	void Update() {
		this.stateCounter++;
		this.stateTimer += Time.deltaTime;
		// Because the switch is deferred, a state entered mid-frame counts from zero starting on
		// its first Update.
		if(this.state != this.nextState) {
			this.state = this.nextState;
			this.stateCounter = 0;
			this.stateTimer = 0.0f;
		}
		switch(this.state) {
			case cStateSlideIn: updateSlideIn(); break;
			case cStateIdle: updateIdle(); break;
		}
	}

	private void changeState(int next_state) {
		this.nextState = next_state;
	}


	private void updateSlideIn() {

	}

	private void updateIdle() {
		// stateTimer was zeroed when idle began, so touches in the first two seconds after the
		// slide-in are ignored.
		if(this.stateTimer > 2.0f && Input.touchCount > 0) {
			// Once the slide-out state takes effect next frame, the idle check stops, so further
			// touches do not restart the slide.
			this.StartSlideOut();
		}
	}
}
