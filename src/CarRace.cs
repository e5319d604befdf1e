/*
 * Drives a car's gas and brake from head pitch in Cardboard VR mode. Start takes the head from the
 * main camera's StereoController and hides two instruction objects after two seconds. Each frame,
 * pitch from 300 to 360 presses the brake, and pitch above 0 up to 100 presses the gas.
 */
using UnityEngine; 
using System.Collections;
using UnityEngine.UI;



public class CarRace : MonoBehaviour
{
    public static CarRace instance; 
    CardboardHead head;
    public GameObject gas;
    public GameObject brake;
    public RCCCarControllerV2 con;
    private const int RIGHT_ANGLE_UP = 300;
    private const int RIGHT_ANGLE_DOWN = 100;
    public Text txt;
    public Transform sofie;
    public GameObject im1;
    public GameObject im2;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        head = Camera.main.GetComponent<StereoController>().Head;
        print(head.name);
        StartCoroutine("DeActiveInstruction");
    }

    IEnumerator DeActiveInstruction()
    {
        yield return new WaitForSeconds(2f);
        
        im1.SetActive(false);
        im2.SetActive(false);
    }

    void Update()
    {
       
        if (Cardboard.SDK.VRModeEnabled)
        {
            
            float x = head.transform.eulerAngles.x;

            // Euler x lies in [0, 360). For example, 320 brakes and 45 accelerates, while 0 or 150
            // matches neither band, so whichever pedal was last pressed stays pressed.
            if(x <= 360 && x >= RIGHT_ANGLE_UP)
            {
                brake.GetComponent<RCCUIController>().pressing = true;
                gas.GetComponent<RCCUIController>().pressing = false;
            }

            else if(x > 0 && x <= RIGHT_ANGLE_DOWN)
            {
                gas.GetComponent<RCCUIController>().pressing = true;
                brake.GetComponent<RCCUIController>().pressing = false;
            }


        }
    }
}
