/*
 * Starts the shared managers in a fixed order when its object wakes up. It then creates the SDK
 * and service controller prefabs only when none exists yet, so loading this scene again does not
 * duplicate them.
 */
using UnityEngine;

public class ManagersController : MonoBehaviour {

	public GameObject tapjoyControllerPrefab;

	public GameObject openIABPrefab;

	public GameObject gamingCenterManager;

	void Awake()
	{
		// The game manager starts first because inventory setup reads its first-run flag.
		// Statistics start last because they filter by score level and read inventory upgrade
		// levels.
		GameManager.Instance.initilaize();
		InventoryManager.Instance.initilaize();
		StatisticsManager.Instance.initilaizeItems();

		if (TapjoyController.Instance == null)
		{
			Instantiate(tapjoyControllerPrefab);
		}

		if (OpenIABEventManager.Instance == null)
		{
			Instantiate(openIABPrefab);
		}

		if (GamingCenterManager.Instance == null)
		{
			Instantiate(gamingCenterManager);
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
