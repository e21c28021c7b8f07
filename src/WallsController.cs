using UnityEngine;

/// <summary>
/// The field's walls: each call goes to the BrokenPartsController of every wall.
/// </summary>
public class WallsController : MonoBehaviour
{
	private BrokenPartsController[] walls;

	public void ResetParams() {
		foreach(var wall in this.walls) {
			wall.ResetParams();
		}
	}

	public void PreBreak() {
		foreach(var wall in this.walls) {
			wall.PreBreak();
		}
	}

	public void FallDown() {
		foreach(var wall in this.walls) {
			wall.FallDown();
		}
	}

	void Awake() {
		this.walls = GetComponentsInChildren<BrokenPartsController>();
	}
}
