/*
 * Moves cargo toward the player along the curved track at a random base speed plus the game speed,
 * using its spawn position as the lateral shift.
 */
using System;
using UnityEngine;

    public class MoveCargoBackward : MonoBehaviour {
	public Vector3 shift;
	public int line;

	public float speedMin = 1;
	public float sppedMax = 2;
	public String cargoType = "neutral";
	private float _speed = 3;



    private Transform cashedTransform;

	[HideInInspector]
	public float Speed
	{
		get
		{
			// The effective speed is the random base from Awake plus the current game speed.
			return _speed + GameManager.Instance.Speed;
		}
	}

    void Awake()
    {


        _speed = UnityEngine.Random.Range(speedMin, sppedMax);
		shift = gameObject.transform.position;
        cashedTransform = transform;

    }
    void FixedUpdate()
    {
        if(!GameManager.Instance.IsPlaying)
        {
            return;
        }

        var position = cashedTransform.position;
        position.z -= 0.02f * Speed;
        InfinityObjectManager.Instance.positionOnEath(gameObject, position.z , shift, true);
    }


   
	public void CorrectSpeed()
	{
		// Sets the base to minus one third of the game speed, so the effective speed becomes two
		// thirds of it, e.g. 9 gives 6.
		_speed = -GameManager.Instance.Speed / 3;
	}
}
