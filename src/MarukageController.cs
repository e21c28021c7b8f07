using ELDETEC.Unity;
using UnityEngine;

public class MarukageController : MonoBehaviour
{
	protected Vector3 reservePositon;
	protected bool isReserved;

	/// <summary>
	/// Only stores the position and sets the flag. The transform is not moved here.
	/// </summary>
	public void SetPosition(Vector3 pos) {
		this.reservePositon = pos;
		this.isReserved = true;
	}

	// Use this for initialization
	void Start () {
		this.isReserved = false;
	}

	// Update is called once per frame
	void Update () {
		if(this.isReserved) {
			this.transform.position = this.reservePositon;
			this.isReserved = false;
		}
	}
}
