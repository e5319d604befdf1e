/*
 * Checks the start and gaze menus, gaze input by mode, the traffic light, the visibility logger
 * and the pointer printer, each on objects the test builds after Engine.Reset clears the scene.
 * Log captures console output so tests that print can compare lines. The gaze tests check each
 * dwell delay with two runs, one ending just before the expected moment and one just after.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The jobs of the menus and of scripts outside MainLevel, each from a clean scene.</summary>
public class ScreenTests
{
    public ScreenTests()
    {
        Engine.Reset();
    }

    /// <summary>
    /// Points Console output at a string buffer, runs the action, then returns the printed lines
    /// with empty lines removed.
    /// </summary>
    static string[] Log(Action act)
    {
        var log = new StringWriter();
        Console.SetOut(log);
        act();
        return log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void StartButtonsAskForTheModesSceneAndSaveTheMode()
    {
        var screen = new GameObject("StartScreen").AddComponent<StartScreenManager>();
        // The VR button saves mode 1 and loads the VR selection scene. The -1 default later shows
        // the simple button really wrote 0 instead of leaving the key missing.
        screen.StartVRMode();
        Assert.Equal("SelectionSceneVR", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("Mode"));
        screen.StartSimpleMode();
        Assert.Equal("SelectionSceneNormal", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt("Mode", -1));
    }

    [Fact]
    public void GazingAtStartLoadsTheLevelAndLookingAwayResetsIt()
    {
        var menu = new GameObject("Menu").AddComponent<UIManager>();
        // Looking away after 3.2 s resets the dwell timer. The second gaze has not loaded anything
        // at 3.4 s but has loaded MainLevel by 3.6 s, so time from the first gaze does not count.
        menu.OnStartButtonEnterClicked();
        Engine.Run(3.2f);
        menu.OnStartButtonExitClicked();
        Engine.Run(1);
        menu.OnStartButtonEnterClicked();
        Engine.Run(3.4f);
        Assert.Null(SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal("MainLevel", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GazingAtExitAsksToConfirmNoHidesItAndYesQuits()
    {
        var menu = new GameObject("Menu").AddComponent<UIManager>();
        var panel = menu.panel_Confirm = new GameObject("Confirm");
        panel.SetActive(false);
        // The confirm panel appears between 1.9 s and 2.1 s of gazing at Exit. Gazing at No for
        // 2.1 s hides it, and gazing at Yes quits between 1.9 s and 2.1 s.
        menu.OnExitButtonEnterClicked();
        Engine.Run(1.9f);
        Assert.False(panel.activeSelf);
        Engine.Run(0.2f);
        Assert.True(panel.activeSelf);
        menu.OnExitButtonExitClicked();
        menu.OnNoButtonEnterClicked();
        Engine.Run(2.1f);
        Assert.False(panel.activeSelf);
        menu.OnNoButtonExitClicked();
        menu.OnYesButtonEnterClicked();
        Engine.Run(1.9f);
        Assert.False(Application.QuitAsked);
        Engine.Run(0.2f);
        Assert.True(Application.QuitAsked);
    }

    [Fact]
    public void ClickingNoGoesToTheFirstSceneAndYesQuits()
    {
        var menu = new GameObject("Menu").AddComponent<UIManager>();
        // Clicks act at once, with no dwell: No loads build index 0 without quitting, and Yes
        // quits.
        menu.OnNoButtonClicked();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Application.QuitAsked);
        menu.OnYesButtonClicked();
        Assert.True(Application.QuitAsked);
    }

    [Fact]
    public void MenuTurnsGazeInputOnInVRModeAndOffInSimpleMode()
    {
        var events = new GameObject("EventSystem");
        var gaze = events.AddComponent<GazeInputModule>();
        var menu = new GameObject("Menu");
        // The menu starts inactive so each pass turns it on again and reads the stored mode anew.
        // The pattern ends back on Simple to show gaze input is switched off again, not just left
        // on.
        menu.SetActive(false);
        menu.AddComponent<UIManager>().EventSystem = events;
        foreach (var mode in new[] { eModes.Simple, eModes.VR, eModes.Simple })
        {
            PlayerPrefs.SetInt("Mode", (int)mode);
            menu.SetActive(true);
            Assert.Equal(mode == eModes.VR, gaze.enabled);
            menu.SetActive(false);
        }
    }

    [Fact]
    public void TrafficLightShowsEachTextureInTurnForSpeedSeconds()
    {
        var light = new GameObject("TrafficLight");
        var renderer = light.AddComponent<MeshRenderer>();
        var turning = light.AddComponent<TrafficTurning>();
        Texture red = new Texture2D(1, 1), green = new Texture2D(1, 1);
        turning.textures = new List<Texture> { red, green };
        // Each check falls mid-way through a 0.5 s slot, at 0.25, 0.75, 1.25 and 1.75 s, so red
        // and green alternate and the list wraps to the start.
        turning.speed = 0.5f;
        // A light with no textures shows none and must not hang.
        new GameObject("Dark").AddComponent<MeshRenderer>().gameObject.AddComponent<TrafficTurning>().textures = new List<Texture>();
        foreach (var shown in new[] { red, green, red, green })
        {
            Engine.Run(0.25f);
            Assert.Same(shown, renderer.material.GetTexture("_EmissionMap"));
            Engine.Run(0.25f);
        }
    }

    [Fact]
    public void VisibilityIsLoggedAsTheBoxEntersAndLeavesTheMainCameraView()
    {
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var box = new GameObject("Box");
        box.AddComponent<BoxCollider>();
        box.AddComponent<TestRendered>();
        var log = Log(() =>
        {
            // The camera sits at the origin facing +z: the box is seen ahead, not seen behind or
            // off to the side, and seen again once the camera turns 90° toward +x. Exactly four
            // lines are expected, one for each frame.
            foreach (var (at, turn) in new[] { (new Vector3(0, 0, 10), 0f), (new Vector3(0, 0, -10), 0f), (new Vector3(20, 0, 10), 0f), (new Vector3(20, 0, 10), 90f) })
            {
                box.transform.position = at;
                camera.transform.eulerAngles = new Vector3(0, turn, 0);
                Engine.Frame(0.02f);
            }
        });
        Assert.Equal(new[] { "Visible", "Not visible", "Not visible", "Visible" }, log);
    }

    [Fact]
    public void PointerDownIsPrinted()
    {
        IPointerDownHandler handler = new GameObject("Button").AddComponent<temp>();
        var pointer = new PointerEventData { pointerId = 3 };
        // The handler prints the event's own string form as a single line.
        Assert.Equal(new[] { pointer.ToString() }, Log(() => handler.OnPointerDown(pointer)));
    }
}
