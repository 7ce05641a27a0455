// Stand-in for the game engine's UI (UnityEngine.UI, UnityEngine.Events): a text on screen while
// active, and a button whose label is the text under it; the host's click invokes its onClick.
namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener(UnityAction call) { calls += call; }

		public void Invoke() { if (calls != null) calls(); }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;

		public bool IsActive() { return isActiveAndEnabled; }
	}

	public class Button : MonoBehaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
