namespace Zalrilia.Apis.CommonControl
{
    /// <summary>
    /// 控件参数
    /// </summary>
    public static class ControlParamater
    {
        /// <summary>
        /// 明细是否打开
        /// </summary>
        public static bool TradeDetailOpened
        {
            // Shared process-wide state with no locking; default false.
            get;
            set;
        }

        /// <summary>
        /// 是否开启黑白颜色
        /// </summary>
        public static bool Black2White
        {
            // Default false until set.
            get; set;
        }
    }
}
