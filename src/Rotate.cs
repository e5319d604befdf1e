/*
 * Turns the object about the world up axis by a fixed step each frame, so its speed follows the
 * frame rate.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

    void Start() {

    }

    void Update() {
        transform.RotateAround(Vector3.up, 0.05f);
    }
}
