/*
 * Holds tuning values shared by the other controllers, such as the camera presets that
 * CameraController indexes, and a table of rank names with minimum times that Awake builds.
 * GetRank finds the highest entry whose minimum the time reaches.
 */
using UnityEngine;
using ELDETEC.Collections;
using ELDETEC.Unity;

public class GameParams : SingletonMonoBehaviour<GameParams> {

	public const int cGrotesqueRank		= 6;
	public const int cNumRank		= 12;


	public float[]		cameraAngles;
	public Vector3[]	cameraPositions;

	public float		resultCameraAngle;
	public Vector3		resultCameraPosition;

	public float		firstEggHeight	= 0.4f;

	public float		windTreeFrameScale = 20f;

	public Tuple<string,float>[] RankInfos { get; protected set; }

	protected override void Awake()
	{
		base.Awake();


		RankInfos = new Tuple<string, float>[ cNumRank ];
		RankInfos[ 0 ] = new Tuple<string, float>( "I", 0 );
		RankInfos[ 1 ] = new Tuple<string, float>( "H", 4 );
		RankInfos[ 2 ] = new Tuple<string, float>( "G", 8 );
		RankInfos[ 3 ] = new Tuple<string, float>( "F", 13 );
		RankInfos[ 4 ] = new Tuple<string, float>( "E", 19 );
		RankInfos[ 5 ] = new Tuple<string, float>( "D", 25 );
		RankInfos[ 6 ] = new Tuple<string, float>( "C", 35 );
		RankInfos[ 7 ] = new Tuple<string, float>( "B", 50 );
		RankInfos[ 8 ] = new Tuple<string, float>( "A", 60 );
		RankInfos[ 9 ] = new Tuple<string, float>( "S", 70 );
		RankInfos[ 10 ] = new Tuple<string, float>( "SS", 80 );
		RankInfos[ 11 ] = new Tuple<string, float>( "SSS", 90 );
	}

	public int GetRank( float time )
	{
		// Scans from the top, so a time of 27 skips 35 and stops at 25, giving rank 5, "D". A
		// negative time matches no entry and still yields 0.
		for( int i = cNumRank - 1; i >= 0; --i ) {
			if( RankInfos[ i ].Item2 <= time ) {
				return i;
			}
		}
		return 0;
	}

	public string GetRankString( int rank )
	{
		return RankInfos[ rank ].Item1;
	}

	public string GetRankString( float time )
	{
		return RankInfos[ GetRank( time ) ].Item1;
	}
}
