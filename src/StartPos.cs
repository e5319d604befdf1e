/*
 * Records the object's starting pose, which Wreck uses to reset a car.
 */
using UnityEngine;

public class StartPos : MonoBehaviour
{
    public Vector3 startPos;
    public Vector3 startEuler;
    void Start()
    {
        startPos = transform.position;
        startEuler = transform.eulerAngles;
    }
}
