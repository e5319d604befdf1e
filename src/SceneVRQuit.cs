using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneVRQuit : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
		// Index 0 is the first scene in the build settings.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			SceneManager.LoadScene(0);
		}
	}
}
