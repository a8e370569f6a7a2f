/*
 * Backs the level-complete panel's buttons. AudioAd requests a rewarded ad through
 * AndroidUtil.callPay and pauses music and sounds meanwhile; both callbacks restore audio
 * according to the settings. The second callback also adds four times finishTrigger.awardCount to
 * key "C" and disables the ad button and its pulse. NextDirectLy adds the plain award, advances
 * key "L" by one and fades to the next scene.
 */
using Assets.Scripts.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SucceedPanel : MonoBehaviour
{
    public Button AdButton;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void AudioAd()
    {
        if (!AndroidUtil._isAudit)
        {
            scr_Audio.Bg.Pause();
            scr_Audio.AudShot.enabled = false;
            UISetting.escapeType = EscapeType.AD;
            AndroidUtil.callPay(AndroidUtil.ACTION_AD_WATCH, new WatchingVedio(() =>
            {
                if (StartScene.bl_SetBgm)
                {
                    scr_Audio.Bg.Play();
                }
                if (StartScene.bl_SetSounds)
                {
                    scr_Audio.AudShot.enabled = true;
                }
                UISetting.escapeType = EscapeType.SucceedPanel;
            }, () =>
            {
                PlayerPrefs.SetInt("C", PlayerPrefs.GetInt("C", 200) + finishTrigger.awardCount * 4);
                UISetting.coinsCount.text = PlayerPrefs.GetInt("C", 200).ToString();
                AdButton.interactable = false;
                AdButton.transform.localScale = Vector3.one;
                // The scale is reset first, because a disabled GraphicsAnim stops wherever it was
                // in its pulse.
                AdButton.GetComponent<GraphicsAnim>().enabled  = false;
                if (StartScene.bl_SetBgm)
                {
                    scr_Audio.Bg.Play();
                }
                if (StartScene.bl_SetSounds)
                {
                    scr_Audio.AudShot.enabled = true;
                }
                UISetting.escapeType = EscapeType.SucceedPanel;
               
            }));
        }
        else
        {
            // In audit mode no ad is shown: the panel closes and the level advances without any
            // coins.
            gameObject.SetActive(false);
            PlayerPrefs.SetInt("L", PlayerPrefs.GetInt("L", 0) + 1);
            // The requested scene is the new "L" plus 1. For example, "L" at 3 is stored as 4 and
            // scene 5 is requested; SetScene caps it at 59.
            Scr_Fade.SetScene(PlayerPrefs.GetInt("L", SceneManager.GetActiveScene().buildIndex) + 1);
        }
    }
    public void NextDirectLy()
    {
        UISetting.escapeType = EscapeType.Gaming;
        // Re-enables the ad button, which a rewarded-ad callback may have disabled.
        AdButton.interactable = true;
        gameObject.SetActive(false);
        PlayerPrefs.SetInt("C", PlayerPrefs.GetInt("C",200) + finishTrigger.awardCount);
        UISetting.coinsCount.text = PlayerPrefs.GetInt("C", 200).ToString();
        PlayerPrefs.SetInt("L", PlayerPrefs.GetInt("L", 0) + 1);
        Scr_Fade.SetScene(PlayerPrefs.GetInt("L",SceneManager.GetActiveScene().buildIndex) + 1);
    }
}
