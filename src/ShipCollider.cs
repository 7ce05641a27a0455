/*
 * Handles the player ship's contacts with pickups, obstacles and police, and runs the timed
 * power-ups. Update casts a short ray ahead to collect items early, jitters the camera while a
 * shake runs, and moves GameManager.nitroSpeed toward its maximum while nitro time remains and
 * back to zero afterwards. getItem picks its actions from substrings of the collider name. Nitro,
 * shield and magnet share one pattern: a 0.25 s countdown coroutine is started only when the
 * current time is zero, and the current time is then refilled. OnTriggerEnter chooses between
 * collecting, a non-fatal bump that sets the ship burning, and lose, which opens the SOS window
 * until SaveMe restores the ship.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShipCollider : MonoBehaviour {

    public GameObject damangeSteam;
    public GameObject shakingCamera;
    public GameObject shipExplosion;

    /// <summary>
    /// Set by the first non-fatal hit and cleared by a Key pickup or by lose; any further obstacle
    /// hit while it is true is fatal.
    /// </summary>
    bool isIBurning = false;
    /// <summary>
    /// When true, OnTriggerEnter ignores obstacles but still handles goods and police. It is set by
    /// a shield pickup and by lose. It is cleared when the shield timer ends, or one second after
    /// SaveMe.
    /// </summary>
    bool shieldEnabled = false;
    public ParticleSystem coinParticleSystem;
    public ParticleSystem magnetParticleSystem;

    public GameObject repairEffect;

    /// <summary>
    /// The setter keeps the steam effect in step with the flag, so code that changes the burning
    /// state should use this property rather than the field.
    /// </summary>
    public bool IsIBurning {
        get {
            return isIBurning;
        }
        set {
            isIBurning = value;
            damangeSteam.SetActive(isIBurning);
        }
    }

    void Update() {
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        RaycastHit hit;

        // The ray starts one unit ahead on world z, not along the ship's facing, even though it is
        // cast along the ship's forward direction.
        Vector3 soucePosition = transform.position;
        soucePosition.z = soucePosition.z + 1;

        // Anything within 0.7 units of the ray is sent to getItem; names that match none of its
        // keywords do nothing there.
        if (Physics.Raycast(soucePosition, fwd, out hit, .7f)) {
            string colliderName = hit.collider.name;
            getItem(colliderName, hit.collider.gameObject);
        }

        if (isShaking) {
            float dx = UnityEngine.Random.Range(-0.06f, 0.06f);
            float dy = UnityEngine.Random.Range(-0.06f, 0.06f);
            float dz = UnityEngine.Random.Range(-0.06f, 0.06f);

            // Each frame adds a random offset of up to 0.06 on each axis, so the offsets add up;
            // shakeCamera puts the camera back at its saved position when the shake ends.
            shakingCamera.transform.position += new Vector3(dx, dy, dz);
        }

        // The change is per frame and clamped at both ends. For example, with speed 0.9 and a
        // maximum of 1.0, 0.9 + 0.3 is at least 1.0, so speed is set to exactly 1.0. Once time
        // runs out, it falls by 0.5 per frame, and a result below 0 is set to 0.
        if (GameManager.Instance.nitroCurrentTime > 0 && GameManager.Instance.nitroSpeed < GameManager.NITRO_MAX_SPEED) {
            if (GameManager.Instance.nitroSpeed + 0.3f >= GameManager.NITRO_MAX_SPEED) {
                GameManager.Instance.nitroSpeed = GameManager.NITRO_MAX_SPEED;
            } else {
                GameManager.Instance.nitroSpeed += 0.3f;
            }
        } else if (GameManager.Instance.nitroCurrentTime <= 0 && GameManager.Instance.nitroSpeed > 0) {
            GameManager.Instance.nitroSpeed -= 0.5f;
            if (GameManager.Instance.nitroSpeed < 0) {
                GameManager.Instance.nitroSpeed = 0;
            }
        }
    }

    public void hide() {
        damangeSteam.SetActive(false);

        TaxiController.Instance.ship.SetActive(false);

        // hide always hides the shield. show turns it back on only while shieldCurrentTime is
        // above zero, and the steam only while burning, so hide followed by show restores what was
        // visible.
        shipInstance.shildAnimated.SetActive(false);
    }

    public void show() {
        TaxiController.Instance.ship.SetActive(true);

        if (GameManager.Instance.shieldCurrentTime > 0) {
            shipInstance.shildAnimated.SetActive(true);
        }

        if (IsIBurning) {
            damangeSteam.SetActive(true);
        }

    }

    /// <summary>
    /// Each check is a separate if, not an else-if, so a name containing two keywords triggers both
    /// actions.
    /// </summary>
    private void getItem(string colliderName, GameObject collider) {
        if (colliderName.Contains("Coin")) {
            AudioController.Instance.playCoin();
            CoinScript coinScript = collider.GetComponent<CoinScript>();
            coinScript.GetMe();

            int line = coinScript.line;

            if(line == 0 || line == 3) {
                StatisticsManager.Instance.includeAction("collect_money", "left", 1);
            }

            if(GameManager.Instance.magnetCurrentTime > 0) {
                StatisticsManager.Instance.includeAction("collect_coins_with_magnet", string.Empty, 1);
            }

            StatisticsManager.Instance.includeAction("collect_money", string.Empty, 1);

            if (!coinParticleSystem.gameObject.activeSelf) {
                coinParticleSystem.gameObject.SetActive(true);
            }

            // Stop before Play restarts the burst, so a coin picked up while the previous burst is
            // still playing replays it from the start.
            coinParticleSystem.Stop();
            coinParticleSystem.Play();
        }

        if (colliderName.Contains("Key")) {
            repairEffect.SetActive(true);
            // The repair effect turns itself off after 2 seconds through hideRepairAnimation.
            StartCoroutine(hideRepairAnimation());

            IsIBurning = false;

            KeyScript keyScript = collider.GetComponent<KeyScript>();
            keyScript.GetMe();
            AudioController.Instance.playCollect();
        }

        if (colliderName.Contains("MagicBox")) {
            MagicBoxObject magicBoxScript = collider.GetComponent<MagicBoxObject>();
            magicBoxScript.GetMe();

            StatisticsManager.Instance.includeAction("collect_cosmicbox", string.Empty, 1);

            AudioController.Instance.playCollect();
        }

        if (colliderName.Contains("Nitro")) {
            NitroObject nitroObject = collider.GetComponent<NitroObject>();
            nitroObject.GetMe();

            StatisticsManager.Instance.includeAction("collect_nitro", string.Empty, 1);

            // Cargo is cleared and spawning stays off until NitroCoroutine ends, where
            // StopSpawning is reset.
            CargoSpawner.Instance.removeAllCargo();
            CargoSpawner.Instance.StopSpawning = true;

            shipInstance.activateNitro();

            // This check must come before nitroCurrentTime is refilled below; otherwise the time
            // would never be zero here and no countdown would start. If a countdown is already
            // running, it simply continues with the refilled time.
            if (GameManager.Instance.nitroCurrentTime == 0) {
                StartCoroutine(NitroCoroutine());
            }
            float upgradeRagio = InventoryManager.Instance.getNitroUpgradeRatio();
            // Duration is DEFAULT_PROGRESS_TIME plus the upgrade ratio, recomputed on each pickup.
            GameManager.Instance.nitroTime = GameManager.DEFAULT_PROGRESS_TIME + upgradeRagio;

            PoliceController.Instance.PoliceEnabled = false;
            GameManager.Instance.nitroCurrentTime = GameManager.Instance.nitroTime;
            AudioController.Instance.playCollect();
        }

        if (colliderName.Contains("Shield")) {
            ShieldObject shieldObject = collider.GetComponent<ShieldObject>();
            shieldObject.GetMe();

            shipInstance.shildAnimated.SetActive(true);

            shieldEnabled = true;

            // Same order rule as nitro: test for a running timer first, then refill
            // shieldCurrentTime.
            if (GameManager.Instance.shieldCurrentTime == 0) {
                StartCoroutine(StartShieldTimer());
            }
            float upgradeRagio = InventoryManager.Instance.getShieldUpgradeRatio();
            GameManager.Instance.shieldTime = GameManager.DEFAULT_PROGRESS_TIME + upgradeRagio;

            StatisticsManager.Instance.includeAction("collect_shield", string.Empty, 1);

            GameManager.Instance.shieldCurrentTime = GameManager.Instance.shieldTime;

            AudioController.Instance.playCollect();            
        }

        if (colliderName.Contains("Magnet")) {
            MagnetObject magnetObject = collider.GetComponent<MagnetObject>();
            magnetObject.GetMe();
            // Same order rule as nitro and shield.
            if (GameManager.Instance.magnetCurrentTime == 0) {
                StartCoroutine(MagnetCoroutine());
            }

            float upgradeRagio = InventoryManager.Instance.getMagnetUpgradeRatio();
            GameManager.Instance.magnetTime = GameManager.DEFAULT_PROGRESS_TIME + upgradeRagio;
            GameManager.Instance.magnetCurrentTime = GameManager.Instance.magnetTime;
            StatisticsManager.Instance.includeAction("collect_magnet", string.Empty, 1);
            AudioController.Instance.playCollect();

            if (!magnetParticleSystem.gameObject.activeSelf) {
                magnetParticleSystem.gameObject.SetActive(true);
            }

            magnetParticleSystem.Play();
        }

        if (colliderName.Contains("DailyGood")) {
            DailyObject dailyObject = collider.GetComponent<DailyObject>();
            dailyObject.GetMe();
            GameManager.Instance.CollectDailyItem();
            AudioController.Instance.playCollect();
        }
    }

    private IEnumerator hideRepairAnimation() {
        yield return new WaitForSeconds(2f);
        repairEffect.SetActive(false);
    }

    /// <summary>
    /// Each tick starts a fresh coroutine instead of looping. While paused, it reschedules without
    /// subtracting, so paused time does not count. Example: 1.0 becomes 0.75, then 0.5, then 0.25,
    /// then 0; at 0 the value is not above zero, so it is set to 0 and the chain stops. If lose has
    /// already zeroed the time, the next tick gives -0.25, which is reset to 0 and ends the chain.
    /// </summary>
    private IEnumerator MagnetCoroutine() {
        yield return new WaitForSeconds(0.25f);

        if (GameManager.Instance.isPaused) {
            StartCoroutine(MagnetCoroutine());
            yield break;
        }

        GameManager.Instance.magnetCurrentTime -= 0.25f;
        if (GameManager.Instance.magnetCurrentTime > 0) {
            StartCoroutine(MagnetCoroutine());
        } else {
            GameManager.Instance.magnetCurrentTime = 0;
        }
    }

    private IEnumerator NitroCoroutine() {
        yield return new WaitForSeconds(0.25f);

        if (GameManager.Instance.isPaused) {
            StartCoroutine(NitroCoroutine());
            yield break;
        }

        GameManager.Instance.nitroCurrentTime -= 0.25f;
        if (GameManager.Instance.nitroCurrentTime > 0) {
            StartCoroutine(NitroCoroutine());
        } else {
            // The end branch undoes the nitro pickup's spawning stop and its visual effect; the
            // police flag is not restored here.
            GameManager.Instance.nitroCurrentTime = 0;

            CargoSpawner.Instance.StopSpawning = false;
            shipInstance.disActivateNitro();
        }
    }

    private IEnumerator StartShieldTimer() {
        yield return new WaitForSeconds(0.25f);

        if (GameManager.Instance.isPaused) {
            StartCoroutine(StartShieldTimer());
            yield break;
        }

        GameManager.Instance.shieldCurrentTime -= 0.25f;
        if (GameManager.Instance.shieldCurrentTime > 0) {
            StartCoroutine(StartShieldTimer());
        } else {
            // Along with the current time, the end of the shield also resets shieldTime and
            // shieldEnabled, and hides the shield model.
            GameManager.Instance.shieldCurrentTime = 0;

            shipInstance.shildAnimated.SetActive(false);
            shieldEnabled = false;
            GameManager.Instance.shieldTime = 0.0f;
        }
    }

    /// <summary>
    /// Set by setShipInstance from TaxiController.Start; hide, show and the nitro, shield and
    /// magnet pickups use it without a null check.
    /// </summary>
    private ShipInstance shipInstance;

    void OnTriggerEnter(Collider collider) {
        // проверить имя врезанного
        if (collider.name == "police") {
            // Police is matched by exact name and returns before the shield check, so a shield
            // does not stop police bumps.
            collideWithPolice(collider.gameObject);
            AudioController.Instance.playCollide();
            return;
        }

        // если это монетка-карго -> собрать
        if (collider.gameObject.layer == LayerMask.NameToLayer("Goods")) {
            // Goods are collected whatever the shield state.
            getItem(collider.name, collider.gameObject);
            
        }
        else {
            // если есть щит -> игнор
            if (shieldEnabled) {
                return;
            }

            string targetName = collider.gameObject.name;

            bool willCollideTarget = false;
            Vector3 fwd = transform.TransformDirection(Vector3.forward);
            RaycastHit hit;

            Vector3 soucePosition = transform.position;
            soucePosition.z = soucePosition.z + 1;

            // A longer ray from the same offset start separates a head-on hit (something ahead
            // within 1.2) from a side contact. Any hit counts, not only the collider that
            // triggered this call.
            if (Physics.Raycast(soucePosition, fwd, out hit, 1.2f)) {
                willCollideTarget = true;
            }

            // если ВРЕЗАЛ(!!!) -> дамага + пип
            if (willCollideTarget) {
                if (targetName.Contains("cargo")) {
                    // Cargo is destroyed before lose in both fatal branches.
                    Destroy(collider.gameObject);
                }

                lose(collider.transform);
            }
            // если ЗАЕХАЛ НА -> огонь + пип + вызов копов
            else {
                if (IsIBurning) {
                    // взрыв + поражение
                    if (targetName.Contains("cargo")) {
                        Destroy(collider.gameObject);
                    }

                    lose(collider.transform);
                }
                else {
                    // пип + визуал + вызов копов
                    AudioController.Instance.playCollide();

                    if (targetName.Contains("cargo")) {
                        MoveCargoBackward moveCargoBackward = collider.gameObject.GetComponent<MoveCargoBackward>();
                        // The stop lasts 2.2 divided by the cargo's speed; for example, Speed 4
                        // gives 0.55 s. Only cargo hits call the police.
                        TaxiController.Instance.StopMoving(true, 2.2f / moveCargoBackward.Speed);

                        StatisticsManager.Instance.includeAction("collide_cargo", moveCargoBackward.cargoType, 1);

                        PoliceController.Instance.callThePolice();
                    }
                    else {
                        // Non-cargo obstacles give a fixed 0.7 s stop and do not call the police.
                        TaxiController.Instance.StopMoving(true, 0.7f);
                    }

                    IsIBurning = true;

                    StartCoroutine(shakeCamera());
                }
            }
        }
    }

    private void lose(Transform colliderTransform) {
        // Setting shieldEnabled makes OnTriggerEnter ignore obstacles until SaveMe's grace period
        // ends.
        shieldEnabled = true;

        shipExplosion.SetActive(true);
        StartCoroutine(destroyBang());

        TaxiController.Instance.ship.SetActive(false);
        GameManager.Instance.isPreLoseGame = true;
        TaxiController.Instance.StopMoving(true);
        IsIBurning = false;
        // The window argument is "building" only when the obstacle has a parent whose name
        // contains "preset".
        if (colliderTransform.parent != null && colliderTransform.parent.name.Contains("preset")) {
            WindowManager.Instance.openWindow("SOSWindowController", "building");
        }
        else {
            WindowManager.Instance.openWindow("SOSWindowController", "nonBuilding");
        }

        // Zeroing the times makes each running countdown stop on its next tick, as traced in
        // MagnetCoroutine.
        GameManager.Instance.nitroCurrentTime = 0;
        GameManager.Instance.magnetCurrentTime = 0;
        GameManager.Instance.shieldCurrentTime = 0;
        AudioController.Instance.playExplosion();

        PoliceController.Instance.PoliceEnabled = false;
    }

    /// <summary>
    /// The ship reappears at once, but obstacles stay ignored for one more second through
    /// StartAfterSaveTimer.
    /// </summary>
    public void SaveMe() {
        StartCoroutine(StartAfterSaveTimer());
        TaxiController.Instance.ship.SetActive(true);
    }

    private IEnumerator StartAfterSaveTimer() {
        yield return new WaitForSeconds(1f);

        shieldEnabled = false;
    }

    private Vector3 cameraDefoltPosition;

    private bool isShaking = false;
    IEnumerator shakeCamera() {
        // The position is saved at the start of each shake and restored after 0.3 s of jitter from
        // Update.
        cameraDefoltPosition = shakingCamera.transform.position;

        isShaking = true;

        yield return new WaitForSeconds(0.3f);

        isShaking = false;

        shakingCamera.transform.position = cameraDefoltPosition;

    }

    IEnumerator destroyBang() {
        yield return new WaitForSeconds(0.5f);
        // The check skips the deactivation if the explosion object no longer exists after the
        // delay.
        if (shipExplosion) {
            shipExplosion.gameObject.SetActive(false);
        }
    }

    private void collideWithPolice(GameObject policeGO) {
        int shipSlot = RailsManager.Instance.getRailsId(transform.position);
        int policeSlot = RailsManager.Instance.getRailsId(policeGO.transform.position);

        TaxiController taxiController = GetComponent<TaxiController>();

        // When exactly one of the two returns -1 from getRailsId, the other is pushed in its own
        // last direction; if that move returns false, the one that returned -1 is moved the
        // opposite way.
        if(shipSlot == -1 && policeSlot != -1) {
            string newDirection = taxiController.lastDirection;
            PoliceController police = policeGO.GetComponent<PoliceController>();
            // если не удалось сдвинуть полицию в направлении отбрасывания
            if (!police.changeSlot(newDirection, true, true)) {
                taxiController.changeSlot(RailsManager.Instance.getNegativeDirection(newDirection));
            }
        }
        else if(shipSlot != -1 && policeSlot == -1) {
            PoliceController police = policeGO.GetComponent<PoliceController>();
            string newDirection = police.lastDirection;
            if (!taxiController.changeSlot(newDirection, true)) {
                police.changeSlot(RailsManager.Instance.getNegativeDirection(newDirection));
            }
        }
        else {
            // двигаем корабль
            taxiController.changeSlot(RailsManager.Instance.getNegativeDirection(taxiController.lastDirection));
            // двигаем полицию
            PoliceController police = policeGO.GetComponent<PoliceController>();
            // If both or neither return -1, both move opposite the taxi's last direction.
            police.changeSlot(RailsManager.Instance.getNegativeDirection(taxiController.lastDirection), false, true);
        }

        taxiController.inCollide = true;
    }

    public void OnTriggerExit(Collider collider) {
        TaxiController taxiController = GetComponent<TaxiController>();
        // Any trigger exit clears inCollide, whichever collider left.
        taxiController.inCollide = false;
    }

    public void setShipInstance(ShipInstance shipValue) {
        shipInstance = shipValue;
    }
}
