using UnityEngine;

/// <summary>
/// A good on the road: moves back with it and is collected once.
/// </summary>
public class GoodObject : MonoBehaviour {

	public Vector3 shift;

	private bool collected = false;

	public virtual void FixedUpdate() {
		if (!GameManager.Instance.IsPlaying) return;

		var position = transform.position;
		position.z -= 0.02f * GameManager.Instance.Speed;
		InfinityObjectManager.Instance.positionOnEath(gameObject, position.z, shift, false);
	}

	public void GetMe() {
		if (collected) return;
		collected = true;

		collect();
		Destroy(gameObject);
	}

	protected virtual void collect() {
	}
}
