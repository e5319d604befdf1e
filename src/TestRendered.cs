using UnityEngine;

public class TestRendered : MonoBehaviour {

    BoxCollider boxCollider;
    // Use this for initialization
    void Start () {
        boxCollider = GetComponent<BoxCollider>();
    }
	
	// Update is called once per frame
	void Update () {
		// Logs every frame whether the box collider is seen by the main camera.
		if(boxCollider.IsVisibleFrom(Camera.main))
        {
            Debug.Log("Visible");
        } else
        {
            Debug.Log("Not visible");
        }
	}
}
