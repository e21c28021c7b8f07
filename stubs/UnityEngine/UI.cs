// Stand-in for the game engine's UI, not the engine: it keeps what the game sets, and draws nothing.
namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		float value = 1f;
		public float alpha { get { return value; } set { this.value = Mathf.Clamp(value, 0f, 1f); } }
		public bool blocksRaycasts = true;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener(UnityAction call) { calls += call; }
		public void Invoke() { if(calls != null) calls(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour {}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public Graphic targetGraphic;
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
