using UnityEngine;

public class empt : MonoBehaviour
{

    private BoxCollider collidert;
    void Start()
    {

        // Caches the BoxCollider on this object; null when none is attached.
        collidert = GetComponent<BoxCollider>();

    }

    void FixedUpdate()
    {

        
    }

}
