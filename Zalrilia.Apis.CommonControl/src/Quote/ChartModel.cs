using System;
namespace Zalrilia.Apis.CommonControl.Quote
{
    /// <summary>
    /// 菜单类型
    /// </summary>
    public enum MenuType
    {
        /// <summary>
        /// KLine菜单
        /// </summary>
        KLine = 0,
        /// <summary>
        /// 画线工具
        /// </summary>
        Line = 2,
        /// <summary>
        /// 指标
        /// </summary>
        Index = 3
    }

    /// <summary>
    /// 主图指标
    /// </summary>
    public enum MainIndex
    {
        /// <summary>
        /// 均线
        /// </summary>
        MAL = 0,
        /// <summary>
        /// 布林
        /// </summary>
        Boll = 1,
        /// <summary>
        /// 无
        /// </summary>
        None
    };
    /// <summary>
    /// 复权类型
    /// </summary>
    public enum ResumeType
    {
        /// <summary>
        /// 前复权
        /// </summary>
        Forward = 0,
        /// <summary>
        /// 后复权
        /// </summary>
        Backward = 1,
        /// <summary>
        /// 自定义前复权
        /// </summary>
        CustomForward = 2,
        /// <summary>
        /// 自定义后复权
        /// </summary>
        CustomBackward = 3
    };

    /// <summary>
    /// 添加位置
    /// </summary>
    public enum AddPlace
    {
        /// <summary>
        /// 上部
        /// </summary>
        Up = 1,
        /// <summary>
        /// 下部
        /// </summary>
        down = 2
    };

    /// <summary>
    /// 操作行为消息ID
    /// </summary>
    public enum QuoteControlMessage
    {
        /// <summary>
        /// 品种切换
        /// </summary>
        QuoteClear = 3,
        /// <summary>
        /// 品种打开
        /// </summary>
        QuoteOpen = 4,
        /// <summary>
        /// 品种关闭
        /// </summary>
        QuoteClose = 5,
       
        /// <summary>
        /// 平衡价
        /// </summary>
        BalancePrice = 11,
    }
    /// <summary>
    /// IN 指标窗口对品种的操作
    /// 指标图像区域
    /// </summary>
    public enum ChartArea
    {
        /// <summary>
        /// 指标的主图范围：Chart中除下列部分（都随零指标）
        /// </summary>
        ChartRim,
        /// <summary>
        /// 虚拟坐标位置 价格坐标：指标，时间轴的左边
        /// </summary>
        LeftEdge,
        /// <summary>
        /// 右边
        /// </summary>
        RightEdge,
        /// <summary>
        /// 状态标签（随零指标）
        /// </summary>
        IndexTip,
        /// <summary>
        /// 底边
        /// </summary>
        BottomEdge,
        /// <summary>
        /// 顶边
        /// </summary>
        TopEdge,
        /// <summary>
        /// 周期指标
        /// </summary>
        CycleTip,
        /// <summary>
        /// 工具箱
        /// </summary>
        ToolBoxTip
    }
}
