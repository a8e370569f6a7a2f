namespace Assets.Scripts.Common
{
    /// <summary>
    /// AndroidUtil._eventInterface 通知的广告结果
    /// </summary>
    public enum AdType
    {
        WatchiVedio_Success,//看完视频
        WatchiVedio_Failure,//没看完视频
        Active_showRate,//同意好评
    }
}
