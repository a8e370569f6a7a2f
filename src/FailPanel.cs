/*
 * Drives the failure panel. On each enable it shows either the Survive child, while reviveTime
 * still allows a revive, or the Failure child, and shows UISetting.value as a percentage. Update
 * counts stayTime down at 1.5 times real speed and plays a tick each time the shown whole number
 * changes. The player can continue by watching an ad or by paying 50 from key "C"; both paths end
 * in obstacleRotator.Revive. Skip switches to Failure, Regame reloads the current scene through
 * Scr_Fade, and OnDisable resets the children and stayTime.
 */
using Assets.Scripts.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FailPanel : MonoBehaviour
{
    public Text RegamePercent;
    public Text OverPercent;
    public Text CountDown;

    public Button suviveButton, adSuviveButton;

    public int reviveTime = 1;
    public float stayTime = 5f;

    private int shownNumber;

    void Update()
    {

        if (CountDown && stayTime > 0)
        {
            // The subtraction happens inside the call. With stayTime 5 and deltaTime 0.02,
            // stayTime becomes 4.97 and CeilToInt shows 5; it shows 4 only once stayTime drops
            // below 4.
            int currentValue = Mathf.CeilToInt(stayTime -= Time.deltaTime * 1.5f);
            // shownNumber starts at 0, so the first counted frame also plays a tick.
            if (!shownNumber.Equals(currentValue))
            {
                shownNumber = currentValue;
                scr_Audio.AudShot.PlayOneShot(scr_Audio.AC_timeDown);
            }
            CountDown.text = currentValue.ToString();
        }
    }

    private void OnEnable()
    {
        Debug.Log("reviveTime:" + reviveTime); 
        // A coin revive needs at least 50 under key "C". A missing key counts as 200.
        if (PlayerPrefs.GetInt("C",200) >= 50)
        {
            suviveButton.interactable = true;
        }
        else
        {
            suviveButton.interactable = false;
        }

        // Each enable that offers Survive uses up one of reviveTime. Once it reaches 0, later
        // enables of this instance go straight to Failure.
        if (reviveTime > 0)
        {
            reviveTime--;
            RegamePercent.text = Mathf.Round(UISetting.value * 100f) + "%";
            transform.Find("Failure").gameObject.SetActive(false);
            transform.Find("Survive").gameObject.SetActive(true);
        }
        else
        {
            OverPercent.text = Mathf.Round(UISetting.value * 100f) + "%";
            transform.Find("Survive").gameObject.SetActive(false);
            transform.Find("Failure").gameObject.SetActive(true);
        }
        // Shows the truncated start value until Update begins counting.
        CountDown.text = ((int)stayTime).ToString();
    }

    public void ContinueByAd()
    {
        if (!AndroidUtil._isAudit)
        {
            scr_Audio.Bg.Pause();
            scr_Audio.AudShot.enabled = false;
            UISetting.escapeType = EscapeType.AD;
            // The first callback restores audio and returns escape handling to the fail panel. The
            // second also starts the fade, revives the player and sets the state back to Gaming.
            AndroidUtil.callPay(AndroidUtil.ACTION_AD_WATCH, new WatchingVedio(() =>
                {

                    UISetting.escapeType = EscapeType.FailurePanel;
                    if (StartScene.bl_SetBgm)
                    {
                        scr_Audio.Bg.Play();
                    }
                    if (StartScene.bl_SetSounds)
                    {
                        scr_Audio.AudShot.enabled = true;
                    }
                }, () =>
                {
                    Scr_Fade.bl_darkToLight = true;
                    obstacleRotator.Revive();
                    if (StartScene.bl_SetBgm)
                    {
                        scr_Audio.Bg.Play();
                    }
                    if (StartScene.bl_SetSounds)
                    {
                        scr_Audio.AudShot.enabled = true;
                    }
                    UISetting.escapeType = EscapeType.Gaming;
                }));
        }
    }

    public void ContinueByCoins()
    {
        // This relies on OnEnable having made the button interactable only for a balance of 50 or
        // more. Here 50 is subtracted and the new total is shown in UISetting.coinsCount.
        PlayerPrefs.SetInt("C", PlayerPrefs.GetInt("C",200) - 50);
        UISetting.coinsCount.text = PlayerPrefs.GetInt("C", 200).ToString();
        Scr_Fade.bl_darkToLight = true;
        obstacleRotator.Revive();
    }
    public void Skip()
    {
        OverPercent.text = Mathf.Round(UISetting.value * 100f) + "%";
        transform.Find("Survive").gameObject.SetActive(false);
        transform.Find("Failure").gameObject.SetActive(true);
    }

    public void Regame()
    {
        UISetting.escapeType = EscapeType.Gaming;
        gameObject.SetActive(false);
        // Deactivating first runs OnDisable, which hides both children and resets stayTime before
        // the fade reloads the same build index.
        Scr_Fade.SetScene(SceneManager.GetActiveScene().buildIndex);
    }

    void OnDisable()
    {
        transform.Find("Survive").gameObject.SetActive(false);
        transform.Find("Failure").gameObject.SetActive(false);
        stayTime = 5f;
    }
}
