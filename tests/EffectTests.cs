/*
 * Checks per-frame visual effects and panel animations. While the player moves, the camera must
 * keep a fixed offset, the decoration must turn, and the ground's texture must scroll while its
 * scale grows. Scales samples a panel's x scale once per frame, and its lists feed the pop and
 * pulse assertions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests : GameTest
{
    [Fact]
    public void GroundCameraAndDecorationMove()
    {
        Run("wait 0.1");
        Transform ground = Find("TerrainPatchGreen").transform, camera = Find("Main Camera").transform;
        Transform player = Find("Player").transform, decoration = Find("Decoration").transform;
        Vector3 offset = camera.position - player.position;
        Quaternion turned = decoration.localRotation;
        Run("hold mouse 2");
        Assert.Equal(offset, camera.position - player.position);
        Assert.NotEqual(turned, decoration.localRotation);
        Assert.InRange(ground.GetComponent<MeshRenderer>().material.mainTextureOffset.y, -0.18f, -0.14f);
        Assert.InRange(ground.localScale.x, 14, 18);
        Run("wait 7");
        Assert.InRange(ground.localScale.x, 33, 40);
    }

    /// <summary>
    /// Takes seconds * 60 samples, one per Host.Step, re-finding the path each frame: 0.5 s gives
    /// 30 samples and 2 s gives 120.
    /// </summary>
    List<float> Scales(string path, float seconds)
    {
        var scales = new List<float>();
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            scales.Add(Find(path).transform.localScale.x);
            Host.Frames(Host.Step);
        }
        return scales;
    }

    [Fact]
    public void PanelsPopAndPulse()
    {
        // A counter of 4 makes the rate prompt's rule fire on its next check, so holding the mouse
        // soon shows it.
        PlayerPrefs.SetInt("rate_reqcount", 4);
        Until(() => Shown("Canvas/Comment/Comment"), "mouse");
        var pop = Scales("Canvas/Comment/Comment", 0.5f);
        // The pop starts at zero scale, overshoots to between 1.1 and 1.2, and settles at exactly
        // 1 within half a second.
        Assert.Equal(0, pop[0]);
        Assert.InRange(pop.Max(), 1.1f, 1.2f);
        Assert.Equal(1, pop.Last());
        Run("click Canvas/Comment/Comment/No");

        Until(() => Shown("Canvas/LevelComplete/AdButton"));
        var pulse = Scales("Canvas/LevelComplete/AdButton", 2);
        Assert.InRange(pulse.Max(), 1.14f, 1.15f);
        Assert.Equal(1, pulse.Min());
        // The peak must come before the last return to scale 1, so the button swells and shrinks
        // back inside the window.
        Assert.True(pulse.IndexOf(pulse.Max()) < pulse.LastIndexOf(pulse.Min()));
    }
}
