/*
 * Can scatter cNumTree copies of the tree prefab as children of this object. Each copy gets a
 * random local position within ±cLocationRange on each axis.
 */
using System;
using ELDETEC.Unity;
using UnityEngine;

public class TreeFactory : MonoBehaviour
{
	#region Inspector
	public GameObject treePrehab;
	public int cNumTree;
	public Vector3 cLocationRange;
	#endregion

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update() {
	}

	private void createRandomly() {
		// ※使われない可能性高
		for(int i = 0; i < this.cNumTree; i++) {
			// A count of zero or less makes the loop do nothing.
			GameObject copy = Instantiate(this.treePrehab);
			copy.transform.SetParent(this.transform);
			// Range (10, 0, 5) gives x in [−10, 10], y at 0 and z in [−5, 5]. Float Random.Range
			// includes both ends.
			var xx = UnityEngine.Random.Range(-this.cLocationRange.x, this.cLocationRange.x);
			var yy = UnityEngine.Random.Range(-this.cLocationRange.y, this.cLocationRange.y);
			var zz = UnityEngine.Random.Range(-this.cLocationRange.z, this.cLocationRange.z);
			// The local position is set after parenting, so it is relative to this object.
			copy.transform.localPosition = new Vector3(xx, yy, zz);
		}
	}
}
