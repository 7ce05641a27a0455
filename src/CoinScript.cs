using UnityEngine;

public class CoinScript : GoodObject {

	public int line;

	public float magnetSpeed = 20f;

	/// <summary>
	/// While the magnet runs, a coin up to 15 ahead of the taxi is drawn to the taxi's rail.
	/// </summary>
	public override void FixedUpdate() {
		if (GameManager.Instance.IsPlaying && GameManager.Instance.magnetCurrentTime > 0) {
			float ahead = transform.position.z - TaxiController.Instance.transform.position.z;
			if (ahead >= 0 && ahead <= 15) {
				Vector3 rail = RailsManager.Instance.getCoinsPosition(Vector3.zero, TaxiController.Instance.currentLine);
				shift = Vector3.MoveTowards(shift, rail, magnetSpeed * Time.fixedDeltaTime);
			}
		}

		base.FixedUpdate();
	}

	protected override void collect() {
		GameManager.Instance.CurrentMoney += 1;
	}
}
