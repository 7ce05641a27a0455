/*
 * Queues notices with optional icons and shows one at a time for showTime seconds. It keeps one
 * instance across level loads.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows queued notices one after another, each for two seconds. Kept across level loads.
/// </summary>
public class NotificationManager : MonoBehaviour {

	public static NotificationManager Instance;

	public float showTime = 2f;

	/// <summary>
	/// Text and icon are enqueued and dequeued together, so the two queues stay paired.
	/// </summary>
	private Queue<string> texts = new Queue<string>();
	private Queue<Sprite> icons = new Queue<Sprite>();

	private string currentText;
	private Sprite currentIcon;
	private float shownAt;

	public void Awake ()
	{
		// A later copy removes only this component, not its GameObject.
		if (Instance == null) 
			Instance = this;
		else {
			Destroy(this);
			return;
		}		
		DontDestroyOnLoad (this);
	}

	public void showNotification(string text, Sprite icon)
	{
		texts.Enqueue(text);
		icons.Enqueue(icon);
	}

	void OnGUI()
	{
		// The next notice starts only once none is showing.
		if (currentText == null && texts.Count > 0)
		{
			currentText = texts.Dequeue();
			currentIcon = icons.Dequeue();
			shownAt = Time.time;
		}
		if (currentText == null)
		{
			return;
		}

		if (currentIcon != null)
		{
			GUI.DrawTexture(new Rect(340, 20, 80, 80), currentIcon.texture);
		}
		GUI.Label(new Rect(440, 30, 800, 80), currentText, FontHelper.Instance.Style);

		// With showTime 2 and a notice shown at 10, it clears on the first call at 12 or later,
		// and the next notice dequeues on the following call.
		if (Time.time - shownAt >= showTime)
		{
			currentText = null;
		}
	}
}
