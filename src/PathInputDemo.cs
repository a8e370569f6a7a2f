using UnityEngine;
using SWS;
using DG.Tweening;

/// <summary>
/// This demo script gives a short example how to use a splineMover animation based on keyboard input.
/// <para/>Simply attach this script to your player car.
/// </summary>
public class PathInputDemo : MonoBehaviour
{

    /// <summary>
    /// Progress of the player = path time position.
    /// </summary>
    public float progress;
    /// <summary>
    /// Multiplier for the animation speed based on player input.
    /// </summary>
    public float speedMultiplier = 10f;

    // hide next variable in editor
    // path mover of the player
    private splineMove move;
    // animator of the player vehicle
    private Animator animator;

    // Use this for initialization
    void Start()
    {
        // get required animator
        animator = GetComponent<Animator>();
        // get required path mover
        move = GetComponent<splineMove>();
        // start path movement to initialize all tweens
        move.StartMove();
        // pause the path immediately
        move.Pause(0);
        // reset player progress on path
        progress = 0;
    }


    // Update is called once per frame
    void Update()
    {
        // calculate player input controlled animation speed
        float speed = speedMultiplier / 100;
       
        // duration of the movement
        float duration = move.tween.Duration();
        // make sure to get some animation based on player input
        if (Input.GetKey("right"))
        {
            // increase progress = time of the movement
            progress += (Time.deltaTime * 10) * speed;
            // restrict progress to range between 0 and movement duration
            progress = Mathf.Clamp(progress, 0, duration);
            // apply progress to movement
            move.tween.fullPosition = progress;
        }
        // same as above but with decreased progress
        if (Input.GetKey("left"))
        {
            // Holding both keys adds and then removes the same step, so progress stays put. With
            // the default multiplier of 10, speed is 0.1 and progress moves one second of path
            // time per second held.
            progress -= (Time.deltaTime * 10) * speed;
            // Clamping lets progress land exactly on 0 or duration, which the end check below
            // depends on.
            progress = Mathf.Clamp(progress, 0, duration);
            move.tween.fullPosition = progress;
        }
        // play animations based on pressed arrow key
        if (Input.GetKey("right") || Input.GetKey("left"))
        {
            // don't play animation when an end of the movement is reached
            if (progress != 0 && progress != duration)
            {
                // set movement speed to animation parameter value
                animator.SetFloat("Speed", move.speed);
                // break out of the method to avoid idle animation
                return;
            }
        }
        
        // play idle animation when player isn't moving
        animator.SetFloat("Speed", 0);
    }


    // prevent first person camera from rotatin player backwards
    void LateUpdate()
    {
        // LateUpdate runs after every Update, so this 180 degree turn on local y comes after this
        // frame's input handling and applies on every frame left is held.
        if (Input.GetKey("left"))
        {
            Vector3 eulerAngles = transform.localEulerAngles;
            eulerAngles.y += 180f;
            transform.localEulerAngles = eulerAngles;
        }
    }
  
}
