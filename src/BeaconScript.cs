/*
 * Keeps beaconController active only while this object's z is strictly between 0 and 30, calling
 * SetActive only when the state must change.
 */
using UnityEngine;

public class BeaconScript : MonoBehaviour {

	public GameObject beaconController;

	void Update () {
		if (transform.position.z < 30f && transform.position.z > 0f) {
			if (!beaconController.activeSelf) beaconController.SetActive(true);
	   } else 
		{
			if (beaconController.activeSelf) beaconController.SetActive(false);
		}
	}
}
