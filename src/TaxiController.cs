/*
 * Player movement component built on MovementScript. Awake publishes a static Instance, which
 * ShipCollider reaches for the ship object. Start creates the prefab whose name matches
 * GameManager.selectedTaxi and hands its ShipInstance to the ShipCollider before base.Start runs.
 * FixedUpdate grows the ShiftZ offset while playing, ReplayAppearance resets it, and show, hide,
 * SaveMe and IsIBurning pass through to the collider and ship.
 */
using UnityEngine;

public class TaxiController : MovementScript {
    public static TaxiController Instance;

    public GameObject[] taxis;
    public GameObject ship;
    ShipCollider shipCollider;
    ShipInstance shipInstance;

    private float shiftZDelta;

    public TaxiController()
        : base() {
    }

    public float ShipZ {
        get {
            return 1.5f;
        }
    }

    void Awake() {
        Instance = this;
        shipCollider = GetComponent<ShipCollider>();
    }

    
    public override void Start() {

        foreach (GameObject taxi in taxis) {
            if (taxi.name == GameManager.Instance.selectedTaxi) {
                ship = Instantiate(taxi, new Vector3(0, 1, -3), Quaternion.identity) as GameObject;
                // SetParent keeps the local values, so the world position is set again afterwards
                // to land the ship at (0, 1, -3) whatever the parent's transform.
                ship.transform.SetParent(this.gameObject.transform, false);
                ship.transform.position = new Vector3(0, 1, -3);

                shipInstance = ship.GetComponent<ShipInstance>();

                shipCollider.setShipInstance(shipInstance);

            }
        }

        base.Start();
    }

    protected override float ShiftZ {
        get {
            return shiftZDelta;
        }
    }

    public override void FixedUpdate() {
        if (!GameManager.Instance.IsPlaying) return;

        // The test comes before the add, so the offset can stop up to 0.05 above 1.1; starting
        // from 0, it takes about 22 to 23 physics steps.
        if (ShiftZ <= 1.1f) {
            shiftZDelta += 0.05f;
        }

        base.FixedUpdate();
    }

    public override void ReplayAppearance() {
        shiftZDelta = 0;

        base.ReplayAppearance();
    }

    public void show() {
        shipCollider.show();
        shipInstance.showProjectror();
    }

    public void hide() {
        shipCollider.hide();
        shipInstance.hideProjector();
    }
    public void SaveMe() {
        shipCollider.SaveMe();
    }

    public bool IsIBurning {
        get {
            return shipCollider.IsIBurning;
        }
    }
}
