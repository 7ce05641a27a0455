/*
 * Fires the selected missile on a double tap or the space key. It loads the missile prefab from
 * Resources by the current missile name, spawns it ahead of this object and gives it forward
 * velocity. It then records the shot in inventory and statistics.
 */
using System;
using UnityEngine;

public class ShootForward : MonoBehaviour {
    public float velocity = 1f;
    public float shiftForward = 1f;


	void Update () {
        
        Boolean usingMissile = false;
        // Touch input takes precedence, and the space key is only read when there are no touches.
        if (Input.touches.Length > 0)
        {
            Touch mainTouch = Input.GetTouch(0);
            if(mainTouch.phase == TouchPhase.Began && mainTouch.tapCount >= 2)
            {
                usingMissile = true;
            }
        }
        else if (Input.GetKeyDown("space") )
        {
            usingMissile = true;
        }


        if (usingMissile)
        {
            shoot();
        }

    }

    private void shoot()
    {
        if (InventoryManager.Instance.CurrentMissile != null)
        {

            StoreItem item = InventoryManager.Instance.getItem(InventoryManager.Instance.CurrentMissile);

            // Nothing fires when the inventory count is zero or below.
            if (item.amountInInventory <= 0)
            {
                return;
            }
            
            Vector3 shiftVector = new Vector3(transform.position.x, transform.position.y, transform.position.z + shiftForward);
            GameObject missle = Resources.Load<GameObject>(InventoryManager.Instance.CurrentMissile);


            if (missle != null)
            {
                GameObject shootMissle = Instantiate(missle, shiftVector, missle.transform.rotation) as GameObject;
                MissleScript missleScript = shootMissle.GetComponent<MissleScript>();
                // The shift keeps the spawn x and y with z zeroed, so MissleScript holds that lane
                // while positionOnEath sets z.
                missleScript.shift = new Vector3(shiftVector.x, shiftVector.y, 0);
                // VelocityChange sets the speed directly, whatever the body's mass.
                shootMissle.transform.rigidbody.AddForce(transform.forward * velocity, ForceMode.VelocityChange);

                // Ammunition is consumed only after a prefab was found and spawned.
                InventoryManager.Instance.fire(item);

                StatisticsManager.Instance.includeAction("use_missile", InventoryManager.Instance.CurrentMissile, 1, false);
		        

            }
        }
    }
}
