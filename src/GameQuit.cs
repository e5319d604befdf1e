using UnityEngine;

public class GameQuit : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Application.Quit does nothing inside the Unity editor.
		if(Input.GetKeyDown(KeyCode.Escape))
        {
            print("GameQuit");
            Application.Quit();
        }
	}
}
