using UnityEngine;

/// <summary>
/// The police car: called, it comes up behind the taxi with its siren until it touches the taxi,
/// follows the taxi's rail, and leaves leaveAfter seconds after the last call.
/// </summary>
public class PoliceController : MovementScript {

	public static PoliceController Instance;

	public GameObject model;

	public float leaveAfter = 10f;
	public float approach = 19f;
	public float approachSpeed = 8f;

	private bool policeEnabled = false;
	private float lastCall;
	private float shiftZ = 0;

	void Awake() {
		Instance = this;
	}

	public bool PoliceEnabled {
		get {
			return policeEnabled;
		}
		set {
			policeEnabled = value;
			if (!policeEnabled) {
				AudioController.Instance.stopPolice();
			}
		}
	}

	public void callThePolice() {
		lastCall = Time.time;
		PoliceEnabled = true;
		AudioController.Instance.playPolice();
	}

	protected override float ShiftZ {
		get {
			return shiftZ;
		}
	}

	public override void FixedUpdate() {
		if (!GameManager.Instance.IsPlaying) return;

		if (policeEnabled && Time.time - lastCall >= leaveAfter) {
			PoliceEnabled = false;
		}
		if (policeEnabled) {
			currentLine = TaxiController.Instance.currentLine;
		}
		shiftZ = Mathf.MoveTowards(shiftZ, policeEnabled ? approach : 0, approachSpeed * Time.fixedDeltaTime);

		base.FixedUpdate();
	}

	public override void ReplayAppearance() {
		PoliceEnabled = false;
		shiftZ = 0;

		base.ReplayAppearance();
	}

	public void hide() {
		model.SetActive(false);
	}

	public void show() {
		model.SetActive(true);
	}
}
