// Stand-in for the ad service, not the service: it prints what would be shown or hidden.
using ELDETEC.Unity;
using UnityEngine;

public class AdListener : SingletonMonoBehaviour<AdListener>
{
	public void ShowInterstitial() { Debug.Log("Ad: interstitial shown"); }
	public void ShowBanner() { Debug.Log("Ad: banner shown"); }
	public void HideBanner() { Debug.Log("Ad: banner hidden"); }
}
