using UnityEngine;

public class LineScript : MonoBehaviour {

	public int lineId = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Every frame, this object is moved to the rail position of lane lineId.
		transform.position = RailsManager.Instance.getCargoPosition (Vector3.zero, lineId);
	}

}
