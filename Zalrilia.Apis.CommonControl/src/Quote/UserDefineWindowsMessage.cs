namespace Zalrilia.Apis.CommonControl.Quote
{
    #region 前台自定义消息
    public enum UserDefineWindowsMessage
    {
        None = 0,
        /// <summary>
        /// Start is 1024, the Win32 WM_USER value, so these messages stay clear of system message
        /// numbers. For example, DrawLine is 1125.
        /// </summary>
        Start = 1024,
        #region Chart发送给容器
        ChangeStyleCycle = Start + 100,
        /// <summary>
        /// WPARAM:LineType
        /// </summary>
        DrawLine = Start + 101,
        /// <summary>
        /// ChangeViewFQ is pinned to Start + 105, leaving +103 and +104 unused. The members after
        /// it continue implicitly from Start + 106.
        /// </summary>
        ChangeViewCycle = Start + 102,
        /// <summary>
        /// WPARAM FQ类型 LPARAM: 0? 未知: 根据被消息起源的地址判定自己的位置
        /// </summary>
        ChangeViewFQ = Start + 105,
        /// <summary>
        /// 动态画框
        /// </summary>
        Set_ShowRect,
        SetEnableDraw,
        /// <summary>
        /// 指标部分
        /// </summary>
        SetDeleteIndex,
        SetAddIndex,
        SetRemoveAllIndex,
        GetCurIndexCount,
        /// <summary>
        /// 鼠标事件
        /// </summary>
        SetMouseEvent,
        /// <summary>
        /// 设置云交易日，以使能自动平滑延拓功能。此功能仅对金融商品有效。天勤2期以后版本支持。
        /// </summary>
        SetTradeDate,
        /// <summary>
        /// 设置昨收价，对于金融商品，在k线上计算涨跌幅需要此参数。
        /// </summary>
        SetPreclose,
        SetMouseButtonRightUp,
        SetAddWare,
        SetSacle,
        DelAppendWare,
        /// <summary>
        /// The implicit run ends here at Start + 119. SetOpenPrice is pinned to Start + 122, so
        /// +120 and +121 are unused.
        /// </summary>
        SetVolumeUnit,
        //设置开盘价格
        SetOpenPrice = Start + 122,
        SetAppendWareClosePrice,
        FormulaInfo,
        /// <summary>
        /// 指标描述信息
        /// IDispatch* param: 返回值
        /// IDispatch* pIndexInfo:
        /// </summary>
        ShowFormula,
        /// <summary>
        /// 时间：WPARAM, RV,FZZX延时时间；LPARAM,延时时间
        /// </summary>
        TRADEHOURDELAY,
        /// <summary>
        /// IDispatch* pQuoteView, double时间戳
        /// </summary>
        OPENPRICETIME,
        /// <summary>
        /// IDispatch* pQuoteView, BOOL shovTik, 可以为空
        /// </summary>
        SHOWMATIK,
        TIKVOLUMEUNIT,
        /// <summary>
        /// 复权类型
        /// </summary>
        MeanType,
        /// <summary>
        /// 获取悬浮风格
        /// </summary>
        ViewPY = Start + 132,
        /// <summary>
        /// This is Start + 133, after ViewPY at +132. ClearInvestLog is pinned to +136, so +131 and
        /// +135 are unused.
        /// </summary>
        DrawIsdisplay,
        /// <summary>
        /// 设置自动滚动
        /// </summary>
        SetAutoScroll,
        /// <summary>
        /// 清除投资日志
        /// </summary>
        ClearInvestLog = Start + 136,
        /// <summary>
        /// 显示与隐藏比例轴、价格轴
        /// </summary>
        SetAxisShow,
        /// <summary>
        /// 根据句柄清除该句柄下的投资日志
        /// </summary>
        ClearInvestLogByViewHandler,

        /// <summary>
        /// ChartDispose is Start + 139 and CreateTime is Start + 141. That leaves room below the
        /// block that starts at Start + 200.
        /// </summary>
        ChartDispose,

        CloseStatFrom,
        CreateTime,
        /// <summary>
        /// 获取图表所有视图上显示的指标 (Start + 142; the members below follow on to SetTransction,
        /// Start + 150)
        /// </summary>
        GetViewAllIndexInfo,
        /// <summary>
        /// 均线显示 WPARAM: 均价线模式
        /// </summary>
        SetAvgShow,
        /// <summary>
        /// 图表水平移动(走走) WPARAM: 1 开启
        /// </summary>
        ChartlevelMove,
        /// <summary>
        /// 图表类型 WPARAM: FinanceKlineTypeFlag
        /// </summary>
        SetChartType,
        /// <summary>
        /// 分时图清算时间 WPARAM: yyyy-MM-dd HH:mm:ss
        /// </summary>
        SetClearTime,
        /// <summary>
        /// 成交量除数 WPARAM: 除数
        /// </summary>
        SetVolumnDigt,
        /// <summary>
        /// 指标帮助
        /// </summary>
        HelpFormul,
        /// <summary>
        /// 实时数据块显示 WPARAM: 0 关闭, 1 打开
        /// </summary>
        SetRealTimeDentryDraw,
        /// <summary>
        /// 行情跳动 WPARAM: 0 关闭, 1 打开
        /// </summary>
        SetTransction,

        /// <summary>
        /// This block has explicit values from Start + 200 to Start + 217. Members added to the
        /// implicit run above must stay below Start + 200.
        /// </summary>
        OpenOrder = Start + 200,
        OpenMine = Start + 201,
        OpenDrawTool = Start + 202,
        AddToCustomBoard = Start + 203,
        OpenChartHide = Start + 204,
        OpenMouseOut = Start + 205,
        OpenMouseIn = Start + 206,
        OpenCycle = Start + 207,
        OpenReceiveHistory = Start + 208,
        OpenRequestMine = Start + 209,
        OpenKLineNode = Start + 210,
        DeleteFromCustomBoard = Start + 211,
        OpenAlarmCondition = Start + 212,
        OpenMouseEvent = Start + 213,
        OpenClickExportData = Start + 214,
        UNKNOWN_WARE_INFO = Start + 215,
        View_ZOOM_IN = Start + 216,
        View_ZOOM_OUT = Start + 217

        #endregion
    }
    #endregion
}
