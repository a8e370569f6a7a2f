/*
 * Runs the persistent in-game HUD: level labels, the progress slider, the coin label, the settings
 * panel and the Android back key. It survives scene loads and, through sceneLoaded, rescans each
 * new level for the path, mover and ground that Update then reads. The static escapeType selects
 * what Escape does.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SWS;
using DG.Tweening;
using Assets.Scripts.Common;

public enum EscapeType
{
    Gaming,
    Setup,
    AD,
    FailurePanel,
    SucceedPanel,
    Ready,
    Panel,
}
public class UISetting : MonoBehaviour
{
    public GameObject helpText;
    public GameObject Gold;
    public Slider sld;
    public Text levelText;
    public Text failureLevelText;
    public Text succeedLevelText;
    public Transform comment;
    public GameObject mask;
    public Text _addCoinsCount;//添加的金币的数量
    public GameObject SettingPanel;

    public static bool isOpen = false;
    public static bool bl_SetVib = true;//是否震动
    public static bool bl_SetBgm = true;//是否播放BGM
    public static bool bl_SetSounds = true;//是否播放音效

    public static EscapeType escapeType = EscapeType.Gaming;
    public static Transform Comment;
    public static Slider Sld;
    public static float value;//进度条上的值
    public static Text coinsCount; //显示金币数量
    public static Text addCoinsCount;
    private Vector3[] waypoints;
    private splineMove sm;
    private GameObject color;
    private float colorOriginalSize;

    void Awake()
    {
        // A duplicate destroys itself before subscribing, so only the surviving instance registers
        // FindPath.
        if (FindObjectsOfType<UISetting>().Length > 1)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += FindPath;
        Sld = sld;
        if (!AndroidUtil._isAudit)
        {
            // Invoke finds the method by its name, so renaming ShowBanner or DelayClose silently
            // stops the call.
            Invoke("ShowBanner", 4.3f);
        }
    }
    private void ShowBanner() => AndroidUtil.ShowBannerAd();
    private void OnDisable()
    {
    }

    /// <summary>
    /// 关卡加载完成找到该关卡的路径
    /// </summary>
    /// <param name="scene"></param>
    /// <param name="mode"></param>
    void FindPath(Scene scene, LoadSceneMode mode)
    {
        // Falls back to a second name and then to a new empty object, so Ground is never null
        // below.
        GameObject Ground = GameObject.Find("TerrainPatchGreen (1)");//场景没有该对象时，关闭场景后会报空引用错误
        if (!Ground)
        {
            Ground = GameObject.Find("TerrainPatchGreen");
        }
        if (!Ground)
        {
            Ground = new GameObject();
        }
        // The level must contain a PathManager, and a Player-tagged object when no ChangeSkin
        // exists yet, or these lookups throw.
        if (FindObjectsOfType<ChangeSkin>().Length == 0)
        {
            GameObject.FindGameObjectWithTag("Player").AddComponent<ChangeSkin>();
        }
        if (!Ground.TryGetComponent(out WaterMove wm))
        {
            Ground.AddComponent<WaterMove>();
        }
        PathManager pathManager = FindObjectOfType<PathManager>();
        sm = FindObjectOfType<splineMove>();
        waypoints = pathManager.GetPathPoints();
        // The stored level is zero-based, so L = 0 is shown as level 1.
        int curLevel = PlayerPrefs.GetInt("L", 0);
        levelText.text = "关卡 " + (curLevel + 1);
        failureLevelText.text = "关卡" + (curLevel + 1);
        succeedLevelText.text = "关卡" + (curLevel + 1);
    }
    void Start()
    {
        coinsCount = Gold.transform.Find("Count").GetComponent<Text>();
        coinsCount.text = PlayerPrefs.GetInt("C", 200).ToString();
        Comment = comment;
        addCoinsCount = _addCoinsCount;
        Comment.gameObject.SetActive(false);
        mask.SetActive(false);

        color = GameObject.FindGameObjectWithTag("Color");
        colorOriginalSize = color.transform.localScale.z - .2f;

    }
    void Update()
    {
        if (escapeType == EscapeType.Gaming)
        {
            // Progress is the mover's current point over the waypoint count: point 15 of 60 gives
            // 0.25. The slider then rises 0.003 per frame until it reaches that value.
            value = (float)sm.currentPoint / waypoints.Length;
            if (sld.value < value) sld.value += 0.003f;
            // The shrunk fraction is (original - (z - 0.2)) / original. With z starting at 1.2,
            // each 0.03 step adds 0.03, and shrinking stops once that fraction reaches progress.
            if ((colorOriginalSize - (color.transform.localScale.z - 0.2f)) / colorOriginalSize < value && !finishTrigger.gameOver)
            {
                color.transform.localScale = new Vector3(color.transform.localScale.x,
                    color.transform.localScale.y, color.transform.localScale.z - 0.03f);
            }
        }

        if (finishTrigger.gameOver)
        {
            // After game over the slider eases toward 1, closing 10% of the remaining gap each
            // frame.
            sld.value = Mathf.Lerp(sld.value, 1, 0.1f);
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            EscapeButton();
        }
        Debug.Log("escapeType:" + escapeType);
    }

    private void EscapeButton()
    {
        switch (escapeType)
        {
            case EscapeType.AD:
            case EscapeType.Ready:
            case EscapeType.Panel:
                break;
            case EscapeType.Gaming:
                // Escape mid-level reloads the current scene. At progress 0 it exits instead:
                // directly in audit mode, otherwise through the Android exit action.
                if (value > 0)
                {
                    ReGame();
                }
                else
                {
                    if (AndroidUtil._isAudit)
                    {
                        Debug.Log("Quit");
                        Application.Quit();
                        return;
                    }
                    AndroidUtil.callAndroid(AndroidUtil.ACTION_EXIT_BACK);
                }
                break;
            case EscapeType.Setup:
                // The state returns to Gaming at once, and DelayClose hides the panel 0.1 s later.
                escapeType = EscapeType.Gaming;
                CloseSettingsPanel();
                break;
            case EscapeType.FailurePanel:
                AndroidUtil.callAndroid(AndroidUtil.ACTION_EXIT_BACK);
                break;
            case EscapeType.SucceedPanel:
                AndroidUtil.callAndroid(AndroidUtil.ACTION_EXIT_BACK);
                break;
        }
    }

    /// <summary>
    /// 动画完成后关闭设置面板
    /// </summary>
    public void CloseSettingsPanel()
    {
        Invoke("DelayClose", .1f);
    }

    public void DelayClose()
    {
        escapeType = EscapeType.Gaming;
        SettingPanel.SetActive(false);
    }

    public void OpenSetting()
    {
        escapeType = EscapeType.Setup;
        SettingPanel.SetActive(true);
    }


    public void ReGame()
    {
        Scr_Fade.SetScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Skip()
    {
        Debug.Log("点击");
    }
}
