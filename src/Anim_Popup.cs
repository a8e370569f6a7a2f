/*
 * Plays a one-shot pop-in on every enable: the scale starts at zero, grows to 1.2 at 10 units per
 * second, then settles back to 1 at 8 per second and stops.
 */
using UnityEngine;

public class anim_Popup : MonoBehaviour
{
    private Transform tr;
    private bool up, down;

    void Awake() { tr = transform; }
    void OnEnable()
    {
        transform.localScale = Vector3.zero;
        up = true;
    }
    void Update()
    {
        if (up == true)
        {
            transform.localScale = Vector3.MoveTowards(tr.localScale, Vector3.one * 1.2f, Time.deltaTime * 10);

            // Once the step reaches the target, MoveTowards returns it, so this comparison becomes
            // true and hands over to the shrink phase.
            if (transform.localScale == Vector3.one * 1.2f)
            {
                up = false;
                down = true;
            }
        }

        if (down == true)
        {
            transform.localScale = Vector3.MoveTowards(tr.localScale, Vector3.one, Time.deltaTime * 8);
            if (transform.localScale == Vector3.one)
            {
                down = false;
            }
        }
    }
}
