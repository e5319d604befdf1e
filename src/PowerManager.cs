/*
 * Gives a car timed power-ups that it picks up by trigger contact: a gun, a laser, a shield, a
 * missile, and coins that extend the power already running. OnTriggerEnter switches off the other
 * powers, hides the pickup it took and uses a name-based Invoke to schedule an Enable method that
 * shows the pickup again after 10 seconds and shrinks the weapon away. For the player car, a
 * progress bar chosen in Start from the saved mode counts those 10 seconds down. While the shield
 * is up, touching a MissileTarget calls Wreck, which resets AI cars at once but has SetPlayerPos
 * respawn the player after 1.5 seconds.
 */
using ProgressBar;
using UnityEngine;

public class PowerManager : MonoBehaviour {
    /// <summary>
    /// The last object this car touched, shared by every branch of OnTriggerEnter.
    /// </summary>
    private GameObject collidedObj;
    public GameObject gun;
    public GameObject laser;
    public GameObject missile;
    public GameObject missilePower;
    /// <summary>
    /// gunPower, laserPower and safePower hold the pickup that is currently taken, so it can be
    /// shown again when its timer ends or when another pickup of the same kind replaces it.
    /// </summary>
    private GameObject gunPower;
    private GameObject laserPower;
    private GameObject coinPower;
    public Renderer missileRD;
    public BoxCollider missileCol;
    public GameObject safePower;
    public bool isPlayer;
    private bool isBulletFiring;
    private bool isLaserFiring;
    public GameObject simplePBar;
    public GameObject vrPBar;
    private GameObject progressbar;
    private ProgressBarBehaviour barBehaviour;
    public bool isSafe;
    public ParticleSystem blast;
    public GameObject shield;
    public Transform firingPoint;
    public bool isMissileFired;
    /// <summary>
    /// Handle of the running bar countdown, stopped before a new one starts so that two countdowns
    /// never drive the bar at once.
    /// </summary>
    private Coroutine countdown;

    void Start () {
        if (isPlayer)
        {
            
            // StartScreenManager saves the mode; VR mode uses the VR bar and Simple mode uses the
            // flat one.
            if (PlayerPrefs.HasKey("Mode"))
            {
                int mode = PlayerPrefs.GetInt("Mode", 0);
                if (mode == (int)eModes.VR)
                {
                    progressbar = vrPBar;
                }
                else if (mode == (int)eModes.Simple)
                {
                    progressbar = simplePBar;
                }
            }
            barBehaviour = progressbar.GetComponent<ProgressBarBehaviour>();
        }
    }

    void Update () {
        // Set when a pickup replaces a held missile, so EnableMissilePower is scheduled with zero
        // delay; the field is public, so other code can set it too.
        if (isMissileFired)
        {
            isMissileFired = false;
            Invoke("EnableMissilePower", 0);
        }
    }

    void OnTriggerEnter(Collider collision) {
        collidedObj = collision.gameObject;

        // Only children of an object tagged Power count as pickups; any other contact falls
        // through to the shield check at the end.
        if (collidedObj.transform.parent && collidedObj.transform.parent.tag == "Power") {
            if (isPlayer) {
                // Every pickup restarts the bar, so the old countdown is stopped first.
                if (countdown != null) {
                    StopCoroutine(countdown);
                }

                // The player car ignores a coin when no power is running: the coin stays in place
                // and nothing below runs.
                if (collidedObj.tag == "coin" && !isBulletFiring && !isLaserFiring && !isSafe) {
                    return;
                }

                // The missile has no timer, so it gets no bar; every other pickup, including a
                // coin that extends a power, refills the bar to 100 and counts down 10 seconds.
                if (collidedObj.name != "Missile")
                {
                    progressbar.SetActive(true);
                    barBehaviour.Value = 100;
                    countdown = StartCoroutine(DecreasePowerTime(10f));
                }
            }

            if (collidedObj.name == "SimpleGun") {
                // A held missile is dropped, and the flag lets Update run EnableMissilePower,
                // which shows the missile pickup again.
                if (missile.activeInHierarchy) {
                    missile.SetActive(false);
                    isMissileFired = true;
                }
                laser.SetActive(false);
                isLaserFiring = false;
                isSafe = false;
                shield.SetActive(false);
                // Taking a second gun pickup while one is held cancels the first pickup's timer
                // and puts it back at once.
                if (gunPower != null) {
                    CancelInvoke("EnableGunPower");
                    gunPower.SetActive(true);
                }
                collidedObj.SetActive(false);
                gunPower = collidedObj;
                // The gun grows from zero only when it was hidden; if it is already shown, DoScale
                // starts from its current scale.
                if (!gun.activeInHierarchy) {
                    gun.transform.localScale = Vector3.zero;
                }
                gun.SetActive(true);
                StartCoroutine(DoScale(gun.transform, Vector3.one, 1.5f));
                isBulletFiring = true;
                // After 10 seconds EnableGunPower returns the pickup and shrinks the gun away.
                Invoke("EnableGunPower", 10f);
            }
            else if (collidedObj.name == "Laser") {
                if (missile.activeInHierarchy) {
                    missile.SetActive(false);
                    isMissileFired = true;
                }
                gun.SetActive(false);
                isSafe = false;
                isBulletFiring = false;
                shield.SetActive(false);
                // Follows the same replacement rule as the gun branch, for a second laser pickup.
                if (laserPower != null) {
                    CancelInvoke("EnableLaserPower");
                    laserPower.SetActive(true);
                }
                collidedObj.SetActive(false);
                laserPower = collidedObj;
                if (!laser.activeInHierarchy) {
                    laser.transform.localScale = Vector3.zero;
                }
                laser.SetActive(true);
                StartCoroutine(DoScale(laser.transform, Vector3.one, 1.5f));
                isLaserFiring = true;
                Invoke("EnableLaserPower", 10f);
            }
            else if (collidedObj.name == "Safe") {
                if (missile.activeInHierarchy) {
                    isMissileFired = true;
                    missile.SetActive(false);
                }
                laser.SetActive(false);
                gun.SetActive(false);
                isBulletFiring = false;
                isLaserFiring = false;
                shield.SetActive(true);
                if (safePower != null) {
                    CancelInvoke("EnableSafePower");
                    safePower.SetActive(true);
                }
                collidedObj.SetActive(false);
                isSafe = true;
                safePower = collidedObj;
                Invoke("EnableSafePower", 10f);
            }
            else if (collidedObj.name == "Missile") {
                if (isPlayer) {
                    progressbar.SetActive(false);
                }
                // Hides the pickup held in missilePower, not the touched object, and clears every
                // other power.
                missilePower.SetActive(false);
                gun.SetActive(false);
                laser.SetActive(false);
                shield.SetActive(false);
                isBulletFiring = false;
                isLaserFiring = false;
                isSafe = false;
                missile.transform.localScale = Vector3.zero;
                missile.SetActive(true);
                StartCoroutine(DoScale(missile.transform, Vector3.one, 1.5f));
                // The missile grows for 1.5 seconds and is then handed to MissileManager, unless
                // EnableMissilePower cancels the handover first.
                Invoke("SetFiringObjectForMissile", 1.5f);
            }
            else if (collidedObj.tag == "coin") {
                coinPower = collidedObj;
                // With a power running, the coin is taken and that power's timer restarts; a gun
                // with 3 seconds left, for example, gets a full 10 again.
                if (isBulletFiring || isLaserFiring || isSafe) {
                    collidedObj.SetActive(false);
                }
                if (isBulletFiring) {
                    CancelInvoke("EnableGunPower");
                    Invoke("EnableGunPower", 10f);
                }
                else if (isLaserFiring) {
                    CancelInvoke("EnableLaserPower");
                    Invoke("EnableLaserPower", 10f);
                }
                else if (isSafe) {
                    CancelInvoke("EnableSafePower");
                    Invoke("EnableSafePower", 10f);
                }
                // The coin is shown again 5 seconds later, whether or not it was taken.
                StartCoroutine(EnableCoin(collidedObj));
            }
        }

        // Runs for any trigger contact, not only for pickups.
        if (isSafe && collidedObj.tag == "MissileTarget") {
            Wreck(collidedObj);
        }
    }

    /// <summary>
    /// Blasts a car that a shield touched or a missile hit, and puts it back.
    /// </summary>
    public void Wreck(GameObject collidedObj) {
        blast.transform.position = collidedObj.transform.position;
        blast.Play();
        collidedObj.SetActive(false);
        // AI cars go straight back to the pose that StartPos recorded and drive off at full gas.
        if (collidedObj.name != "Player")
        {
            collidedObj.transform.position = collidedObj.GetComponent<StartPos>().startPos;
            collidedObj.transform.eulerAngles = collidedObj.GetComponent<StartPos>().startEuler;
            collidedObj.SetActive(true);
            collidedObj.transform.GetComponent<RCCCarControllerV2>().gasInput = 1;
            collidedObj.transform.GetComponent<RCCCarControllerV2>().changingGear = false;
        }
        else if (collidedObj.name == "Player")
        {
            // The player stays hidden for 1.5 seconds, then EnablePlayer respawns it on a nearby
            // waypoint.
            collidedObj.SetActive(false);
            wreckedPlayer = collidedObj;
            Invoke("EnablePlayer", 1.5f);
        }
    }

    /// <summary>
    /// Called 1.5 seconds after a missile pickup, when the missile has finished growing.
    /// </summary>
    private void SetFiringObjectForMissile()
    {
        MissileManager.firingObject = this.gameObject;
        MissileManager.firingPoint = firingPoint;
        MissileManager.instance.InitializeValue();
    }

    /// <summary>
    /// Holds the player car between Wreck and EnablePlayer.
    /// </summary>
    GameObject wreckedPlayer;

    private void EnablePlayer() {
        print("Player enable");
        SetPlayerPos.instance.SetPlayer(wreckedPlayer.transform);
    }
    #region Animations
    /// <summary>
    /// Eases the scale toward endScale over about t seconds: timer grows by deltaTime/t, so 1.5
    /// seconds at 60 fps takes about 90 frames. Because each Lerp starts from the current scale
    /// with a rising fraction, the change speeds up near the end, and the last pass, with timer
    /// above 1, lands exactly on endScale since Lerp clamps its fraction.
    /// </summary>
    private System.Collections.IEnumerator DoScale(Transform trans, Vector3 endScale, float t) {
        float timer = 0;
        while (timer <= 1f) {
            timer += Time.deltaTime / t;
            trans.localScale = Vector3.Lerp(trans.localScale, endScale, timer);
            yield return new WaitForEndOfFrame();
        }
        // Shrinking to zero also deactivates the object, which is how the weapons are put away.
        if (endScale == Vector3.zero) {
            trans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Counts the bar down from 100 to 0 over time seconds; with 10, each frame removes deltaTime
    /// times 0.1 of the counter, about 0.17 points at 60 fps. The last value can dip just below 0
    /// before the bar is hidden.
    /// </summary>
    private System.Collections.IEnumerator DecreasePowerTime(float time) {
        float counter = 1;
        var divider = 1.0f / time;
        while (counter > 0) {
            counter -= Time.deltaTime * divider;
            barBehaviour.Value = counter * 100f;
            yield return new WaitForEndOfFrame();
        }
        progressbar.SetActive(false);
    }
    #endregion

    private void EnableGunPower() {
        gunPower.SetActive(true);
        gunPower = null;
        isBulletFiring = false;
        // StartCoroutine cannot run on an inactive object, so a hidden car skips the shrink.
        if (gameObject.activeInHierarchy) {
            StartCoroutine(DoScale(gun.transform, Vector3.zero, 0.5f));
        }
    }

    private void EnableLaserPower() {
        laserPower.SetActive(true);
        laserPower = null;
        isLaserFiring = false;
        if (gameObject.activeInHierarchy) {
            StartCoroutine(DoScale(laser.transform, Vector3.zero, 0.5f));
        }
    }

    /// <summary>
    /// Shows a coin again after 5 seconds.
    /// </summary>
    private System.Collections.IEnumerator EnableCoin(GameObject obj) {
        yield return new WaitForSeconds(5);
        obj.SetActive(true);
    }
    
    /// <summary>
    /// Ends the shield and shows its pickup again; safePower keeps its reference.
    /// </summary>
    private void EnableSafePower() {
        isSafe = false;
        safePower.SetActive(true);
        shield.SetActive(false);
    }
    
    /// <summary>
    /// Stops all coroutines, including bar countdowns and pending coin returns, and clears every
    /// weapon and flag, so the car comes back with no power.
    /// </summary>
    private void OnDisable() {
        StopAllCoroutines();
        gun.SetActive(false);
        laser.SetActive(false);
        shield.SetActive(false);
        missile.SetActive(false);
        isSafe = false;
        isBulletFiring = false;
        isLaserFiring = false;
        isMissileFired = false;
        // progressbar is set only on the player car.
        if (progressbar != null)
        {
            progressbar.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the missile pickup again and shrinks the missile away.
    /// </summary>
    private void EnableMissilePower() {
        missilePower.SetActive(true);
        // A dropped missile is not fired. Makes the car a target again so shields can wreck it.
        CancelInvoke("SetFiringObjectForMissile");
        gameObject.tag = "MissileTarget";
        if (gameObject.activeInHierarchy) {
            missile.SetActive(false);
            StartCoroutine(DoScale(missile.transform, Vector3.zero, 0.5f));
        }
    }

    void SetMeshRenderer(GameObject obj, bool v) {
        MeshRenderer[] meshRen = obj.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mr in meshRen) {
            mr.enabled = false;
        }
    }
}
