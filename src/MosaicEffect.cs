using ELDETEC.Unity;

/// <summary>
/// The camera's mosaic image effect. It keeps its state, whether it is on and its block size, for
/// the renderer, which draws it.
/// </summary>
public class MosaicEffect : SingletonMonoBehaviour<MosaicEffect>
{
	#region Inspector
	public int cGrotesqueBlockSize = 24;
	public int cScreenShotBlockSize = 8;
	#endregion

	public int BlockSize { get; private set; }

	public void Grotesque() {
		this.BlockSize = cGrotesqueBlockSize;
		SetEnable(true);
	}

	public void ScreenShot() {
		this.BlockSize = cScreenShotBlockSize;
		SetEnable(true);
	}

	public void SetEnable(bool enable) {
		this.enabled = enable;
	}
}
