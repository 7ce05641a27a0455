using UnityEngine;

/// <summary>
/// A taxi model: its shield, nitro effect and shadow.
/// </summary>
public class ShipInstance : MonoBehaviour {

	public GameObject shildAnimated;
	public GameObject nitro;
	public Projector shadow;

	public void activateNitro() {
		nitro.SetActive(true);
	}

	public void disActivateNitro() {
		nitro.SetActive(false);
	}

	public void showProjectror() {
		shadow.enabled = true;
	}

	public void hideProjector() {
		shadow.enabled = false;
	}
}
