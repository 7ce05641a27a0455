/*
 * Handles a missile hitting cargo. It destroys the missile, scores the hit and records it in
 * statistics, then plays a short explosion before removing the cargo. A "missile_ticket" hit also
 * clears the nearest cargo and billboards.
 */
using UnityEngine;
using System.Collections;

public class MissleCollider : MonoBehaviour {

	public GameObject detonator;

	public GameObject cargoObject;

	/// <summary>
	/// Matches by the entering object's name, so a missile prefab must have "missile" in its name,
	/// and "missile_ticket" to get the area effect.
	/// </summary>
	void OnTriggerEnter(Collider missileCollider)
	{
		if (missileCollider.name.Contains("missile"))
		{
			Destroy(missileCollider.gameObject);
			if (missileCollider.name.Contains("missile_ticket"))
			{
				CargoSpawner.Instance.removeNearestCargo(this.gameObject);
				InfinityObjectManager.Instance.removeNearestBillboards(this.gameObject);
			}

			missileDestroyMe();

			PoliceController.Instance.callThePolice();
		}
	}

	/// <summary>
	/// Adds 250 to both the score and the "collect_score" statistic. The box collider is switched
	/// off so the same object cannot be scored twice while its explosion plays.
	/// </summary>
	public void missileDestroyMe()
	{
		AudioController.Instance.playExplosion();
		// add score
		GameManager.Instance.currentFloatScore += 250.0f;
		StatisticsManager.Instance.includeAction("collect_score", string.Empty, 250.0f);
		
		BoxCollider missileCollider = this.gameObject.GetComponent<BoxCollider>();
		if (missileCollider)
		{
			missileCollider.enabled = false;
		}

		// With both a detonator and a cargo object set, the explosion is shown and this object
		// lives 0.5 seconds longer. Otherwise it is destroyed at once. Unity's `Destroy` takes
		// effect after the current update, so the component lookups below still work either way.
		if (detonator != null && cargoObject != null)
		{
			detonator.SetActive(true);
			
			DestroyOnInvisible cargoDestroy = cargoObject.GetComponent<DestroyOnInvisible>();
			if (cargoDestroy != null)
			{
				cargoDestroy.freeze = true;
			}
			
			Destroy(cargoObject);
			
			StartCoroutine(destroyBang());

			MoveCargoBackward cargoComponents = GetComponent<MoveCargoBackward>();
			
			cargoComponents.CorrectSpeed();
		}
		else
		{
			Destroy(this.gameObject);
		}

		MoveCargoBackward cargoCompo = GetComponent<MoveCargoBackward>();
		
		StatisticsManager.Instance.includeAction("blow_cargo", cargoCompo.cargoType, 1);
	}

	/// <summary>
	/// Removes the explosion effect and this object together after the delay.
	/// </summary>
	private IEnumerator destroyBang()
	{
		yield return new WaitForSeconds(0.5f);
		
		if (detonator)
		{
			Destroy(detonator.gameObject);
		}
		
		Destroy(this.gameObject);
	}
}
