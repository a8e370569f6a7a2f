/*
 * Shows a reward hint: SetAward raises the static updateGlodEvent, then floats the hint to local y
 * 300 while fading its Text over three seconds and hides it at the end.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common;

public class ReviewScreen : MonoBehaviour
{
    //被点击时粒子的合集
    public Transform comment;
    //获得奖励显示一些提示
    public GameObject awardHint;
    public GameObject mesk;
    AndroidUtil _androidUtil;
    public delegate void updateGlod();
    public static event updateGlod updateGlodEvent;

    private void SetAward()
    {
        // At least one handler must be subscribed, as the event is called directly.
        updateGlodEvent();
        awardHint.SetActive(true);
        awardHint.transform.DOLocalMoveY(300, 3f);
        awardHint.GetComponent<Text>().DOFade(0, 3f).OnComplete((() =>
        {
            awardHint.SetActive(false);
        }));
    }

}
