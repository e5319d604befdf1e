using UnityEngine;

/// <summary>
/// Fires the missile of the car that took the Missile pickup at the nearest other MissileTarget,
/// and wrecks it on arrival as a shielded car would.
/// </summary>
public class MissileManager : MonoBehaviour {
    public static MissileManager instance;
    public static GameObject firingObject;
    public static Transform firingPoint;
    public GameObject missile;
    public float speed = 50f;
    private GameObject target;

    void Awake() {
        instance = this;
    }

    public void InitializeValue() {
        // The firing car is no target; PowerManager.EnableMissilePower tags it again.
        firingObject.tag = "Untagged";
        target = null;
        float nearest = float.MaxValue;
        foreach (GameObject car in GameObject.FindGameObjectsWithTag("MissileTarget")) {
            float distance = Vector3.Distance(car.transform.position, firingPoint.position);
            if (distance < nearest) {
                nearest = distance;
                target = car;
            }
        }
        // With no target nothing is fired, and the car keeps its missile.
        if (target == null) return;
        missile.transform.position = firingPoint.position;
        missile.SetActive(true);
        firingObject.GetComponent<PowerManager>().isMissileFired = true;
    }

    void Update() {
        if (target == null || !missile.activeInHierarchy) return;
        missile.transform.position = Vector3.MoveTowards(missile.transform.position, target.transform.position, speed * Time.deltaTime);
        if (missile.transform.position == target.transform.position) {
            missile.SetActive(false);
            firingObject.GetComponent<PowerManager>().Wreck(target);
            target = null;
        }
    }
}
