/*
 * Draws one crosshair texture at a fixed 50-pixel size twice on each GUI pass, once near a quarter
 * and once near three quarters of the screen width, while the visibility flag is set. Start
 * publishes the component through the static instance.
 */
using UnityEngine;

public class DrawCrossHair : MonoBehaviour
{
    /// <summary>
    /// Stays null until this component's Start has run.
    /// </summary>
    public static DrawCrossHair instance;

    public Texture2D texture2D;                // Declares an instance of a 'Texture2d' (texture)

    private bool _isCrosshairVisible = true;

    public bool IsCrosshairVisible
    {
        get { return _isCrosshairVisible; }
        set { _isCrosshairVisible = value; }
    }


    void Start()
    {
        // initializes Crosshair by setting attribute the DrawCrossHair object 'instance'
        instance = this;
    }



    void OnGUI()
    {
        if (_isCrosshairVisible == true) { 
            // Screen sizes are ints, so this is integer division. On a 1920x1080 screen, xMin is
            // 480 - 25 = 455 and yMin is 540 - 25 = 515.
            float xMin = Screen.width / 4 - 50 / 2;
            float yMin = Screen.height / 2 - 50 / 2;
            GUI.DrawTexture(new Rect(xMin, yMin, 50, 50), texture2D);
            float xRight = Screen.width / 2 + Screen.width / 4;
            float yRight = Screen.height / 2 - 50 / 2;
            GUI.DrawTexture(new Rect(xRight, yRight, 50, 50), texture2D);
        }
    }
}
