// Replaces the bought car controller asset, which is not here: only the members the game's scripts
// call, written from those callers. It drives no car; the host moves the cars.
using System.Collections.Generic;
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public float gasInput;
    public bool changingGear;
}

/// <summary>A pedal button; the last one to wake is the instance.</summary>
public class RCCUIController : MonoBehaviour
{
    public static RCCUIController instance;
    public bool pressing;

    void Awake()
    {
        instance = this;
    }
}

public class RCCAIWaypointsContainer : MonoBehaviour
{
    public List<Transform> waypoints = new List<Transform>();
}
