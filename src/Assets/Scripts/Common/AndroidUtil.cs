/*
 * Bridges Unity game code to a Java helper on Android and runs the in-game rating prompt. Most
 * static methods get the JniUtil class, read its static util object and call a named Java method
 * on it. Off Android they do nothing except log. getIntValue, getBoolValue and getStringValue
 * return remote settings, or the caller's default off Android or on error. ShowRate combines those
 * settings with PlayerPrefs counters to decide when the rating panel opens. callPay stores a
 * WatchingVedio, which ReceiverResult reports to once and then clears.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Common
{
    /// <summary>
    /// 调用Andriod的方法统一处理
    /// </summary>
    public class AndroidUtil : MonoBehaviour
    {
        /// <summary>  
        /// 通知设置面板的回调函数  
        /// </summary>  
        /// <param name="type">设置返回，菜单/关闭）</param>  
        public delegate void OnInterfaceEven(AdType type);


        /// <summary>
        /// UISetting reads this flag. When it is true, the banner is never scheduled, and Escape at
        /// level start quits the app directly instead of sending the Android exit action.
        /// </summary>
        public static bool _isAudit = false;

        # region 安卓回调功能代码

        //状态码：
        //                 进入游戏画面 以 进游戏为例 点击进入游戏按钮后方法会调起 以下方法
        //                 退出游戏画面 以 进游戏为例 返回键后方法调起 以下方法
        //                 actionCode   对应action（ACTION_CODE 由Unity发送原语给Android）
        private static int STATE_PAUSE = 10;//进入
        private static int STATE_RESUME = 20;//退出
        private static int STATE_FINISH = 30;//销毁

        /// <summary>
        /// Holds one pending rewarded-video listener. A second callPay before a result arrives
        /// replaces the first, and ReceiverResult sets it back to null after reporting.
        /// </summary>
        private static WatchingVedio _mWatching;

        # endregion

        /// <summary>
        /// callAndroid and callPay send these codes unchanged as ints, so each value must match
        /// what the Java side expects.
        /// </summary>
        public static int ACTION_SHARE = 1100;//分享
        public static int ACTION_SHARE_SUCCESS = 1101;//分享成功
        public static int ACTION_SHARE_FAIL = 1102;//分享失败
        public static int ACTION_FEEDBACK = 1110;//意见反馈
        public static int ACTION_RATE = 1201;//好评
        public static int ACTION_RATE_SYS = 1202;//系统好评
        public static int ACTION_EXIT = 1301;//退出
        public static int ACTION_EXIT_BACK = 1302;//退出游戏wallBackAppDeter

        public static int ACTION_AD_PAUSE = 2000;//插屏广告(暂停广告)
        public static int ACTION_AD_PAUSE_CLOSE = 2106;//插屏广告(暂停广告)
        public static int ACTION_AD_RESULT = 2001;//好评广告(结果广告)
        public static int ACTION_MORE = 2002;//更多精彩
        public static int ACTION_AD_WATCH = 2200;//看视频广告
        public static int ACTION_AD_WATCH_NEW = 1999;//看视频广告
        public static int ACTION_TO_APP = 2003;//应用列表
        public static int ACTION_TO_APP_RANDOM = 2008;//随机应用
        public static int ACTION_TO_WECHAT = 2004;//关注公众号
        public static int ACTION_TO_WECHAT_AUTO = 2005;//关注公众号(自动关注，自动后台领取金币)
        public static int ACTION_ATTENTION_WECHAT = 2006;//关注公众号后返回界面
        public static int ACTION_EXCHANGE_CODE = 2007;//兑换码
        public static int ACTION_RANKS = 3000;//好友排行榜
        public static int ACTION_RANKS_LOGIN = 3001;//登录排行榜
        public static int ACTION_RANKS_SUBMIT = 3002;//提交数据
        public static int ACTION_BANNER_SHOW = 2102;// 显示Banner
        public static int ACTION_BANNER_HIDE = 2103;// 隐藏Banner
        private void Awake()
        {
            // If another AndroidUtil already exists, this copy destroys its whole GameObject and
            // returns before DontDestroyOnLoad, so only the first instance persists across scenes.
            if (FindObjectsOfType(typeof(AndroidUtil)).Length > 1)
            {
                Destroy(gameObject);
                return;
            }
            DontDestroyOnLoad(gameObject);
        }

        /// <summary> 2.0统一调用方法
        /// 调用安卓端方法
        /// </summary>
        /// <param name="actionCode">action对应的代号.</param>
        public static void callAndroid(int actionCode)
        {
            Debug.Log("事件码 >>> callAndroid actionCode:" + actionCode);
            // Outside Android the call is only logged, so the editor runs without the Java layer.
            if (Application.platform == RuntimePlatform.Android)
            {
                // The Java class and its util object are looked up again on every call. Nothing
                // here catches a failure, so exceptions reach the caller: ShowBannerAd catches
                // them and HideBannerAd does not.
                AndroidJavaClass jo = new AndroidJavaClass("com.util.JniUtil");
                AndroidJavaObject ajo_context = jo.GetStatic<AndroidJavaObject>("util");
                ajo_context.Call("jniCall", actionCode);
            }
        }

        /// <summary>
        /// 显示原生广告
        /// </summary>
        public static void showNativeView(float top)
        {

            Debug.Log("原生广告 >>> showNativeView :" + top);
            Debug.Log(string.Format("Screen.width:{0},Screen.height:{1}", Screen.width, Screen.height));
            if (Application.platform == RuntimePlatform.Android)
            {
                // Any exception from the Java call is caught and only logged, so the game goes on
                // without the ad.
                try
                {
                    var jc = new AndroidJavaClass("com.util.JniUtil");
                    var ajo_context = jc.GetStatic<AndroidJavaObject>("util");
                    ajo_context.Call("showNativeView", top);
                    Debug.Log("===showNativeView--succeeded");
                }
                catch
                {
                    Debug.Log("广告调用失败---------showNativeView----------原生广告");
                }
            }
        }

        /// <summary>
        /// 暂停广告 插屏
        /// </summary>
        public static void showPauseAd(bool isSupportNative, float top)
        {

            Debug.Log("暂停广告(插屏) >>> showPauseAd:" + isSupportNative + " top:" + top);
            if (Application.platform == RuntimePlatform.Android)
            {
                try
                {
                    var jc = new AndroidJavaClass("com.util.JniUtil");
                    var ajo_context = jc.GetStatic<AndroidJavaObject>("util");
                    ajo_context.Call("showPauseAd", isSupportNative, top);
                    Debug.Log("===showPauseAd--succeeded");
                }
                catch
                {
                    Debug.Log("广告调用失败---------showPauseAd----------暂停广告");
                }
            }
        }
        /// <summary>
        /// 檢查是否需要弹出好评提示，并且开启了开关
        /// </summary>
        /// <returns></returns>
        /// 

        public event OnInterfaceEven _eventInterface;
        /// <summary>
        /// Decides whether to open the rating panel and returns true only when it did. It reads
        /// three PlayerPrefs counters, the remote isShowRate switch and the remote start index and
        /// interval. It advances the request counter before returning whatever the outcome.
        /// </summary>
        public bool ShowRate(Transform comment)
        {
            //打开游戏界面则统计数字加1（仅統計有展示的情况 如果有弹出好评广告或者好评广告关闭 则统计数字不进行+1操作）
            //进行判断显示好评广告 或者 调用安卓退出游戏提示广告（调用wallBackAppDeter）

            bool flag = false;
            // PlayerPrefs.GetInt returns 0 for missing keys, so all three counters start at 0.
            // isShow becomes nonzero once prompting has ended for good.
            int showcount = PlayerPrefs.GetInt("showRateCount");//用于控制游戏每局好评弹出次数限制三次询问（成功两次则提示进行好评动作）上线显示一次
            int reqCount = PlayerPrefs.GetInt("rate_reqcount");//统计点击娱乐化按钮次数  默认情况 到 下次点击 
            int isshow = PlayerPrefs.GetInt("isShow");

            Debug.Log("广告》》getBoolValue" + getBoolValue("isShowRate", true));
            // Off Android, or on error, the switch defaults to true, so the counting logic also
            // runs in the editor.
            if (getBoolValue("isShowRate", true))
            {
                // The fallbacks are rate_index and rate_interval, both 3. interval is the divisor
                // below and must not be 0.
                int index = getIntValue("rate_index", rate_index);//从第几次开始调用
                int interval = getIntValue("rate_interval", rate_interval);
                // A request is eligible when the stored count is past index and its remainder by
                // interval equals interval minus 2. With both at 3, counts 4, 7, 10 and so on
                // qualify, since 4 % 3 = 1. With interval 1 the target is -1, which a count rising
                // from 0 never gives.
                if (reqCount > index && reqCount % interval == interval - 2)
                {
                    Debug.Log("广告页面是否显示：" + isshow);
                    if (isshow == 0)
                    {//1.判断是否显示过
                        // Each eligible request raises showRateCount, even if the user declined
                        // before. The panel therefore opens on at most five eligible requests, and
                        // the sixth sets isShow to 1 without showing anything.
                        showcount += 1;
                        PlayerPrefs.SetInt("showRateCount", showcount);
                        if (showcount > 5)
                        {
                            PlayerPrefs.SetInt("isShow", ++isshow);
                            flag = false;
                        }
                        else
                        {
                            flag = true;
                            // comment must have children Mask, Comment/Yes and Comment/No. If one
                            // is missing, Find returns null and the call throws.
                            comment.gameObject.SetActive(true);
                            comment.Find("Mask").gameObject.SetActive(true);
                            //同意好评
                            comment.Find("Comment/Yes").GetComponent<Button>().onClick.RemoveAllListeners();
                            comment.Find("Comment/Yes").GetComponent<Button>().onClick.AddListener(() =>
                            {
                                Debug.Log("用户给了好评");
                                callAndroid(ACTION_RATE);
                                _eventInterface?.Invoke(AdType.Active_showRate);
                                comment.gameObject.SetActive(false);
                                comment.Find("Mask").gameObject.SetActive(false);
                                // isshow was 0 here, so accepting stores 1 and ends all later
                                // prompts. Declining leaves isShow at 0, so prompting continues
                                // until the count limit.
                                PlayerPrefs.SetInt("isShow", ++isshow);
                            });
                            //取消
                            comment.Find("Comment/No").GetComponent<Button>().onClick.RemoveAllListeners();
                            comment.Find("Comment/No").GetComponent<Button>().onClick.AddListener(() =>
                            {
                                Debug.Log("用户取消了好评广告");
                                comment.gameObject.SetActive(false);
                                comment.Find("Mask").gameObject.SetActive(false);
                            });
                        }
                    }
                    else
                    {//设置好评弹出次数
                        flag = false;
                    }
                }
            }
            // The counter advances after the check, so the first call tests count 0.
            reqCount += 1;
            PlayerPrefs.SetInt("rate_reqcount", reqCount);
            Debug.Log("reqCount：" + reqCount);
            return flag;
        }

        // 好评界面
        public void showResultAd(Transform comment, bool isSupportNative, float top)
        {
            // ShowRate runs first, so every call also advances the rating counters and may open
            // the panel.
            bool flag = ShowRate(comment);
            Debug.Log("好评广告 >>> showResultAd:" + isSupportNative + " top:" + top + "  isShowRate:" + flag);
            if (Application.platform == RuntimePlatform.Android)
            {
                try
                {
                    var jc = new AndroidJavaClass("com.util.JniUtil");
                    var ajo_context = jc.GetStatic<AndroidJavaObject>("util");
                    Debug.Log("广告flag>>>>>>>>>>>>>>" + flag);
                    // When the rating panel opened, the result ad is requested with false and 0
                    // whatever the arguments. Otherwise the caller's flag and top are passed
                    // through.
                    if (flag)
                    {
                        
                            ajo_context.Call("showResultAd", false, 0f);
                            Debug.Log("广告===showResultAd--Succeeded");
                        
                    }
                    else
                    {
                        ajo_context.Call("showResultAd", isSupportNative, top);
                        Debug.Log("广告===isSupportNative--Succeeded");
                    }
                }
                catch (Exception e)
                {
                    Debug.Log("好评广告调用失败--showResultAd：" + e);
                }
            }
        }

        /// <summary>
        /// 直接弹出好评界面
        /// </summary>
        /// <param name="comment"></param>
        /// <param name="isSupportNative"></param>
        /// <param name="top"></param>
        public void showResultAdDirectly(Transform comment, bool isSupportNative, float top)
        {
            // Opens the panel without any counter check and leaves isShow and showRateCount alone.
            // comment must hold a Comment child, so the mask and buttons sit one level deeper than
            // in ShowRate.
            comment.gameObject.SetActive(true);
            comment.Find("Comment/Mask").gameObject.SetActive(true);
            comment.Find("Comment/Comment/Yes").GetComponent<Button>().onClick.RemoveAllListeners();
            comment.Find("Comment/Comment/Yes").GetComponent<Button>().onClick.AddListener(() =>
            {
                Debug.Log("用户给了好评");
                callAndroid(ACTION_RATE);
                _eventInterface?.Invoke(AdType.Active_showRate);
                comment.gameObject.SetActive(false);
                comment.Find("Comment/Mask").gameObject.SetActive(false);
            });
            comment.Find("Comment/Comment/No").GetComponent<Button>().onClick.RemoveAllListeners();
            comment.Find("Comment/Comment/No").GetComponent<Button>().onClick.AddListener(() =>
            {
                Debug.Log("用户取消了好评广告");
                comment.gameObject.SetActive(false);
                comment.Find("Comment/Mask").gameObject.SetActive(false);
            });

            if (Application.platform == RuntimePlatform.Android)
            {
                try
                {
                    var jc = new AndroidJavaClass("com.util.JniUtil");
                    var ajo_context = jc.GetStatic<AndroidJavaObject>("util");

                    // Without native support the offset is dropped and 0 is sent, as in
                    // showResultAd.
                    if (!isSupportNative)
                    {
                        Debug.Log("调了不支持原生的好评广告");
                        ajo_context.Call("showResultAd", false, 0f);
                        Debug.Log("===showResultAd--Succeeded");
                    }
                    else
                    {
                        Debug.Log("调了支持原生好评广告");
                        ajo_context.Call("showResultAd", isSupportNative, top);
                    }
                }
                catch (Exception e)
                {
                    Debug.Log("好评广告调用失败--showResultAd：" + e);
                }
            }
        }

        public static void ShowBannerAd()
        {
            try
            {
                Debug.Log("展示Banner >>> showBannerAd");
                callAndroid(ACTION_BANNER_SHOW);
            }
            catch
            {
                Debug.Log("广告调用失败---------callPay----------视频广告");
            }
        }
        public static void HideBannerAd() => callAndroid(ACTION_BANNER_HIDE);
        /// <summary>
        /// 关闭原生广告
        /// </summary>
        public static void closeNativeView()
        {
            Debug.Log("关闭原生广告 >>> closeNativeView");
            if (Application.platform == RuntimePlatform.Android)
            {
                var jc = new AndroidJavaClass("com.util.JniUtil");
                var ajo_context = jc.GetStatic<AndroidJavaObject>("util");
                ajo_context.Call("closeNativeView");
            }
        }

        /// <summary>
        /// 获取广告数据 int类型
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultV"></param>
        /// <returns></returns>
        public static int getIntValue(string key, int defaultV)
        {
            // Returns the Java value for key on Android. Off Android, or when the call throws, it
            // returns defaultV, which is therefore also the editor value.
            try
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    var jc = new AndroidJavaClass("com.util.JniUtil");
                    var ajo_context = jc.GetStatic<AndroidJavaObject>("util");
                    return ajo_context.Call<int>("getIntValue", key);
                }
            }
            catch (Exception e)
            {
            }
            return defaultV;


        }

        public static string isOpenVideo = "isOpenVideo";
        /// <summary>
        /// These are ShowRate's fallback interval and start index when the remote values cannot be
        /// read.
        /// </summary>
        public static int rate_interval = 3;
        public static int rate_index = 3;
        /// <summary>
        /// 获取广告数据 bool类型
        /// </summary>
        /// <param name="key"></param>
        /// <param name="flag"></param>
        /// <returns></returns>
        public static bool getBoolValue(string key, bool flag)
        {
            // Uses the same fallback rule as getIntValue, and also logs failures.
            try
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    var jc = new AndroidJavaClass("com.util.JniUtil");
                    var ajo_context = jc.GetStatic<AndroidJavaObject>("util");
                    return ajo_context.Call<bool>("getBoolValue", key);
                }
            }
            catch (Exception e)
            {
                Debug.Log("广告获取Bool失败");
            }
            return flag;


        }
        /// <summary>
        /// 获取广告网络信息
        /// </summary>
        /// <param name="key"></param>
        /// <param name="dv"></param>
        /// <returns></returns>
        public static string getStringValue(string key, string dv)
        {
            // Returns dv off Android or on any exception.
            try
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    var jc = new AndroidJavaClass("com.util.JniUtil");
                    var ajo_context = jc.GetStatic<AndroidJavaObject>("util");
                    return ajo_context.Call<string>("getStringValue", key);
                }
            }
            catch (Exception e)
            {
            }
            return dv;


        }

        #region 看视频广告

        /// <summary>
        /// 震动
        /// </summary>
        public static void Vibrate(int s)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                try
                {
                    // Unlike the other calls, this one targets the current Unity activity rather
                    // than JniUtil. The using block disposes the class handle afterwards.
                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        jc.GetStatic<AndroidJavaObject>("currentActivity").Call("Vibrate", s);
                    }
                    Debug.Log("震动成功");
                }
                catch (Exception e)
                {
                    Debug.Log("震动失败 : " + e.Message);
                }
            }
        }
        /// <summary>
        /// 激励视频
        /// </summary>
        /// <param name="actionCode"></param>
        /// <param name="watch"></param>
        public static void callPay(int actionCode, WatchingVedio watch)
        {
            // The listener is stored first so that ReceiverResult can report to it, whether the
            // result comes later or at once below.
            _mWatching = watch;
            Debug.Log("视频广告 >>> callAndroid actionCode:" + actionCode);
            if (Application.platform == RuntimePlatform.Android)
            {
                try
                {
                    Debug.Log("广告进来-----callPay----------视频广告");
                    var jc = new AndroidJavaClass("com.util.JniUtil");
                    var ajo_context = jc.GetStatic<AndroidJavaObject>("util");
                    ajo_context.Call("callPay", actionCode);
                    Debug.Log("===callPay--Succeeded");
                }
                catch (Exception e)
                {
                    Debug.Log("callPay视频广告调用失败：" + e);
                }
            }
            else
            {
                // Off Android a result is built at once with flag 0, for example
                // {"code":2200,"flag":0}. It never matches the success text, so the listener
                // always gets _mPlayFailure here.
                new AndroidUtil().ReceiverResult("{\"code\":" + actionCode + ",\"flag\":0}");
            }
        }
        /// <summary>
        /// 安卓守护接收广告播放完成的方法
        /// </summary>
        /// <param name="json"></param>
        public void ReceiverResult(string json)
        {
            Debug.Log("===android call data:" + json);
            if (_mWatching != null)
            {
                // Success requires an exact string match of code 2200 with flag 1. Any other text
                // counts as failure, including another code, extra spacing or a different key
                // order.
                if ("{\"code\":2200,\"flag\":1}".Equals(json))
                {
                    _mWatching._mPlaySuccess();
                }
                else
                {
                    _mWatching._mPlayFailure();
                }
            }
            // The listener is cleared after every result, so each callPay is resolved at most
            // once.
            _mWatching = null;
        }
        #endregion

    }
}
