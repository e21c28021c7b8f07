/*
 * Scene singleton that hosts the fade coroutines started by CanvasGroupExtention.AnimFade.
 */
using ELDETEC.Unity;
using UnityEngine;

namespace ELDETEC.Animation
{
	public class AnimationManager : SingletonMonoBehaviour<AnimationManager>
	{
	}
}
