/*
 * Plays a sprite-sheet animation on this object's renderer by setting the main texture's scale to
 * one cell of a _uvTieX by _uvTieY grid and moving its offset to the cell for the current time. It
 * advances _fps cells per second since the level loaded and touches the material only when the
 * cell changes.
 */
using UnityEngine;

public class AnimatePolice : MonoBehaviour {

	Vector2 _size;
	Renderer _myRenderer;

	public int _uvTieX = 1;
	public int _uvTieY = 1;
	
	public int _fps = 10;
	private int _lastIndex = -1;
	
	
	// Use this for initialization
	void Start () {
		_size = new Vector2(1.0f/_uvTieX,1.0f/_uvTieY);
		_myRenderer = renderer;
		
		// Without a renderer, disabling the component stops Update from being called, so the
		// material access below never runs on null.
		if (_myRenderer == null) enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Cells are numbered left to right, then top to bottom. For example, a 4x2 grid at 10 fps,
		// 1.25 s in, gives 12 % 8 = 4, so uIndex 0 and vIndex 1.
		int index = (int)(Time.timeSinceLevelLoad * _fps) % (_uvTieX * _uvTieY);
		if (index!=_lastIndex)
		{
			int uIndex = index % _uvTieX;
			int vIndex = index / _uvTieX;
			
			// UV v grows upward, so row 0 sits at 1 - size.y and each later row is size.y lower.
			Vector2 offset = new Vector2(uIndex * _size.x, 1 -_size.y -vIndex * _size.y);
			
			_myRenderer.material.SetTextureOffset("_MainTex", offset);
			_myRenderer.material.SetTextureScale("_MainTex", _size);
			_lastIndex = index;
		}
	}
}
