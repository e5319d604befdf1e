using System;
using UnityEngine;

// Does the engine's part: chooses the mode as the start screen's buttons do, builds MainLevel and
// drives the Player down the track at 10 units a second for 30 s of game time, then presses Escape.
// Pass "vr" for VR mode, where the player looks down to press the gas and up to brake.
bool vr = args.Length > 0 && args[0] == "vr";
var screen = new GameObject("StartScreen").AddComponent<StartScreenManager>();
if (vr) screen.StartVRMode(); else screen.StartSimpleMode();
Cardboard.SDK.VRModeEnabled = vr;
var level = new MainLevel();
var p = level.playerPower;
var bar = (vr ? p.vrPBar : p.simplePBar).GetComponent<ProgressBar.ProgressBarBehaviour>();
Transform ai = level.aiCar.transform;
const float dt = 0.02f;
Console.WriteLine($"MainLevel in {(vr ? "VR" : "simple")} mode");
for (int frame = 1; !Application.QuitAsked; frame++)
{
    level.player.transform.position = new Vector3(0, 0, 10 * Time.time);
    // The car controller's part for the AI car: it drives on while it has gas.
    ai.position += Vector3.forward * (8 * dt * ai.GetComponent<RCCCarControllerV2>().gasInput);
    if (vr) level.vrHead.transform.eulerAngles = new Vector3(Time.time % 10 < 8 ? 20 : -20, 0, 0);
    else level.gas.pressing = true;
    if (Time.time >= 30) Input.Press(KeyCode.Escape);
    Engine.Frame(dt);
    if (p.blast.isPlaying)
    {
        Console.WriteLine($"{Time.time,5:F2} s  wreck at {p.blast.transform.position}: AICar put back at {ai.position}");
        p.blast.Stop();
    }
    if (frame % 50 == 0)
        Console.WriteLine($"{Time.time,5:F2} s  Player {level.player.transform.position}  power "
            + (p.missile.activeSelf ? "missile" : p.isSafe ? "shield" : p.gun.activeSelf ? "gun" : p.laser.activeSelf ? "laser" : "none")
            + $"  bar {(bar.gameObject.activeSelf ? bar.Value.ToString("F0") : "-")}"
            + $"  bullets out {GameObject.FindGameObjectsWithTag("PlayerBullet").Length}"
            + $"  pedal {(level.gas.pressing ? "gas" : level.brake.pressing ? "brake" : "none")}  AICar {ai.position}");
}
