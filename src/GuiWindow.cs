using UnityEngine;

/// <summary>
/// A window WindowManager opens by its class name; it draws itself in OnGUI while open.
/// </summary>
public abstract class GuiWindow : MonoBehaviour, IGuiWindow {

	protected bool opened = false;

	public virtual string Param {
		set { }
	}

	public void open() {
		opened = true;
	}

	public void close() {
		opened = false;
	}
}
