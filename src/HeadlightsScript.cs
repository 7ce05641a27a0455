/*
 * Lights the left and right light objects in repeating 0.7 s pulses while this object's z is
 * between 0 and 20 and the taxi is on the same line as this object. That line is read once in
 * Start from MoveCargoBackward.
 */
using UnityEngine;
using System.Collections;

public class HeadlightsScript : MonoBehaviour {

	public GameObject leftLight;

	public GameObject rightLight;

	private bool enablePulse;

	private int line;

	void Start () {
	
		MoveCargoBackward mcf = GetComponent<MoveCargoBackward>();
		line = mcf.line;
	}

	/// <summary>
	/// Switches both lights on, waits 0.7 s, switches them off, then starts itself again while
	/// enablePulse is still true.
	/// </summary>
	IEnumerator Pulse()
	{

		leftLight.SetActive (true);
		rightLight.SetActive (true);

		yield return new WaitForSeconds(0.7f);
		leftLight.SetActive (false);
		rightLight.SetActive (false);
		if (enablePulse) StartCoroutine (Pulse());
	}

	void Update () {

		if (transform.position.z < 20f && transform.position.z > 0f) {
			int taxiLine = TaxiController.Instance.currentLine;
			// The !enablePulse check keeps a second Pulse chain from starting every frame while
			// the condition holds.
			if (taxiLine == line && (!enablePulse)) {
				enablePulse =true;
				StartCoroutine (Pulse());
			} else if (taxiLine != line) {
				enablePulse=false;
			}

		} else {
			// Clearing the flag does not stop a running Pulse; that cycle finishes by switching
			// the lights off and then does not restart.
			enablePulse=false;
		}
	}

	
}
