/*
 * Respawns a car on a waypoint near this object through a static instance.
 */
using UnityEngine;

public class SetPlayerPos : MonoBehaviour {
    
    RCCAIWaypointsContainer waypointsContainer;
    public static SetPlayerPos instance;

    private void Awake()
    {
        instance = this;
    }

    void Start () {
        waypointsContainer = FindObjectOfType<RCCAIWaypointsContainer>();
    }
	
	void Update () {
		
	}

    /// <summary>
    /// Moves the car to the first waypoint within 20 units of this object, not of the car. Only the
    /// Player takes the waypoint's rotation. It then reactivates the car and holds the RCC UI
    /// pressing flag for 1 second. If no waypoint is that close, the car stays as it was.
    /// </summary>
    public void SetPlayer(Transform trans) {
        if (waypointsContainer) {
            foreach (Transform point in waypointsContainer.waypoints) {
                if (Vector3.Distance(point.position, transform.position) < 20f) {
                    trans.position = point.position;
                    if (trans.name == "Player")
                    {
                        trans.eulerAngles = point.eulerAngles;
                    }
                    trans.gameObject.SetActive(true);
                    trans.gameObject.GetComponent<RCCCarControllerV2>().changingGear = false;

                    RCCUIController.instance.pressing = true;
                    Invoke("Disable", 1);
                    break;
                }
            }
        }
    }

    private void Disable()
    {
        RCCUIController.instance.pressing = false;
    }

    void SetMeshRenderer(GameObject obj, bool v) {
        MeshRenderer[] meshRen = obj.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mr in meshRen) {
            mr.enabled = false;
        }
    }
}
