using UnityEngine;

/// <summary>
/// A building of the street: which of its nine cells are blocked and its type. When it is gone the
/// next building is laid.
/// </summary>
public class InfiniteObject : MonoBehaviour {

	public PassabilityMatrix passability = new PassabilityMatrix();

	public int buildType = 1;

	public void removeBillBoards()
	{
		foreach (RandomBillboardPlace place in GetComponentsInChildren<RandomBillboardPlace>())
		{
			if (place.billBoardOne != null) place.billBoardOne.SetActive(false);
			if (place.billBoardTwo != null) place.billBoardTwo.SetActive(false);
		}
	}

	void OnDestroy()
	{
		InfinityObjectManager.Instance.removeFromList();
	}
}
