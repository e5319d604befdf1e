// Replaces the phone headset SDK, which is not here: only the members the game's scripts call,
// written from those callers. No device: the head moves only where a script or the host moves it.
using System.Linq;
using UnityEngine;

public class Cardboard
{
    public static Cardboard SDK { get; } = new Cardboard();
    public bool VRModeEnabled { get; set; }
}

/// <summary>Sits on the camera; its head is the CardboardHead under it.</summary>
public class StereoController : MonoBehaviour
{
    public CardboardHead Head => GetComponentsInChildren<CardboardHead>().FirstOrDefault();
}

public class CardboardHead : MonoBehaviour
{
    public bool trackPosition = true;
    public bool trackRotation = true;
}

/// <summary>Gaze input for the menus; the scripts only switch it on and off.</summary>
public class GazeInputModule : MonoBehaviour { }
