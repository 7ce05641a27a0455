/*
 * Moves a fired missile along the curved track and handles its impact. Each physics step re-places
 * it through positionOnEath with its fixed lateral shift, and once it passes z 30 it is destroyed.
 * A trigger hit on a collider whose name does not contain "cargo" sets off the detonator and
 * removes the missile body, and destroyBang cleans up 1.3 seconds later.
 */
using System;
using UnityEngine;
using System.Collections;

public class MissleScript : MonoBehaviour {
    public Vector3 shift;

    public GameObject detonator;
    public GameObject missleObject;

    private Rigidbody rigidB;
    private Boolean isColided = false;

    private Transform cashedTransform;

    void Start()
    {
        rigidB = GetComponent<Rigidbody>();
        cashedTransform = transform;
    }

    void FixedUpdate () {
        var position = cashedTransform.position;
        if (position.z > 30)
        {
            Destroy(gameObject);
            return;
        }

        if (isColided)
        {
            // After impact the remains drift back by 0.02 × (3 + Speed) per step, e.g. 0.26 at
            // Speed 10.
            position.z -= 0.02f * (3 + GameManager.Instance.Speed);
        }

        InfinityObjectManager.Instance.positionOnEath(gameObject, position.z, shift, true);

        
    }

    void OnTriggerEnter(Collider missileCollider)
    {
        if (missileCollider.name.Contains("cargo"))
            return;

        if (detonator != null && missleObject != null)
        {
            rigidB.Sleep();
            isColided = true;
            detonator.SetActive(true);
            Destroy(missleObject);
            StartCoroutine(destroyBang());
            // Missiles whose name contains "missile_ticket" also clear nearby cargo and building
            // billboards.
            if (name.Contains("missile_ticket"))
            {
                CargoSpawner.Instance.removeNearestCargo(gameObject);
                InfinityObjectManager.Instance.removeNearestBillboards(gameObject);
            }
                
        }
        else if (!isColided)
        {
            // A missile lacking a detonator or body destroys its parent object instead, but only
            // before any collision.
            Destroy(transform.parent.gameObject);
        }
    }

    IEnumerator destroyBang()
    {
        yield return new WaitForSeconds(1.3f);
        if (detonator)
        {
            Destroy(detonator.gameObject);
            Destroy(gameObject);
        }
    }

}
