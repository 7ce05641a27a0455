using UnityEngine;

public class MeshResizer : MonoBehaviour {

	public Texture2D texture;

	// Use this for initialization
	void Start () {
		if (texture != null) {
			float ratio = ((float)texture.width)/((float)texture.height);
			Vector3 temp = transform.localScale;
			// x is set from z to match the texture aspect. E.g. 512x256 with z 2 gives x 4. y is
			// kept.
			temp.x = temp.z*ratio;
			transform.localScale = temp;
		} 
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
