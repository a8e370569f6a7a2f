/*
 * Checks the first frames of a start. With no saved level, scene 0 opens with the label 关卡 1 and
 * 200 coins. A saved L of 3 opens scene 3 labelled 关卡 4, one above the saved index.
 */
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FreshStartOpensTheFirstLevel()
    {
        Run("wait 0.1");
        Assert.Equal(0, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("关卡 1", Find("Canvas/Level").GetComponent<Text>().text);
        Assert.Equal("200", Find("Canvas/Gold/Count").GetComponent<Text>().text);
        Color colour = Find("Player").GetComponent<MeshRenderer>().material.color;
        Transform pen = Find("Player/Pen_New(Clone)/Pen").transform;
        Assert.Equal(colour, pen.Find("yanliaozhuti").GetComponent<MeshRenderer>().material.color);
        // The second pen part uses the player colour with r, g and b scaled by 0.4, and alpha left
        // at the constructor's 1.
        Assert.Equal(new Color(colour.r * 0.4f, colour.g * 0.4f, colour.b * 0.4f), pen.Find("对象001").GetComponent<MeshRenderer>().material.color);
        Assert.NotNull(Find("TerrainPatchGreen").GetComponent<WaterMove>());
    }

    [Fact]
    public void SavedLevelOpensThatLevel()
    {
        PlayerPrefs.SetInt("L", 3);
        Run("wait 0.1");
        Assert.Equal(3, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("关卡 4", Find("Canvas/Level").GetComponent<Text>().text);
    }
}
