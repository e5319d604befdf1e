/*
 * Loads the selection scene for the chosen mode and saves that mode, which PowerManager reads to
 * pick its progress bar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartScreenManager : MonoBehaviour {

	public void StartVRMode()
    {
        SceneManager.LoadScene("SelectionSceneVR");
        PlayerPrefs.SetInt("Mode", (int)eModes.VR);
        PlayerPrefs.Save();
    }

    public void StartSimpleMode()
    {
        SceneManager.LoadScene("SelectionSceneNormal");
        PlayerPrefs.SetInt("Mode", (int)eModes.Simple);
        PlayerPrefs.Save();
    }
}
