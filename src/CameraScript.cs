using UnityEngine;
using System.Collections;

public class CameraScript : MonoBehaviour {

	public static CameraScript Instance;

	void Awake() {
		Instance = this;
	}

	/// <summary>
	/// Takes the picture at the end of the frame, then opens the pause window.
	/// </summary>
	public void TakeInGameSnapshot() {
		StartCoroutine(takeSnapshot());
	}

	IEnumerator takeSnapshot() {
		yield return new WaitForEndOfFrame();

		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		GameManager.Instance.SaveShapshot(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
		GameManager.Instance.postPauseGame();
	}
}
