/*
 * Handles reaching the finish. When a Player-tagged collider enters, it sets gameOver, rolls
 * awardCount, resumes the player's spline at speed 2 in an idle pose and plays the level-complete
 * sound. After 1.2 seconds it opens LevelComplete, with a result ad unless in audit mode. It also
 * listens to AndroidUtil's event and, on Active_showRate, grants four times awardCount one second
 * later. awardCount is static, so SucceedPanel reads the same roll.
 */
using Assets.Scripts.Common;
using SWS;
using UnityEngine;

public class finishTrigger : MonoBehaviour
{
    public GameObject player, levelComplete, finishParticles;
    /// <summary>
    /// gameOver is static so other scripts can see that a finish happened; OnDisable clears it.
    /// </summary>
    public static bool gameOver = false;
    public static int awardCount = 20;
    AndroidUtil _androidUtil;
    void Start()
    {
        levelComplete = FindObjectOfType<UISetting>().transform.Find("LevelComplete").gameObject;

        _androidUtil = FindObjectOfType<AndroidUtil>();
        _androidUtil._eventInterface += _androidUtil__eventInterface;
    }

    private void _androidUtil__eventInterface(AdType type)
    {
        switch (type)
        {
            case AdType.WatchiVedio_Success:
            case AdType.WatchiVedio_Failure:
                break;
            case AdType.Active_showRate:
                Invoke(nameof(GetAward), 1f);
                break;
        }
    }

    private void GetAward()
    {
        PlayerPrefs.SetInt("C", PlayerPrefs.GetInt("C", 200) + awardCount * 4);
        UISetting.coinsCount.text = PlayerPrefs.GetInt("C", 200).ToString();
    }

    void OnDisable()
    {
        gameOver = false;
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            gameOver = true;
            // Random.Range with ints excludes the upper bound, so the award is 15 to 24.
            awardCount = Random.Range(15, 25);
            UISetting.addCoinsCount.text = awardCount + "+";
            UISetting.escapeType = EscapeType.SucceedPanel;
            // Each child of the player's child 1 is placed at local y -4 before that child is
            // shown.
            for (int i = 0; i < player.gameObject.transform.GetChild(1).transform.childCount; i++)
            {
                player.gameObject.transform.GetChild(1).transform.GetChild(i).localPosition = new Vector3(0, -4, 0);
            }
            player.gameObject.transform.GetChild(1).gameObject.SetActive(true);
            FindObjectOfType<splineMove>().ChangeSpeed(2f);
            FindObjectOfType<ChangeSkin>().TurnIdle();
            FindObjectOfType<ChangeSkin>().RecoverStandSpeed = 1;
            FindObjectOfType<splineMove>().Resume();
            scr_Audio.AudShot.PlayOneShot(scr_Audio.AC_nextLevel);
            // Lets LevelSetting pick one more random level when the saved level is 60 or above.
            LevelSetting.random = true;
            Invoke("DelayShowPanel", 1.2f);
        }
    }

    void DelayShowPanel()
    {
        levelComplete.gameObject.SetActive(true);
        if (!AndroidUtil._isAudit)
            _androidUtil.showResultAd(UISetting.Comment, false, 0);
    }
    public void NextDirectly()
    {
        PlayerPrefs.SetInt("C", PlayerPrefs.GetInt("C", 200) + awardCount);
        UISetting.coinsCount.text = PlayerPrefs.GetInt("C", 200).ToString();
        
        print("checkAftrFinsh :: ");
        print("saveAfterLevelComplete :: " +  PlayerPrefs.GetInt("L"));
        // This advances by build index and leaves key "L" unchanged, unlike SucceedPanel.
        Scr_Fade.SetScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
    }
}
