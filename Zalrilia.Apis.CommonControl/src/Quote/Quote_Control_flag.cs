using System;
namespace Zalrilia.Apis.CommonControl.Quote
{
    #region 枚举定义
    /// <summary>
    /// 分时快照的方向
    /// </summary>
    [Serializable]
    public enum QuoteLaneDirection
    {
        /// <summary>
        /// 从右向左
        /// </summary>
        RightToLeft = 0,
        /// <summary>
        /// 从下向上
        /// </summary>
        BottomUp
    }

    /// <summary>
    /// 品种联动的模块类型
    /// </summary>
    public enum RelevanceExpressType
    {
        /// <summary>
        /// 联动表达式
        /// </summary>
        Express,
        /// <summary>
        /// 用户板块
        /// </summary>
        UserPlate,
        /// <summary>
        /// 指数成分股
        /// </summary>
        IndexCode
    }
    #endregion
}
