/*
 * Pulses the scale endlessly while enabled: it grows to 1.15 at 0.5 units per second, shrinks back
 * to 1 at 0.45 per second, and repeats. It starts from the current scale, not from zero.
 */
using UnityEngine;

public class GraphicsAnim : MonoBehaviour
{
    private Transform tr;
    private bool up, down;

    void Awake() { tr = transform; }
    void OnEnable()
    {
        up = true;
    }
    void Update()
    {
        if (up == true)
        {
            transform.localScale = Vector3.MoveTowards(tr.localScale, Vector3.one * 1.15f, Time.deltaTime * 0.5f);

            if (transform.localScale == Vector3.one * 1.15f)
            {
                up = false;
                down = true;
            }
        }

        if (down == true)
        {
            transform.localScale = Vector3.MoveTowards(tr.localScale, Vector3.one, Time.deltaTime * 0.45f);
            if (transform.localScale == Vector3.one)
            {
                down = false;

                // Setting up again keeps the pulse looping until the component is disabled.
                up = true;
            }
        }
    }
}
