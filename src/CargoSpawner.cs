using UnityEngine;

/// <summary>
/// While the game runs, sends a cargo every couple of seconds from far ahead on a random rail.
/// </summary>
public class CargoSpawner : MonoBehaviour {

	public static CargoSpawner Instance;

	public GameObject[] cargoPrefabs;

	public float spawnDistance = 60f;
	public float spawnInterval = 2f;

	public bool StopSpawning = false;

	private float nextSpawn = 0;

	void Awake() {
		Instance = this;
	}

	void Update() {
		if (!GameManager.Instance.IsPlaying || StopSpawning || cargoPrefabs.Length == 0) return;

		nextSpawn -= Time.deltaTime;
		if (nextSpawn > 0) return;
		nextSpawn = spawnInterval * Random.Range(0.75f, 1.25f);

		int line = Random.Range(0, 9);
		GameObject prefab = cargoPrefabs[Random.Range(0, cargoPrefabs.Length)];
		Vector3 position = RailsManager.Instance.getCargoPosition(Vector3.zero, line);
		position.z = spawnDistance;

		// MoveCargoBackward.Awake takes the spawn position as the cargo's shift.
		GameObject cargo = Instantiate(prefab, position, Quaternion.identity) as GameObject;
		cargo.GetComponent<MoveCargoBackward>().line = line;
		cargo.transform.SetParent(transform);
	}

	public void moveAll(float dz) {
		foreach (Transform cargo in transform) {
			Vector3 position = cargo.position;
			position.z -= dz;
			cargo.position = position;
		}
	}

	/// <summary>
	/// Blows up every other cargo from 6 behind to 15 ahead of obj.
	/// </summary>
	public void removeNearestCargo(GameObject obj) {
		float z = obj.transform.position.z;
		foreach (Transform cargo in transform) {
			BoxCollider box = cargo.GetComponent<BoxCollider>();
			if (cargo.gameObject != obj && box != null && box.enabled && cargo.position.z > z - 6 && cargo.position.z < z + 15) {
				cargo.GetComponent<MissleCollider>().missileDestroyMe();
			}
		}
	}

	public void removeAllCargo() {
		foreach (Transform cargo in transform) {
			Destroy(cargo.gameObject);
		}
	}
}
