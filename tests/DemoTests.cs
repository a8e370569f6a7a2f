/*
 * Drives the input demo scene through the shared host: it loads scene 60, presses and holds keys,
 * and checks where the camera, car and cube end up. The car checks build on each other, because
 * each hold starts where the previous one left the car, so reordering them changes every expected
 * position.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DemoTests : GameTest
{
    /// <summary>
    /// Uses a 0.01 tolerance because frame-stepped motion rarely lands on exact floats, and passes
    /// the actual position as the failure message.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, actual.ToString());

    [Fact]
    public void InputDemosMoveOnTheirPaths()
    {
        Run("scene 60", "wait 0.5");
        Transform camera = Find("Main Camera").transform;
        Vector3 start = camera.position;
        Assert.Contains("Welcome to this customized input example", Engine.GuiText);
        Run("press UpArrow", "wait 0.5");
        Assert.NotEqual(start, camera.position);
        Assert.Empty(Engine.GuiText);

        Transform car = Find("Car").transform;
        var animator = car.GetComponent<Animator>();
        Run("hold right 1");
        Near(new Vector3(-3, 0, 0), car.position);
        Assert.Equal(2, animator.GetFloat("Speed"));
        Run("hold right 10");
        Near(new Vector3(0, 0, 5), car.position);
        Assert.Equal(0, animator.GetFloat("Speed"));
        Run("hold left 10");
        Near(new Vector3(-5, 0, 0), car.position);

        Transform cube = Find("Cube").transform;
        var visited = new HashSet<Vector3>();
        // Steps twelve single frames and records each distinct cube position; the assertion below
        // requires that the cube visits exactly these three spots and no others.
        for (int frame = 0; frame < 12; frame++)
        {
            Host.Frames(Host.Step);
            visited.Add(cube.position);
        }
        Assert.Equal(new HashSet<Vector3> { new Vector3(0, 0, 8), new Vector3(3, 0, 8), new Vector3(6, 0, 8) }, visited);
    }
}
