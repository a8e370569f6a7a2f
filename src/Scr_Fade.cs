/*
 * Fades a full-screen Image, using static flags so any script can start a transition without a
 * reference. SetScene clamps the index and sets bl_aktiv; Update then raises alpha at 5 per second
 * and loads the target scene at full opacity. In the new scene the lowering branch runs and resets
 * the flags. bl_darkToLight runs the same up-then-down cycle without loading a scene. The Y and O
 * keys set Time.timeScale to 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scr_Fade : MonoBehaviour
{
    private Image img;
    private Color col;
    private static bool bl_forward;
    private static bool bl_aktiv = true;

    public static bool bl_darkToLight = false;

    //speichert Seite
    private static int targetScene;

    // Start is called before the first frame update
    void Start()
    {
        img = GetComponent<Image>();
        col = img.color;
        col.a = 0;
    }

    public static void SetScene(int scene)
    {
        // Clamping means, for example, that SetScene(60) loads scene 59.
        scene = Mathf.Clamp(scene, 0, 59);
        targetScene = scene;
        bl_aktiv = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (bl_aktiv == true)
        {
            if (bl_forward == true)
            {
                col.a += 5f * Time.deltaTime;
                if (col.a >= 1f)
                {
                    bl_forward = false;
                    // bl_aktiv stays true and bl_forward is now false, so the newly loaded scene's
                    // instance continues in the lowering branch.
                    SceneManager.LoadScene(targetScene);
                }
            }
            else
            {
                col.a -= 5f * Time.deltaTime;
                if (col.a <= 0f)
                {
                    // bl_forward is reset to true, so the next SetScene or dark-to-light fade
                    // starts by darkening.
                    bl_aktiv = false;
                    bl_forward = true;
                    col.a = 0f;
                    img.raycastTarget = false;
                }
            }
            img.color = col;
        }

        if (bl_darkToLight == true)
        {
            if (bl_forward == true)
            {
                col.a += 5f * Time.deltaTime;
                if (col.a >= 1f)
                {
                    bl_forward = false;
                }
            }
            else
            {
                col.a -= 5f * Time.deltaTime;
                if (col.a <= 0f)
                {
                    bl_darkToLight = false;
                    bl_forward = true;
                    col.a = 0f;
                    img.raycastTarget = false;
                }
            }
            img.color = col;
        }

        if (Input.GetKeyDown(KeyCode.Y))
        {
            Time.timeScale = 0;
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            Time.timeScale = 1;
        }
    }
}
