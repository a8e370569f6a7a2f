using UnityEngine;
using SWS;
using DG.Tweening;

/// <summary>
/// This demo script gives a short example how to use default splineMove as camera controller.
/// Simply attach this script to the main camera and your path mover.
/// </summary>
public class CameraInputDemo : MonoBehaviour
{
    // hide next variables in the editor
    private splineMove myMove;



    /// <summary>
    /// StartMove must run before Pause so the tween exists; while it is null, Update returns early
    /// every frame.
    /// </summary>
    void Start()
    {
        // get required pathMover component
        myMove = gameObject.GetComponent<splineMove>();
        // start movement to initialize all tweens
        myMove.StartMove();
        // pause movement right away
        myMove.Pause(0);

    }



    // We use simple key input to demonstrate input usability.
    void Update()
    {
        // do nothing when there is no tween or it isn't finished
        if (myMove.tween == null || myMove.tween.IsPlaying())
            return;
        // function for up input
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            // resume movement
            myMove.Resume();
        }
    }

    public string infoText = "Welcome to this customized input example";

    /// <summary>
    /// The info box shows only while no path tween is playing, so it disappears during movement.
    /// </summary>
    void OnGUI()
    {
        // do nothing when tween isn't finished
        if (myMove.tween != null && myMove.tween.IsPlaying())
            return;

        // just some GUI debug stuff...
        GUI.Box(new Rect(Screen.width - 150, Screen.height / 2, 150, 100), "");
        GUI.Label(new Rect(Screen.width - 130, Screen.height / 2 + 10, 110, 90), infoText);
    }

    /// <summary>
    /// The new text appears on the next OnGUI pass.
    /// </summary>
    public void ShowInformation(string text)
    {
        infoText = text;
    }

}
