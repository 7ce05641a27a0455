/*
 * Mirrors this component's enabled state onto the object's MeshRenderer, when one exists, as the
 * component is enabled or disabled.
 */
using UnityEngine;

public class MeshEnabler : MonoBehaviour {

	void OnEnable()
	{
		MeshRenderer rend = gameObject.GetComponent<MeshRenderer>();
		if (rend != null)
		{
			rend.enabled = true;
		}
	}

	void OnDisable()
	{
		MeshRenderer rend = gameObject.GetComponent<MeshRenderer>();
		if (rend != null)
		{
			rend.enabled = false;
		}
	}
}
