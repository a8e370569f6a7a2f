/*
 * Hides the listed buttons while disabled and shows them delayTime seconds after each enable. When
 * isActiveAdInThisPanel is set, a pause ad is also requested 0.2 seconds after the reveal, unless
 * AndroidUtil._isAudit is true.
 */
using Assets.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;

public class DelayShowBtn : MonoBehaviour
{
    public Button[] btns;
    public float delayTime;
    public bool isActiveAdInThisPanel = true;
    private void OnDisable()
    {
        // Cancelling pending Invokes keeps a reveal or ad request scheduled before the panel
        // closed from firing later.
        CancelInvoke();
        foreach (var button in btns)
            button.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        Invoke("ChangeVisible", delayTime);
    }

    void ChangeVisible()
    {
        foreach (var button in btns)
            button.gameObject.SetActive(true);
        if (isActiveAdInThisPanel)
        Invoke(nameof(DelayPauseAD), 0.2f);
    }

    void DelayPauseAD()
    {
        if (!AndroidUtil._isAudit)
            AndroidUtil.showPauseAd(false, 0f);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
