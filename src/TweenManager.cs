using ELDETEC.Unity;

/// <summary>
/// Empty singleton component that acts as the coroutine host for the tweens started by the
/// Extentions extension methods.
/// </summary>
public class TweenManager : SingletonMonoBehaviour<TweenManager> {}
