namespace Zalrilia.Apis.CommonControl.Quote
{
    /// <summary>
    /// 排序列
    /// </summary>
    public enum QuoteSortColumn
    {
        /// <summary>
        /// 空
        /// </summary>
        None = 0,
        /// <summary>
        /// 涨跌幅
        /// </summary>
        ChangeRate = 10,
        /// <summary>
        /// 最新价
        /// </summary>
        Last = 11,
        /// <summary>
        /// 涨跌
        /// </summary>
        Change = 12,
        /// <summary>
        /// 持仓
        /// </summary>
        TotalVolume = 14,
        /// <summary>
        /// 现量
        /// </summary>
        Volume = 15,
        /// <summary>
        /// 开盘
        /// </summary>
        Open = 17,
        /// <summary>
        /// 昨收
        /// </summary>
        Preclose = 18,
        /// <summary>
        /// 最高
        /// </summary>
        High = 19,
        /// <summary>
        /// 最低
        /// </summary>
        Low = 20,
        /// <summary>
        /// 成交额
        /// </summary>
        TotalTurnover = 21,
        /// <summary>
        /// 振幅
        /// </summary>
        Amplitude = 22,
        /// <summary>
        /// 买价
        /// </summary>
        Bid = 29,
        /// <summary>
        /// 卖价
        /// </summary>
        Ask = 30
    }
}
