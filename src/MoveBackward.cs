/*
 * Each physics step while playing, moves the object back by Speed × 0.02 in z and re-places it on
 * the curved track with no lateral shift.
 */
using UnityEngine;

public class MoveBackward : MonoBehaviour {
    private Transform cashedTransform;

	void Start () {
        cashedTransform = transform;
	}
	
	void FixedUpdate() {
        if (!GameManager.Instance.IsPlaying)
        {
            return;
        }

        var position = cashedTransform.position;
        var speed = GameManager.Instance.Speed;
        position.z -= speed * 0.02f;

        InfinityObjectManager.Instance.positionOnEath(gameObject, position.z, Vector3.zero);
	}
}
