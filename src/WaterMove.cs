/*
 * Animates a surface: its texture scrolls along v while its x and z scale pulse between the start
 * scale and 50 units larger.
 */
using UnityEngine;

public class WaterMove : MonoBehaviour
{
    Material mat;
    Vector2 original = new Vector2(0, 0);
    bool up = true;
    Vector3 v3_scaleDef;//默认缩放
    Vector3 v3_scale;

    void Start()
    {
        mat = gameObject.GetComponent<MeshRenderer>().material;
        v3_scaleDef = transform.localScale;
        v3_scale = v3_scaleDef + new Vector3(50, 0, 50);
    }

    void Update()
    {
        mat.mainTextureOffset = new Vector2(original.x, original.y -= Time.deltaTime * 0.08f);

        if (up)
        {
            // MoveTowards lands exactly on the target, so the equality test flips direction. Each
            // half pulse covers about 70.7 units at 10 per second, about 7 seconds.
            transform.localScale = Vector3.MoveTowards(transform.localScale, v3_scale, Time.deltaTime * 10);
            if (transform.localScale == v3_scale)
            {
                up = false;
            }
        }
        else
        {
            transform.localScale = Vector3.MoveTowards(transform.localScale, v3_scaleDef, Time.deltaTime * 10);
            if (transform.localScale == v3_scaleDef)
            {
                up = true;
            }
        }


    }
}
