/*
 * Keeps one persistent audio object across scenes and exposes its sources and clips through static
 * fields, so any script can play sounds. Awake destroys any duplicate, marks the survivor
 * DontDestroyOnLoad, publishes the two AudioSources and loads the saved settings. Start then
 * copies the inspector clips to the static fields and applies the music and sound settings.
 */
using UnityEngine;

public class scr_Audio : MonoBehaviour
{
    public static AudioSource AudShot, Bg;

    public AudioSource as_audShot, as_bg;

    public AudioClip ac_boom_, ac_button_, ac_nextLevel_, ac_failed_, ac_enemyDie_, ac_bullet_, ac_timeDown_, ac_revive_;

    public static AudioClip AC_button;
    public static AudioClip AC_die;
    public static AudioClip AC_boom;
    public static AudioClip AC_timeDown;
    public static AudioClip AC_failed;
    public static AudioClip AC_bullet;
    public static AudioClip AC_nextLevel;
    public static AudioClip AC_revive;

    public static bool isAudioShotPlaying;

    static scr_Audio _instance;
    public static scr_Audio Instance
    {
        get
        {
            return _instance;
        }
    }
    private void Awake()
    {
        // FindObjectsOfType counts this instance too, so a count above one means another copy
        // already exists. When a scene reloads, the new copy removes itself and the first stays.
        if (FindObjectsOfType(typeof(scr_Audio)).Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            _instance = this;
        }
        DontDestroyOnLoad(gameObject);
        AudShot = as_audShot;
        Bg = as_bg;
        // Settings load here, before this object's Start, so SetBgm and SetSounds see the saved
        // flags.
        StartScene.Load();//第一时间加载数据
    }
    void OnEnable()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        AC_bullet = ac_bullet_;
        AC_button = ac_button_;
        AC_nextLevel = ac_nextLevel_;
        AC_boom = ac_boom_;
        AC_failed = ac_failed_;
        AC_die = ac_enemyDie_;
        AC_timeDown = ac_timeDown_;
        AC_revive = ac_revive_;

        SetBgm();
        SetSounds();
    }
    void SetBgm()
    {
        if (StartScene.bl_SetBgm)
        {
            Bg.Play();
        }
        else
        {
            Bg.Stop();
        }
    }
    void SetSounds()
    {
        if (StartScene.bl_SetSounds)
        {
            AudShot.enabled = true;
        }
        else
        {
            AudShot.enabled = false;
        }
    }

    public  void Button()
    {
        AudShot.PlayOneShot(AC_button);
    }


    void OnApplicationQuit()
    {
        // The persistent object is removed when the application quits.
        DestroyImmediate(gameObject);
    }
}
