using UnityEngine;

public static class GameObjectHelper {

	/// <summary>
	/// Every renderer below root, encapsulated; an empty box at root's position when there is none.
	/// </summary>
	public static Bounds calculateBounds(Transform root)
	{
		Bounds bounds = new Bounds(root.position, Vector3.zero);
		bool first = true;
		foreach (Renderer rend in root.GetComponentsInChildren<Renderer>())
		{
			if (first)
			{
				bounds = rend.bounds;
				first = false;
			}
			else
			{
				bounds.Encapsulate(rend.bounds);
			}
		}
		return bounds;
	}

	public static BoxCollider findBoxCollider(Transform root)
	{
		BoxCollider[] colliders = root.GetComponentsInChildren<BoxCollider>(true);
		return colliders.Length > 0 ? colliders[0] : null;
	}

	public static void recursiveVisible(Transform root, bool visible)
	{
		foreach (Renderer rend in root.GetComponentsInChildren<Renderer>(true))
		{
			rend.enabled = visible;
		}
	}
}
