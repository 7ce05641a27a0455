using UnityEngine;

public class ShadowController : MonoBehaviour {

	Projector proj;

	MoveCargoBackward moveCargoBackward;

	// Use this for initialization
	void Start () {
		proj = GetComponent<Projector>();
		moveCargoBackward = transform.parent.gameObject.GetComponent<MoveCargoBackward>();
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameManager.Instance.IsPlaying) return;

		// Turns the projector on once z is below 25 and shift.y is above 3. Nothing here turns it
		// off.
		if (transform.position.z<25f && (moveCargoBackward.shift.y>3f)) {
			if (!proj.enabled) proj.enabled = true;
		}
	}
}
