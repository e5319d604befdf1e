/*
 * Caches the object's BoxCollider at Start; its FixedUpdate is empty.
 */
using UnityEngine;

public class empt : MonoBehaviour
{

    private BoxCollider boxCollider;
    void Start()
    {

        boxCollider = GetComponent<BoxCollider>();

    }

    void FixedUpdate()
    {

        
    }

}
