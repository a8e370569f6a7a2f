/*
 * Hides the player's mesh behind a pen model tinted in the player's colour, then sways the pen
 * from touch input while resuming and pausing the scene's spline mover. Holding tilts the pen back
 * and swings it around z toward a random signed angle; releasing starts Recover and pauses the
 * mover unless finishTrigger.gameOver is set. Static pen, skinMeshRenderer and isStop expose this
 * state to other classes, and Awake must run first since later steps use pen and star.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using SWS;

public class ChangeSkin : MonoBehaviour
{
    MeshFilter playerMesh;

    bool isClick = false;
    /// <summary>
    /// 旋转速度倍率
    /// </summary>
    public float LeftRightSpeed = 3f;
    /// <summary>
    /// 闲置时期速度倍率
    /// </summary>
    public float LeftRightIdleSpeed = 1.5f;
    public int toBackSpeed = 2;
    /// <summary>
    /// 恢复竖直的速度
    /// </summary>
    public int RecoverStandSpeed = 8;
    /// <summary>
    /// 可不可以移动
    /// </summary>
    public static bool isStop = true;

    public GameObject penPrefs;
    public static GameObject pen;
    GameObject player;
    /// <summary>
    /// Signed value used both as the z sway rate in degrees per second before the multiplier and as
    /// the z angle to turn back at; its sign sets the direction.
    /// </summary>
    private int tempTarget;
    public static MeshRenderer skinMeshRenderer;
    ParticleSystem dieParticle;
    GameObject star;
    GameObject reviveHalo;
    Transform penTouch;
    splineMove move;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        penPrefs = Resources.Load<GameObject>("Pen_New");
        GameObject skin = GameObject.Instantiate(penPrefs, player.transform.position, player.transform.rotation, player.transform);

        pen = skin.transform.GetChild(0).gameObject; pen.name = "Pen";
        star = skin.transform.GetChild(1).gameObject;
        Color playerColor = player.GetComponent<MeshRenderer>().material.color;
        // Example: a colour of (1, 0.5, 0) becomes (0.4, 0.2, 0) for the darker pen part.
        Color darkColor = new Color(playerColor.r * 0.4f, playerColor.g * 0.4f, playerColor.b * 0.4f);

        //为笔头染色
        pen.transform.Find("yanliaozhuti").GetComponent<MeshRenderer>().material.color = playerColor;
        pen.transform.Find("对象001").GetComponent<MeshRenderer>().material.color = darkColor;
        pen.transform.Find("对象003").GetComponent<MeshRenderer>().material.color = playerColor;
        pen.transform.Find("对象002").GetComponent<MeshRenderer>().material.SetColor("_SpecColor", playerColor);
        pen.transform.Find("对象002").GetComponent<MeshRenderer>().material.SetColor("_Emission", playerColor);
        pen.gameObject.layer = 10;

        player.GetComponent<MeshRenderer>().enabled = false;

        skinMeshRenderer = pen.GetComponent<MeshRenderer>();
        dieParticle = Resources.Load<ParticleSystem>("DieParticle");
        reviveHalo = Resources.Load<GameObject>("CFX3_MagicAura_A_Runic");
    }

    private void Start()
    {
        // Integer Range excludes the maximum, so this gives -15 to 14.
        tempTarget = UnityEngine.Random.Range(-15, 15);
        // The level's mover starts paused, as Revive leaves it; holding the screen resumes it.
        isStop = false;
        move = FindObjectOfType<splineMove>();
        move.StartMove();
        move.Pause(0f);
    }

    void LateUpdate()
    {
        // return if pointer is over an UI element, unless the press ends there
        if (MyUtil.IsPointerOverGameObject(Input.mousePosition) && !Input.GetMouseButtonUp(0))
        { return; }
        if (Input.GetMouseButtonUp(0))
        {
            TurnIdle();
            if (!finishTrigger.gameOver) move.Pause(0f);
        }
        //如果点在人物上并且没有到重点
        if (Input.GetMouseButton(0) && !finishTrigger.gameOver)
        {
            // This first pick runs before isClick is set, so it still uses the idle 11 to 14
            // range.
            if (!isClick) RandomValue();
            isClick = true;
            if (!isStop) move.Resume();
            // The lerp target has z 0, so while held this pull also eases the sway back toward
            // upright against the Rotate below.
            pen.transform.localRotation = Quaternion.Lerp(pen.transform.localRotation, Quaternion.Euler(new Vector3(-60, 0, 0)), toBackSpeed * Time.deltaTime);

            // Negative targets are shifted into 0 to 360 to match eulerAngles; for example -12
            // becomes 348, so a z between 345 and 351 picks a new direction.
            if (Mathf.Abs(pen.transform.eulerAngles.z - Mathf.Abs(tempTarget > 0 ? tempTarget : tempTarget + 360)) <= 3) RandomValue();

            pen.transform.Rotate(new Vector3(0, 0, tempTarget * Time.deltaTime * LeftRightSpeed));

            if (star.GetComponent<ParticleSystem>().isEmitting == false && !isStop)
            {
                star.GetComponent<ParticleSystem>().Play();
            }
            else if (isStop)
            {
                star.GetComponent<ParticleSystem>().Stop();
            }
        }
        //没有点在原地转动
        if (!isClick)
        {
            // Same turn-back test at the slower idle rate; it also runs in the frame of release,
            // since isClick was just cleared.
            if (Mathf.Abs(pen.transform.eulerAngles.z - Mathf.Abs(tempTarget >= 0 ? tempTarget : tempTarget + 360)) <= 3) RandomValue();

            pen.transform.Rotate(new Vector3(0, 0, tempTarget * Time.deltaTime * LeftRightIdleSpeed));
        }
    }

    /// <summary>
    /// 停止按下时调用
    /// </summary>
    public void TurnIdle()
    {
        isClick = false;
        //设置协程函数Recover让其缓缓回到直立状态
        StartCoroutine(Recover());
        star.GetComponent<ParticleSystem>().Stop();
    }
    /// <summary>
    /// 逐渐恢复垂直
    /// </summary>
    /// <returns></returns>
    IEnumerator Recover()
    {
        while (!isClick&& !isStop)
        {
            // Lerps toward the current z with x and y zeroed, removing the back tilt but keeping
            // the sway angle.
            pen.transform.localRotation = Quaternion.Lerp(pen.transform.localRotation, Quaternion.Euler(new Vector3(0, 0, pen.transform.localEulerAngles.z)),
                Time.deltaTime * RecoverStandSpeed);
            if (pen.transform.localRotation.eulerAngles.x <= 0.5f) { break; }
            yield return 0;
        }
        yield break;
    }
    /// <summary>
    /// 将旋转角度立刻变为0
    /// </summary>
    public void RecoverRotate() { pen.transform.localRotation = Quaternion.identity; }

    /// <summary>
    /// 生成一个随机角度，保证方向相反
    /// </summary>
    void RandomValue()
    {
        // Each new value takes the opposite sign of the last: 11 to 14 when idle, 11 to 40 while
        // pressed.
        if (!isClick)
        {
            if (tempTarget < 0) { tempTarget = UnityEngine.Random.Range(11, 15); }
            else { tempTarget = -UnityEngine.Random.Range(11, 15); }
        }
        if (isClick)
        {
            if (tempTarget < 0) { tempTarget = UnityEngine.Random.Range(11, 41); }
            else { tempTarget = -UnityEngine.Random.Range(11, 41); }
        }

        //防止造成绕z轴大于180度的翻转用于防止扎到人物
        if (tempTarget < 0 && pen.transform.localEulerAngles.z > 90 && 360 - pen.transform.localEulerAngles.z > Mathf.Abs(tempTarget))
        {
            // Example: z 300 with target -12 puts the pen 60 degrees out on the negative side,
            // beyond the target, so the call flips to a positive value; the z test then fails, so
            // this recurses at most once, as does the mirror case below.
            RandomValue();
        }
        //+ - 相同
        if (tempTarget > 0 && pen.transform.localEulerAngles.z < 90 && pen.transform.localEulerAngles.z > tempTarget)
        {
            RandomValue();
        }
    }
    /// <summary>
    /// 被金钱束击中生成粒子特效
    /// </summary>
    public void DieParticle()
    {
        // Spawned as a child of this object and tinted with the player's colour.
        ParticleSystem obj = Instantiate(dieParticle, transform);
        obj.GetComponent<ParticleSystemRenderer>().material.color = player.GetComponent<MeshRenderer>().material.color;
    }

    public void ReviveHalo()
    {
        Vector3 pos = transform.position + Vector3.up * .2f;
        Instantiate(reviveHalo, pos, Quaternion.Euler(new Vector3(-90, 0, 0)));
        scr_Audio.AudShot.PlayOneShot(scr_Audio.AC_revive);
    }


}
