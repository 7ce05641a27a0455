// Stand-in for the game engine's UI text (UnityEngine.UI): on screen while active.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;

		public bool IsActive() { return isActiveAndEnabled; }
	}
}
