/*
 * Spins an obstacle around Y and kills the player on contact. A hit records this instance in the
 * static killer, stops the spline movement, disables the player's collider after 0.2 seconds and
 * shows LevelFail after 0.7 seconds. The static Revive, called from FailPanel, hides the killing
 * obstacle, restarts the spline one point ahead, restores the player and hides the fail panel.
 * Player and Fail are static so Revive needs no instance; each Start overwrites them with the
 * current scene's objects.
 */
using Assets.Scripts.Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SWS;

public class obstacleRotator : MonoBehaviour
{
    public bool rotateAntiClockwise;
    public bool rotateClockWise;
    public float rotationSpeed = 2f;
    GameObject fail;
    static GameObject Player,Fail;
    int count = 0;
    static obstacleRotator killer;
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        fail = FindObjectOfType<UISetting>().transform.Find("LevelFail").gameObject;
        Fail = fail;
    }
    // Update is called once per frame
    void Update()
    {
        if (rotateClockWise)
        {
            // At rotationSpeed 2 this turns 100 degrees per second. Setting both flags cancels the
            // turn out.
            transform.Rotate(0, 50 * Time.deltaTime * rotationSpeed, 0);
        }
        if (rotateAntiClockwise)
        {
            transform.Rotate(0, -50 * Time.deltaTime * rotationSpeed, 0);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Revive depends on this: it hides whichever obstacle last hit the player.
            killer = this;
            UISetting.escapeType = EscapeType.FailurePanel;
            ChangeSkin.pen.SetActive(false);
            Player.GetComponent<ChangeSkin>().DieParticle();
            scr_Audio.AudShot.PlayOneShot(scr_Audio.AC_failed);
            if (StartScene.bl_SetVib)
            {
                Handheld.Vibrate();
            }
            StartCoroutine(ShowPanel());
            ChangeSkin.isStop = true;
            Invoke(nameof(playerDisableSplinemove), 0f);
            Invoke(nameof(playerDisable), 0.2f);
        }

    }
    IEnumerator ShowPanel()
    {
        yield return new WaitForSeconds(0.7f);
          fail.gameObject.SetActive(true);
    }
    public void playerDisableSplinemove()
    {
        FindObjectOfType<splineMove>().Stop();
    }
    public  void playerDisable()
    {
        Player.transform.GetComponent<Collider>().enabled = false;
    }

    public static void Revive()
    {
        killer.gameObject.SetActive(false);
        ChangeSkin.pen.SetActive(true);

        scr_Audio.AudShot.Pause();
        splineMove move = FindObjectOfType<splineMove>();
        // StartMove restarts from startPoint, one past currentPoint (for example, 4 gives 5). The
        // Pause(0f) call then applies to that restarted movement.
        move.startPoint = move.currentPoint + 1;
        move.StartMove();
        move.Pause(0f);
        Player.GetComponent<ChangeSkin>().RecoverRotate();
        Player.GetComponent<ChangeSkin>().ReviveHalo();
        ChangeSkin.isStop = false;
        UISetting.escapeType = EscapeType.Gaming;
        Player.transform.GetComponent<Collider>().enabled = true;
        Fail.gameObject.SetActive(false);

    }
}
