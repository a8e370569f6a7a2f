/*
 * Moves the Rigidbody through the target transforms in a loop. It steps up to 500 units per second
 * toward the current target and, once the position equals it, advances to the next, wrapping to 0
 * after the last.
 */
using UnityEngine;

public class playerController : MonoBehaviour
{
    public Transform[] target;
    int current;
    float speed = 500f;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        cubeMovement();
    }
    public void cubeMovement()
    {
        if(transform.position != target[current].position)
        {
            Vector3 pos = Vector3.MoveTowards(transform.position, target[current].position, speed * Time.deltaTime);
            GetComponent<Rigidbody>().MovePosition(pos);
        }
        else
        {
            // With 3 targets the index runs 0, 1, 2, 0.
            current = (current + 1) % target.Length;
        }
    }
}
