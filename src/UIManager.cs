/*
 * Drives a gaze-dwell menu. Pointer enter and exit callbacks set and clear one flag per button,
 * and Update adds frame time to that button's timer while its flag is set. Once the timer passes
 * its limit, a coroutine waits half a second and then loads the main level, shows or hides the
 * confirm panel, or quits. OnEnable uses the saved mode to choose whether gaze input is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    public GameObject panel_Confirm;
    public GameObject EventSystem;

    /// <summary>
    /// Dwell flags and timers come in pairs, one per button: Start, Exit, No and Yes. Each timer
    /// counts seconds of continuous gaze.
    /// </summary>
    bool isEnter;
    bool isExit;
    bool isNo;
    bool isYes;
    float StartTime;
    float ExitTime;
    float NoTime;
    float YesTime;
    void OnEnable()
    {
        // VR mode turns gaze input on and simple mode turns it off. A missing key or any
        // other value leaves it unchanged.
        if (PlayerPrefs.HasKey("Mode"))
        {
           int mode= PlayerPrefs.GetInt("Mode", 0);
           if (mode == (int)eModes.VR)
            {
                if (EventSystem!= null)
                {
                    EventSystem.GetComponent<GazeInputModule>().enabled = true;
                }
            }
            if(mode == (int)eModes.Simple)
            {
                if (EventSystem != null)
                {
                    EventSystem.GetComponent<GazeInputModule>().enabled = false;
                }
            }
        }
    }
    /// <summary>
    /// Enter handlers only raise the flag, and Update does the timing.
    /// </summary>
    public void OnStartButtonEnterClicked()
    {
        isEnter = true;
    }
    /// <summary>
    /// Leaving a button clears its flag and timer and stops its coroutine by the same name it was
    /// started with. Looking away during the half-second delay therefore cancels the action.
    /// </summary>
    public void OnStartButtonExitClicked()
    {
        isEnter = false;
        StartTime = 0.0f;
        StopCoroutine("ButtonEvent");
    }
    public void OnExitButtonEnterClicked()
    {
        isExit = true;
    }
    public void OnExitButtonExitClicked()
    {
        isExit = false;
        ExitTime = 0.0f;
        StopCoroutine("ButtonExitEvent");
    }
    public void OnNoButtonEnterClicked()
    {
        isNo = true;
    }
    public void OnNoButtonExitClicked()
    {
        isNo = false;
        NoTime = 0.0f;
        StopCoroutine("NoEvent");
    }
    public void OnYesButtonEnterClicked()
    {
        isYes = true;
    }
    public void OnYesButtonExitClicked()
    {
        isYes = false;
        YesTime = 0.0f;
        StopCoroutine("YesEvent");
    }
    // Update is called once per frame
    void Update()
    {
        // Start needs 3 seconds of dwell and the others 1.5. At 60 fps (deltaTime about 0.0167),
        // Start fires after roughly 180 frames. The timer then resets, so staying on the button
        // fires again each interval. The return skips the remaining checks for that frame.
        if (isEnter == true)
        {
            StartTime += Time.deltaTime;
            if(StartTime>3.0f){
                StartCoroutine("ButtonEvent");
                StartTime = 0.0f;
                return;
            }
        }
        if (isExit == true)
        {
            ExitTime += Time.deltaTime;
            if(ExitTime>1.5f){
                StartCoroutine("ButtonExitEvent");
                ExitTime = 0.0f;
                return;
            }
        }
        if(isNo==true)
        {
            NoTime += Time.deltaTime;
            if (NoTime > 1.5f)
            {
                StartCoroutine("NoEvent");
                NoTime = 0.0f;
                return;
            }
        }
        if(isYes==true)
        {
            YesTime += Time.deltaTime;
            if (YesTime > 1.5f)
            {
                StartCoroutine("YesEvent");
                YesTime = 0.0f;
                return;
            }
        }
    }
    /// <summary>
    /// Each coroutine waits half a second before acting.
    /// </summary>
    IEnumerator ButtonExitEvent()
    {
        yield return new WaitForSeconds(.5f);
        panel_Confirm.SetActive(true);
    }
    IEnumerator ButtonEvent()
    {
        yield return new WaitForSeconds(.5f);
        SceneManager.LoadScene("MainLevel");
    }
    IEnumerator NoEvent()
    {
        yield return new WaitForSeconds(.5f);
        panel_Confirm.SetActive(false);
    }
    IEnumerator YesEvent()
    {
        yield return new WaitForSeconds(.5f);
        Application.Quit();
    }
    /// <summary>
    /// These click handlers act at once, without dwell. No loads the scene at build index 0.
    /// </summary>
    public void OnYesButtonClicked()
    {
        Application.Quit();
    }

    public void OnNoButtonClicked()
    {
        SceneManager.LoadScene(0);
        
    }
}
