using UnityEngine;

/// <summary>
/// On a model: once it is out of sight the object it belongs to is removed, unless frozen.
/// </summary>
public class DestroyOnInvisible : MonoBehaviour {

	public bool freeze = false;

	void OnBecameInvisible()
	{
		if (!freeze)
		{
			Destroy(transform.parent.gameObject);
		}
	}
}
