using System;

namespace Assets.Scripts.Common
{
    /// <summary>
    /// 看视频广告的回调：AndroidUtil.ReceiverResult 按结果调用其中一个
    /// </summary>
    public class WatchingVedio
    {
        /// <summary>
        /// 视频没有看完
        /// </summary>
        public Action _mPlayFailure;
        /// <summary>
        /// 视频看完了
        /// </summary>
        public Action _mPlaySuccess;

        public WatchingVedio(Action playFailure, Action playSuccess)
        {
            _mPlayFailure = playFailure;
            _mPlaySuccess = playSuccess;
        }
    }
}
