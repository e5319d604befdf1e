/*
 * Tests the main level's pickups, powers, VR head input, respawn, crosshair, quit key and pickup
 * spin by building a MainLevel in simple mode and stepping the engine by hand. xUnit makes a new
 * instance for each test, so the constructor resets the engine, turns VR off, stores the mode and
 * builds the level before every test body. Take is the shared way to collect a pickup, and power
 * lifetimes are checked by adding up the Run and Frame times that follow it. Parallel runs are
 * switched off for the assembly because the engine, Cardboard.SDK, PlayerPrefs and the static
 * instances are shared by all tests.
 */
using System;
using ProgressBar;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs of MainLevel, built as the example builds it, in simple mode.</summary>
public class LevelTests
{
    readonly MainLevel level;
    readonly PowerManager power;

    public LevelTests()
    {
        // Clears whatever the previous test left in the shared engine, so no objects or timers
        // carry over.
        Engine.Reset();
        Cardboard.SDK.VRModeEnabled = false;
        // The mode is stored before MainLevel is constructed, so the level is built for simple
        // mode.
        PlayerPrefs.SetInt("Mode", (int)eModes.Simple);
        level = new MainLevel();
        power = level.playerPower;
        // One 0.02 s frame is stepped before each test, so the times the tests count start after
        // it.
        Engine.Frame(0.02f);
    }

    /// <summary>Drives the Player through a pickup, to 10 units past it.</summary>
    void Take(string pickup)
    {
        // Setting the Player onto the pickup and stepping a frame lets the pickup's trigger fire.
        // Moving 10 units along +z afterwards takes the Player off it again, so a later Take of
        // the same pickup is a fresh touch.
        level.player.transform.position = level.pickups[pickup].transform.position;
        Engine.Frame(0.02f);
        level.player.transform.position += Vector3.forward * 10;
    }

    [Fact]
    public void HeadTiltPressesBrakeUpAndGasDownInVRMode()
    {
        Cardboard.SDK.VRModeEnabled = true;
        // 340 brakes, 280 keeps the last pedal, 30 presses the gas.
        foreach (var (pitch, gas) in new[] { (-20f, false), (-80f, false), (30f, true), (-80f, true) })
        {
            // Unity stores euler angles in the 0–360 range, so a pitch of -20 reads back as 340
            // and -80 as 280. The last step repeats 280 after the gas step to show that 280 keeps
            // whichever pedal was pressed last.
            level.vrHead.transform.eulerAngles = new Vector3(pitch, 0, 0);
            Engine.Frame(0.02f);
            Assert.Equal(gas, level.gas.pressing);
            Assert.Equal(!gas, level.brake.pressing);
        }
        // With VR off, the same tilt that braked in VR mode no longer brakes. At 1.8 s into the
        // run the gas is pressed and Instruction1 still exists; 0.2 s later neither instruction
        // object can be found.
        Cardboard.SDK.VRModeEnabled = false;
        level.vrHead.transform.eulerAngles = new Vector3(-20, 0, 0);
        Engine.Run(1.8f);
        Assert.True(level.gas.pressing);
        Assert.NotNull(GameObject.Find("Instruction1"));
        Engine.Run(0.2f);
        Assert.Null(GameObject.Find("Instruction1"));
        Assert.Null(GameObject.Find("Instruction2"));
    }

    [Fact]
    public void HeadFollowsVRHeadAndTracksAgainAfterOneSecond()
    {
        var head = Camera.main.GetComponent<StereoController>().Head;
        level.vrHead.transform.position = new Vector3(1, 2, 3);
        level.vrHead.transform.eulerAngles = new Vector3(10, 20, 30);
        // For the first 0.9 s the head copies the VR head's pose with tracking off. By 1.1 s both
        // kinds of tracking are back on.
        Engine.Run(0.9f);
        Assert.False(head.trackPosition || head.trackRotation);
        Assert.Equal(new Vector3(1, 2, 3), head.transform.position);
        Assert.Equal(new Vector3(10, 20, 30), head.transform.eulerAngles);
        Engine.Run(0.2f);
        Assert.True(head.trackPosition && head.trackRotation);
    }

    [Fact]
    public void GunReplacesLaserForTenSecondsWithItsCountdown()
    {
        var bar = power.simplePBar.GetComponent<ProgressBarBehaviour>();
        // The laser is taken first so the gun can be seen to replace a running power.
        Take("Laser");
        Take("SimpleGun");
        Assert.True(power.gun.activeSelf);
        Assert.False(power.laser.activeSelf || level.pickups["SimpleGun"].activeSelf || power.vrPBar.activeSelf);
        // Right after pickup the countdown is near full. At 5.0 s (1.5 + 3.5) it reads 49–51, so
        // the bar runs down over about 10 s. At 9.8 s the gun and bar are still shown. By 10.2 s
        // the bar is hidden, and by 10.7 s the gun is gone.
        Assert.InRange(bar.Value, 99, 100);
        Engine.Run(1.5f);
        Assert.Equal(Vector3.one, power.gun.transform.localScale);
        Engine.Run(3.5f);
        Assert.InRange(bar.Value, 49, 51);
        Engine.Run(4.8f);
        Assert.True(power.gun.activeSelf && bar.gameObject.activeSelf);
        Engine.Run(0.4f);
        Assert.False(bar.gameObject.activeSelf);
        // The pickup is back and the gun shrinks over 0.5 s.
        Assert.True(power.gun.activeSelf && level.pickups["SimpleGun"].activeSelf);
        Engine.Run(0.5f);
        Assert.False(power.gun.activeSelf);
    }

    [Fact]
    public void CoinGivesTheRunningPowerTenMoreSecondsAndIsIgnoredWithout()
    {
        var coin = level.pickups["coin"];
        // Taking the coin while no power runs leaves the coin in place and shows no bar.
        Take("coin");
        Assert.True(coin.activeSelf);
        Assert.False(power.simplePBar.activeSelf);
        Take("Laser");
        Engine.Run(5);
        // The coin is taken 5 s into the laser. At 10.1 s the laser is still on and the coin has
        // come back, so the coin added time. At 15.6 s the laser has ended.
        Take("coin");
        Assert.False(coin.activeSelf);
        Engine.Run(5.1f);
        Assert.True(coin.activeSelf && power.laser.activeSelf);
        Engine.Run(5.5f);
        Assert.False(power.laser.activeSelf);
    }

    [Fact]
    public void ShieldWrecksCarsItTouchesAndDisablingDropsIt()
    {
        var ai = level.aiCar.transform;
        Take("SimpleGun");
        Take("Safe");
        Assert.True(power.shield.activeSelf && !power.gun.activeSelf);
        // This spot touches the Player's shield. The car gets a blast at its old position and is
        // moved to (4, 0, 30) while staying active; the missile test expects the same move.
        ai.position = new Vector3(1, 0, 210);
        Engine.Frame(0.02f);
        Assert.True(power.blast.isPlaying && level.aiCar.activeSelf);
        Assert.Equal(new Vector3(1, 0, 210), power.blast.transform.position);
        Assert.Equal(new Vector3(4, 0, 30), ai.position);

        // A second shield puts the first pickup back and runs its own 10 s.
        var second = level.pickups["second Safe"] = new GameObject("Safe");
        second.transform.parent = level.pickups["Safe"].transform.parent;
        second.transform.position = new Vector3(0, 0, 250);
        second.AddComponent<BoxCollider>().isTrigger = true;
        Engine.Run(5);
        Take("second Safe");
        Assert.True(level.pickups["Safe"].activeSelf);
        // The first shield started about 10.2 s before this check, so it is still up only because
        // the second pickup started a new 10 s.
        Engine.Run(5.2f);
        Assert.True(power.shield.activeSelf && power.isSafe);
        // Disabling the Player drops the shield, the safe flag and the bar at once, with no frame
        // stepped.
        level.player.SetActive(false);
        Assert.False(power.shield.activeSelf || power.isSafe || power.simplePBar.activeSelf);

        // A shielded AI car wrecks the Player, who comes back through SetPlayerPos after 1.5 s.
        level.player.SetActive(true);
        // These 10 s let the second shield run out before the AI car takes the Safe pickup.
        Engine.Run(10);
        ai.position = level.pickups["Safe"].transform.position;
        Engine.Frame(0.02f);
        level.player.transform.position = ai.position;
        Engine.Frame(0.02f);
        // The shielded AI car wrecks the Player on contact. The Player is still off at 1.4 s and
        // back at 1.6 s, placed at (0, 0, 100), the same point SetPlayerPos gives in its own test.
        Assert.False(level.player.activeSelf);
        Engine.Run(1.4f);
        Assert.False(level.player.activeSelf);
        Engine.Run(0.2f);
        Assert.True(level.player.activeSelf);
        Assert.Equal(new Vector3(0, 0, 100), level.player.transform.position);
    }

    [Fact]
    public void MissileHitsTheNearestOtherCarAndItsPickupComesBack()
    {
        var ai = level.aiCar.transform;
        // With no gas the AI car stays at (4, 0, 200), so the blast position can be checked
        // exactly.
        level.aiCar.GetComponent<RCCCarControllerV2>().gasInput = 0;
        ai.position = new Vector3(4, 0, 200);
        Take("Missile");
        Assert.True(power.missile.activeSelf);
        Assert.False(level.pickups["Missile"].activeSelf);
        // The missile grows on the car and is launched between 1.45 s and 1.55 s. Its pickup
        // returns and the Player's tag is "MissileTarget" by then.
        Engine.Run(1.45f);
        Assert.False(level.flyingMissile.activeSelf);
        Engine.Run(0.1f);
        Assert.True(level.flyingMissile.activeSelf && level.pickups["Missile"].activeSelf);
        Assert.False(power.missile.activeSelf);
        Assert.Equal("MissileTarget", level.player.tag);
        // Within a further second the flying missile has hit and gone, and the struck car has its
        // gas set back to 1.
        Engine.Run(1);
        Assert.False(level.flyingMissile.activeSelf);
        Assert.Equal(new Vector3(4, 0, 200), power.blast.transform.position);
        Assert.Equal(new Vector3(4, 0, 30), ai.position);
        Assert.Equal(1, level.aiCar.GetComponent<RCCCarControllerV2>().gasInput);
    }

    [Fact]
    public void MissileWithNoTargetStaysMountedUntilAnotherPowerDropsIt()
    {
        // With the only other car disabled there is no target, so the missile is still mounted
        // after 2 s.
        level.aiCar.SetActive(false);
        Take("Missile");
        Engine.Run(2);
        Assert.False(level.flyingMissile.activeSelf);
        Assert.True(power.missile.activeSelf);
        Take("SimpleGun");
        Engine.Frame(0.02f);
        Assert.False(power.missile.activeSelf);
        Assert.True(level.pickups["Missile"].activeSelf);
        Assert.Equal("MissileTarget", level.player.tag);
        // Dropped before its 1.5 s grow ends, it is not fired and the car stays a target.
        Take("Missile");
        Take("Laser");
        Engine.Run(2);
        Assert.Equal("MissileTarget", level.player.tag);
    }

    [Fact]
    public void GunsFirePooledBulletsEveryTenthOfASecondAfterTwo()
    {
        // The first pooled bullet is held so the test can check when it is fired and where it is
        // placed.
        var first = PoolBulletsPlayer.current.GetPooledObject();
        power.gun.transform.eulerAngles = new Vector3(0, 90, 0);
        level.aiPower.gun.SetActive(true);
        Take("SimpleGun");
        // Nothing fires at 1.95 s. By 2.05 s the held bullet is out, with the gun's position and
        // rotation, and the AI gun has fired exactly one enemy bullet.
        Engine.Run(1.95f);
        Assert.False(first.activeSelf);
        Engine.Run(0.1f);
        Assert.True(first.activeSelf);
        Assert.Equal(power.gun.transform.position, first.transform.position);
        Assert.Equal(new Vector3(0, 90, 0), first.transform.eulerAngles);
        Assert.Single(GameObject.FindGameObjectsWithTag("EnemyBullet"));
        // After two more seconds at one shot per 0.1 s, the pool has no free bullet left.
        Engine.Run(2);
        Assert.Null(PoolBulletsPlayer.current.GetPooledObject());
        first.SetActive(false);
        power.gun.SetActive(false);
        // With the gun off, the bullet that was put back is not fired again within 0.5 s.
        Engine.Run(0.5f);
        Assert.False(first.activeSelf);
    }

    [Fact]
    public void SetPlayerUsesTheFirstWaypointNearItselfAndPressesGasForOneSecond()
    {
        var ai = level.aiCar.transform;
        // From (0, 0, 115) the waypoint chosen is (0, 0, 100), and the AI car gets zero rotation.
        SetPlayerPos.instance.transform.position = new Vector3(0, 0, 115);
        SetPlayerPos.instance.SetPlayer(ai);
        Assert.Equal(new Vector3(0, 0, 100), ai.position);
        Assert.Equal(Vector3.zero, ai.eulerAngles);
        level.player.SetActive(false);
        // SetPlayer reactivates the inactive Player, presses the gas and gives it a yaw of 10°;
        // the gas is released by 1.1 s.
        SetPlayerPos.instance.SetPlayer(level.player.transform);
        Assert.True(level.player.activeSelf && level.gas.pressing);
        Assert.Equal(new Vector3(0, 10, 0), level.player.transform.eulerAngles);
        Engine.Run(1.1f);
        Assert.False(level.gas.pressing);
        // Even when the setter is moved far away to (50, 0, 0), it still places the car at (0, 0,
        // 100).
        SetPlayerPos.instance.transform.position = new Vector3(50, 0, 0);
        SetPlayerPos.instance.SetPlayer(ai);
        Assert.Equal(new Vector3(0, 0, 100), ai.position);
    }

    [Fact]
    public void CrossHairMarksEachEyeViewInIntegerMaths()
    {
        // One 50-pixel mark is drawn for each eye view. Widening the screen from the harness width
        // by 2 pixels moves only the right mark, and by 1 pixel, which shows the positions are
        // worked out in integers.
        Assert.Equal(new[] { (455f, 515f, 50f), (1440f, 515f, 50f) }, GUI.drawn.ConvertAll(d => (d.position.x, d.position.y, d.position.width)));
        Screen.width = 1922;
        Engine.Frame(0.02f);
        Assert.Equal(new[] { 455f, 1441f }, GUI.drawn.ConvertAll(d => d.position.x));
        // Hiding the crosshair stops both marks from being drawn in the next frame.
        DrawCrossHair.instance.IsCrosshairVisible = false;
        Engine.Frame(0.02f);
        Assert.Empty(GUI.drawn);
    }

    [Fact]
    public void EscapeQuitsTheGameAndLeavesTheVRScene()
    {
        new GameObject("SceneVRQuit").AddComponent<SceneVRQuit>();
        // A frame with no key pressed does not quit.
        Engine.Frame(0.02f);
        Assert.False(Application.QuitAsked);
        Input.Press(KeyCode.Escape);
        Engine.Frame(0.02f);
        Assert.True(Application.QuitAsked);
        // Escape both asks the application to quit and loads the scene with build index 0.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void PickupsTurnAboutTheUpAxisByAFixedStepEachFrame()
    {
        var pickup = level.pickups["Safe"].transform;
        float before = pickup.eulerAngles.y;
        // A long 0.5 s frame turns the pickup by 0.05 radians, about 2.86°, so the step per frame
        // does not scale with frame time.
        Engine.Frame(0.5f);
        Assert.Equal(new Vector3(0, before + 0.05f * 180 / MathF.PI, 0), pickup.eulerAngles);
    }
}
