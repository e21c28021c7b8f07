/*
 * Sets the render fog start and end distances for the title, game and result screens, each stored
 * as a start/end pair. Title and result values apply at once and cancel any running transition.
 * ApproachGameParams moves both distances toward the game values over duration seconds in a
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using ELDETEC.Unity;

public class FogManager : SingletonMonoBehaviour<FogManager> {


	public Vector2	title;
	public Vector2	game;
	public Vector2	result;
	public float	duration	= 3f;

	float		startSpeed;
	float		endSpeed;
	Coroutine	approachCoroutine;


	public FogManager()
	{
	}


	public void SetResultParams()
	{
		if( approachCoroutine != null ) {
			StopCoroutine( approachCoroutine );
			approachCoroutine = null;
		}
		RenderSettings.fogStartDistance	= result.x;
		RenderSettings.fogEndDistance	= result.y;
	}

	public void SetTitleParams()
	{
		if( approachCoroutine != null ) {
			StopCoroutine( approachCoroutine );
			approachCoroutine = null;
		}
		RenderSettings.fogStartDistance	= title.x;
		RenderSettings.fogEndDistance	= title.y;
	}

	public void ApproachGameParams()
	{
		// Speeds are per second, so both distances arrive together; moving start from 10 to 30
		// over the default 3 seconds gives about 6.67 per second.
		startSpeed	= ( game.x - RenderSettings.fogStartDistance ) / duration;
		endSpeed	= ( game.y - RenderSettings.fogEndDistance ) / duration;

		approachCoroutine = StartCoroutine( approachGameParams() );
	}


	IEnumerator approachGameParams()
	{

		bool finished = false;
		while( !finished ) {
			RenderSettings.fogStartDistance	+= startSpeed * Time.deltaTime;
			RenderSettings.fogEndDistance	+= endSpeed * Time.deltaTime;
			// Only the start distance is tested; once it is within one frame's step of game.x,
			// both values snap to the game pair.
			if( Mathf.Abs( RenderSettings.fogStartDistance - game.x ) <= Mathf.Abs( startSpeed * Time.deltaTime ) ) {
				RenderSettings.fogStartDistance	= game.x;
				RenderSettings.fogEndDistance	= game.y;
				finished = true;
			}
			yield return null;
		}
	}
}
