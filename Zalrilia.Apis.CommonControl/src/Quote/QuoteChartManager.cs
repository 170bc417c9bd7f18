/*
 * Drives one shared chart component through static methods. Callers create or rebind chart views
 * by an integer view handle, and push ware settings, ticks, history bytes, indicators and mine
 * markers into them. They also read view state back as strings. In the other direction, the
 * chart's callbacks land in FinanceChart_OnMenuMessage and FinanceChart_RequestHistoryPrice, which
 * turn them into the static events declared here for the host to answer. Shared tables link the
 * calls: per-ware flags that gate UpdateTick, the last cycle of each view used when exporting, and
 * the list of created handles that the broadcast methods loop over. AddWare starts the chart on
 * demand, while most other members use it directly, so they need it to exist first.
 */
#region U.M.I Using Namespaces

using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Zalrilia.Quote;
using FINANCEPRICELib;
using Zalrilia.Apis.Data;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Zalrilia.Diagnostics;
using Zalrilia.Quote.Messages;
using Zalrilia.Apis.CommonControl.Quote.Chart;
using System.ComponentModel;
using System.Runtime.CompilerServices;

#endregion

namespace Zalrilia.Apis.CommonControl.Quote
{
    public static partial class QuoteChartManager
    {
        #region"快捷键消息表definedex.h line:27"

        /// <summary>
        /// Message numbers posted to chart views through PostFrameMessage and PostFrameMessage2.
        /// WM_USER is the Windows base for application-defined messages, and each FUN_ value here
        /// lies above it; for example, 1124 is WM_USER plus 100.
        /// </summary>
        private const int WM_USER = 1024;
        private const int FUN_CHANGE_STYLE_CYCLE = 1124;
        private const int FUN_DRAW_LINE = 1125;
        /// <summary>
        /// The integer PostMessage overload also looks for this value and records the new cycle for
        /// the view before it forwards the message.
        /// </summary>
        private const int FUN_CHANGE_VIEW_CYCLE = 1126;
        private const int FUN_CHANGE_VIEW_FQ = 1129;
        private const int FUN_SET_SHOWRECT = 1130;	//设置窗口重绘False 画图结束
        private const int FUN_SET_ENABLE_DRAW = 1131;	//允许X\Y轴及蜡烛画图接口-参数0:都禁止 1:都允许
        private const int FUN_SET_DEL_INDEX = 1132;	// 增加单指标函数接口 指标名称
        /// <summary>
        /// AddIndex posts this with an indicator id or name, and GetViewIndexInfo reuses the same
        /// number as a query id to read the view's indicators back.
        /// </summary>
        private const int FUN_SET_ADD_INDEX = 1133;	// 增加单指标函数接口 指标名称
        private const int FUN_SET_DEL_ALL_INDEX = 1134;	//删除所有指标接口
        /// <summary>
        /// CreateChartView posts this twice per view, once with WM_MOUSEWHEEL and once with
        /// WM_RBUTTONUP; the right-button case is the one the OpenMouseEvent branch of
        /// FinanceChart_OnMenuMessage reacts to.
        /// </summary>
        private const int FUN_SET_MOUSE_EVENT = 1136;	//设置鼠标滚轮和右键菜单事件( 0 启用鼠标滚轮 1 启用右键菜单 )
        /// <summary>
        /// GetAppendWares also uses this number as a query id, to read the appended wares of a view
        /// as a string.
        /// </summary>
        private const int FUN_SET_ADD_WARE = 1140;	//设置图表指标叠加指标（即分时std相减）
        private const int FUN_SET_TIKMIN_COORDINATE = 1141;	//设置分时上的坐标点个数
        private const int FUN_SET_DEL_APPEND_WARE = 1142;	//删除叠加商品
        private const int FUN_SET_APPEND_WARE_PRECLOSEE = 1147;	//设置叠加商品前收盘价 价格
        private const int FUN_RECONNECT_SERVER = 1159;	//重连行情
        private const int FUN_OPEN_CLICK_EXPORT_DATA = 1238;	//点击导出按钮发送刷新信号
        #endregion

        #region Delegate


        /// <summary>
        /// 当点击导出标志时候出发的事件
        /// </summary>
        [Category("Event"), Description("当点击导出标志时候出发的事件")]
        public static event EventHandler<ExportDataArgs> OpenExportData;
        /// <summary>
        /// 当点击地雷时发生
        /// </summary>
        [Description("当点击地雷时发生"), Category("Event")]
        public static event EventHandler<MineEventArgsEx> MineClicked;

        /// <summary>
        /// 当点击地雷时发生
        /// </summary>
        [Description("当点击地雷时发生"), Category("Event")]
        public static event EventHandler<InvestLogArgs> InvestLogClicked;

        /// <summary>
        /// 打开画线工具
        /// </summary>
        [Category("Event"), Description("打开画线工具")]
        public static event EventHandler<WareInfoArgs> DrawLineClicked;
        /// <summary>
        /// 添加到分类板块
        /// </summary>
        [Category("Event"), Description("添加到分类板块")]
        public static event EventHandler<WareInfoArgs> AddToBoardClicked;
        /// <summary>
        /// 从分类板块删除
        /// </summary>
        [Category("Event"), Description("从分类板块删除")]
        public static event EventHandler<WareInfoArgs> DelFromBoardClicked;
        /// <summary>
        /// 点击K线
        /// </summary>
        [Category("Event"), Description("点击K线")]
        public static event EventHandler<WareInfoArgs> OpenHistoryMinuteTik;
        /// <summary>
        /// 图表缩放
        /// </summary>
        [Category("Event"), Description("图表放大")]
        public static event EventHandler<WareInfoArgs> ViewZoomIn;

        /// <summary>
        /// 图表缩放
        /// </summary>
        [Category("Event"), Description("图表缩小")]
        public static event EventHandler<WareInfoArgs> ViewZoomOut;

        //图表数据请求
        /// <summary>
        /// 图表历史数据
        /// </summary>
        public static event EventHandler<ReqViewHisArgs> ReqViewHistory;

        /// <summary>
        /// 按右键的时候出发的事件
        /// </summary>
        public static event EventHandler<MenuPopupEventArgs> MenuPopup;

        //图表滚动
        public static event EventHandler<WareInfoArgs> ChartMoveLeve;
       //请求地雷信息
        public static event EventHandler<ReqViewHisArgs> RequestMine;

        #endregion

        #region"helper"----------------------------------------------------------------------------------------

        /// <summary>
        /// Public global-attribute object. SetSystemFileName forwards to it with no null check, so
        /// it has to be assigned before that call.
        /// </summary>
        public static GlobalAttribClass FinanceGlobal;
        /// <summary>
        /// Chart component that every view handle lives in. AddWare creates it through Init when it
        /// is null. HideTip, Dispose, UpdateTick, ExportDataToExcel, GetViewAllIndexInfo and the
        /// integer PostMessage skip their work when it is null, and the other members call it
        /// directly.
        /// </summary>
        private static PriceChartClass FinanceChart;
        /// <summary>
        /// Current history minute-tick form, or null after that form has closed; InitMainQuoteView
        /// creates it lazily.
        /// </summary>
        private static HistoryMinuteTikForm m_hisdrawing;
        /// <summary>
        /// Read through IsInited.
        /// </summary>
        private static bool m_IsInit = false;

        /// <summary>
        /// 图表历史分时窗体
        /// </summary>
        public static HistoryMinuteTikForm HistoryMinuteTikForm
        {
            get { return m_hisdrawing; }
        }

        /// <summary>
        /// 初始化历史分时视图
        /// </summary>
        /// <returns></returns>
        private static HistoryMinuteTikForm InitMainQuoteView()
        {
            // Builds a new form both when none exists and when the old one was disposed, so a
            // closed window is not reused. The FormClosed hook is attached only to the new
            // instance.
            if (m_hisdrawing == null || m_hisdrawing.IsDisposed)
            {
                m_hisdrawing = new HistoryMinuteTikForm();
                m_hisdrawing.FormClosed += new FormClosedEventHandler(m_hisdrawing_FormClosed);
            }
            return m_hisdrawing;
        }

        /// <summary>
        /// Clearing the field stops SetGoodsChange and SetPriceVolume from forwarding, and makes
        /// the next Open build a fresh form.
        /// </summary>
        private static void m_hisdrawing_FormClosed(object sender, EventArgs e)
        {
            m_hisdrawing = null;
        }

        /// <summary>
        /// 打开图表的历史分时
        /// </summary>
        /// <param name="goods"></param>
        /// <param name="exchangetime"></param>
        /// <returns></returns>
        public static HistoryMinuteTikForm Open(QuoteGoods goods, DateTime exchangetime)
        {
            // Makes sure a live form exists first; InitGoods then loads the goods and exchange
            // time into that same instance, which is returned to the caller.
            InitMainQuoteView();
            HistoryMinuteTikForm.InitGoods(goods, exchangetime);
            return HistoryMinuteTikForm;
        }

        /// <summary>
        /// Forwards goods-change data only while the form is alive; with no open form the update is
        /// dropped, not queued.
        /// </summary>
        public static void SetGoodsChange(GoodsChangeDetailEventArgs e)
        {
            if (m_hisdrawing != null && !m_hisdrawing.IsDisposed)
            {
                m_hisdrawing.SetGoodsChange(e);
            }
        }

        /// <summary>
        /// Same rule as SetGoodsChange: price-volume data goes to the form only while it exists and
        /// is not disposed.
        /// </summary>
        public static void SetPriceVolume(PriceVolumeRateEventArgs e)
        {
            if (m_hisdrawing != null && !m_hisdrawing.IsDisposed)
            {
                m_hisdrawing.SetPriceVolume(e);
            }
        }

        /// <summary>
        /// 初始化 Add一个空的合约 
        /// </summary>
        public static void AddWare(WareAttributeClass war)
        {
            // Null is rejected before anything touches the chart, so a failed call leaves the
            // chart and the flag table unchanged.
            if (war == null)
            {
                throw new ArgumentNullException("war");
            }
            // Creates the chart on first use. AppendWareToView has no such step, so it needs an
            // earlier AddWare or Init.
            if (FinanceChart == null)
            {
                Init();
            }

            FinanceChart.AddWare(war);
            FinanceChart.SetWareName(war.Ware, war.Name);
            // The flag for this exchange and code is set to false, so UpdateTick ignores ticks for
            // the ware until InitDataBaseInfrom sets the flag to true.
            SetWareFlag(war.HqExchange.ToString(),war.Ware.ToString(),false);
        }

        public static void Dispose()
        {
            // Calls the chart's Destory only when a chart exists; with none, the call does
            // nothing.
            if (FinanceChart != null)
            {
                FinanceChart.Destory();
            }
        }

        /// <summary>
        /// Adds a ware and its name the same way AddWare does, but neither creates the chart nor
        /// touches the ware flag. UpdateTick therefore depends on whatever flag the ware already
        /// has.
        /// </summary>
        public static void AppendWareToView(WareAttributeClass war)
        {
            if (war == null)
            {
                throw new ArgumentNullException("war");
            }
            FinanceChart.AddWare(war);

            FinanceChart.SetWareName(war.Ware, war.Name);
        }

        public static void HideTip()
        {
            if (FinanceChart != null)
            {
                FinanceChart.HideTip();
            }
        }

        public static bool IsInited
        {
            get { return m_IsInit; }
        }

        public static void SetSystemFileName(string fileDirectory)
        {
            FinanceGlobal.SetSystemFileName(fileDirectory);
        }

        /// <summary>
        /// 获取图表内当前显示的所有视图上显示的指标
        /// </summary>
        /// <returns></returns>
        public static string GetViewAllIndexInfo()
        {
            // GetFrameMessage2 fills indexInfo through the ref parameter, using view handle 1 as
            // given, and SubRet is discarded. With no chart the empty string comes back.
            string indexInfo = string.Empty;
            string SubRet = string.Empty;
            if (FinanceChart != null)
            {
                FinanceChart.GetFrameMessage2(1, (int)UserDefineWindowsMessage.GetViewAllIndexInfo, ref indexInfo, ref SubRet);
            }
            return indexInfo;
        }

        /// <summary>
        /// 设置图表服务器保存图片的路径
        /// </summary>
        /// <param name="fileName"></param>
        public static void SetSaveFilePath(string fileName)
        {
        }
        /// <summary>
        /// 重新获取行情
        /// </summary>
        public static void Reconnect(int viewHandle)
        {
            // wparam carries the current server time as a 14-digit yyyyMMddHHmmss string, and
            // lparam is null.
            FinanceChart.PostFrameMessage2(viewHandle, FUN_RECONNECT_SERVER, ApplicationParamater.ServerTimeNow.ToString("yyyyMMddHHmmss"), null);
        }

        #region"财经图表访问服务器的消息传送机制----------------------------------------------------------------------------------------"

        /// <summary>
        /// Chart callback asking for history bars. It puts the compact dates into dashed form,
        /// drops requests with exchange code 0, fills ReqViewHisArgs, adds the ware sort from the
        /// base-info cache when found, and raises ReqViewHistory with a null sender.
        /// ResponseHistoryData is the member that hands history bytes to the chart.
        /// </summary>
        private static void FinanceChart_RequestHistoryPrice(int lExchangeCode, string strWareCode, string strStartDate, string strEndDate, int lPriceNum, int lDataCycle)
        {
            try
            {

                // Formatting runs before the exchange check. A date string shorter than four
                // characters makes Substring throw, and the catch rethrows that exception to the
                // caller of this callback.
                string requestFrom = FormatSeverTime(strStartDate);
                string requestTo = FormatSeverTime(strEndDate);

                if (lExchangeCode == 0)
                {
                    return;
                }

                ReqViewHisArgs e = new ReqViewHisArgs();
                e.ExchangeCode = lExchangeCode.ToString();
                e.WareCode = strWareCode;
                e.DataLen = lPriceNum;
                // The end date goes into StartTime and the start date into EndTime; the
                // OpenRequestMine branch fills ReqViewHisArgs the same way.
                e.StartTime = requestTo;
                e.EndTime = requestFrom;
                // 48 is the character code of '0', so a single-digit cycle becomes its digit:
                // cycle 3 gives "3". A cycle of 10 or more gives a non-digit such as ':'.
                e.ReqType = string.Empty + (char)(lDataCycle + 48);

                //查找缓存中的品种代码
                AddinConsole.FileLog.Write("图表请求数据:"+e.ExchangeCode + " " + e.WareCode + " T:" + e.ReqType + " From:" + e.StartTime + " To:" + e.EndTime + " n:" + lPriceNum);
                // Looks up the quote base-info cache by exchange and ware; when no row is found,
                // WareSort is left unset.
                DataRow search = Caches.Find(MemoryCacheType.QuoteBaseInfo, lExchangeCode, strWareCode);
                if (search != null)
                {
                    //WareSort
                    e.WareSort = string.Empty + search["Sort"];
                }
                // The sender is null. With no subscriber the request is not passed on.
                if (ReqViewHistory != null)
                {
                    ReqViewHistory(null, e);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 消息传送机制
        /// </summary>
        /// <param name="lMessageType"></param>
        /// <param name="lSubMessageType"></param>
        /// <param name="lExchangeCode"></param>
        /// <param name="strWare"></param>
        /// <param name="strParam"></param>
        private static void FinanceChart_OnMenuMessage(int lMessageType, int lSubMessageType, int lExchangeCode, string strWare, string strParam)
        {
            try
            {
                // Any exception in this dispatcher is caught below and written to the log, so a
                // failing handler, a missing goods entry or a bad parameter string leaves a trace.
                UserDefineWindowsMessage udwm = (UserDefineWindowsMessage)lMessageType;
                // lMessageType is cast straight to UserDefineWindowsMessage. Values with no case
                // here fall through the switch and are ignored.
                switch (udwm)
                {
                    #region "图形通知获取品种信息"
                    // The chart is asking about a ware it does not know. The goods found by
                    // exchange and strParam are turned into a WareAttributeClass and registered
                    // with the chart. Unlike AddWare, this branch leaves the ware flag untouched.
                    case UserDefineWindowsMessage.UNKNOWN_WARE_INFO:
                        //未知的品种信息
                        #region"未知的品种信息"
                        QuoteGoods goods = QuoteCategoryManager.FindGoods(lExchangeCode.ToString(), strParam);
                        WareAttributeClass war = new FINANCEPRICELib.WareAttributeClass();
                        war.Name = goods.Name;
                        war.Ware = goods.GoodsCode;
                        war.Type = "0";//int->char
                        war.HqKind = "1";
                        war.Rate = 1;
                        war.SellPoint = 0;
                        war.PriceDigit = 7;
                        war.PriceType = "1";
                        war.HqWare = goods.GoodsCode;
                        war.Logo = goods.GoodsCode;
                        // Tick size comes from the decimal places: 2 places give 10 to the power
                        // -2, which is 0.01. The same value is used for display.
                        war.HqDecimal = Math.Pow(10, -goods.DecimalPlaces);
                        war.ShowDecimal = Math.Pow(10, -goods.DecimalPlaces);
                        int HqExchange = 0;
                        // A non-numeric exchange code leaves HqExchangeCode at 0, while HqExchange
                        // keeps the text form.
                        int.TryParse(goods.ExchangeCode, out HqExchange);
                        war.HqExchangeCode = HqExchange;
                        war.HqExchange = goods.ExchangeCode;
                        war.TradeHour = goods.Config.Mark ;
                        war.IsHasVolume = goods.HasVolume ? 1 : 0;
                        war.TradeDate = goods.Config.TradeDate.ToString("yyyyMMdd");
                        // Only exchange codes 17 and 18 get price limits, set ten percent either
                        // side of the previous close: a close of 100 gives 110 and 90.
                        if (goods.ExchangeCode == "17" || goods.ExchangeCode == "18")
                        {
                            //大连和郑州
                            war.HighLimit = (double)goods.Preclose * 1.1;
                            war.LowLimit = (double)goods.Preclose * 0.9;
                        }

                        // AddWare runs before SetWareName keyed by the ware code, in the same
                        // order as the public AddWare.
                        FinanceChart.AddWare(war);

                        FinanceChart.SetWareName(war.Ware, war.Name);

                        #endregion
                        break;
                    #endregion



                    case UserDefineWindowsMessage.OpenCycle:
                        // strParam carries the view handle and lSubMessageType the cycle.
                        // int.Parse throws on a non-numeric handle, and the catch at the end logs
                        // it.
                        SaveWareCycle(int.Parse(strParam), lSubMessageType);
                        break;
                    case UserDefineWindowsMessage.OpenRequestMine:
                        #region"打开地雷发送请求"

                        string requestFrom = string.Empty;
                        string requestTo = string.Empty;
                        // strParam is expected as "from,to". With no comma, arry has one element
                        // and the second date stays empty, as an empty "to" does.
                        string[] arry = strParam.Split(new char[] { ',' });
                        if (!string.IsNullOrEmpty(arry[0]))
                        {
                            requestFrom = FormatSeverTime(arry[0]);
                        }
                        if (arry.Length > 1 && !string.IsNullOrEmpty(arry[1]))
                        {
                            requestTo = FormatSeverTime(arry[1]);

                        }
                        // As in FinanceChart_RequestHistoryPrice, the "to" value goes to StartTime
                        // and the "from" value to EndTime. No DataLen or ReqType is set for mine
                        // requests.
                        ReqViewHisArgs e = new ReqViewHisArgs();
                        e.ExchangeCode = lExchangeCode.ToString();
                        e.WareCode = strWare;
                        e.StartTime = requestTo;
                        e.EndTime = requestFrom;
                        if (RequestMine != null)
                        {
                            RequestMine(null, e);
                        }
                       
                        #endregion
                        break;

                    case UserDefineWindowsMessage.View_ZOOM_IN:
                        #region"视图放大"

                        if (ViewZoomIn != null)
                        {
                            // Zoom events pass strParam as the sender, while the other events
                            // raised here pass null.
                            ViewZoomIn(strParam, 
                                new WareInfoArgs(lExchangeCode.ToString(), strWare));
                        }

                        #endregion
                        break;

                    case UserDefineWindowsMessage.View_ZOOM_OUT:
                        #region"视图缩小"

                        if (ViewZoomOut != null)
                        {
                            ViewZoomOut(strParam, 
                                new WareInfoArgs(lExchangeCode.ToString(), strWare));
                        }

                        #endregion
                        break;
                    case UserDefineWindowsMessage.OpenMine:
                        #region"地雷打开请求查看页面"
                        // The invest-log branch runs only when InvestLogClicked has a handler.
                        // Without one, the same message falls through to MineClicked with the raw
                        // strParam.
                        if (lSubMessageType.Equals((int)MessageType.OPEN_INVEST_LOG) && InvestLogClicked != null)
                        {
                            #region"成交日志"

                            // strParam is read as "id,direction", and a missing or non-integer
                            // direction stays 0. The return below keeps MineClicked from also
                            // firing.
                            string[] array = strParam.Split(new char[] { ',' });
                            int direction = 0;
                            if (array.Length > 1)
                            {
                                int.TryParse(array[1], out direction);
                            }
                            InvestLogClicked(null, new Chart.InvestLogArgs(array[0], lExchangeCode.ToString(), strWare, direction));
                            return;

                            #endregion 
                        }
                        if (MineClicked != null)
                        {
                            MineClicked(null, new MineEventArgsEx(strParam, lExchangeCode.ToString(), strWare));
                        }
                        #endregion
                        break;
                    case UserDefineWindowsMessage.OpenDrawTool:
                        #region"打开画线工具"

                        if (DrawLineClicked != null)
                        {
                            DrawLineClicked(null, new WareInfoArgs(lExchangeCode.ToString(), strWare));
                        }
                        #endregion
                        break;
                    case UserDefineWindowsMessage.AddToCustomBoard:
                        #region"添加到自定义板块"

                        if (AddToBoardClicked != null)
                        {
                            AddToBoardClicked(null, new WareInfoArgs(lExchangeCode.ToString(), strWare));
                        }
                        #endregion
                        break;
                    case UserDefineWindowsMessage.DeleteFromCustomBoard:
                        #region"从自定义板块删除"

                        if (DelFromBoardClicked != null)
                        {
                            DelFromBoardClicked(null, new WareInfoArgs(lExchangeCode.ToString(), strWare));
                        }
                        #endregion
                        break;
                    case UserDefineWindowsMessage.OpenKLineNode:
                        #region"图表节点消息"
                        // Raised only for K-line views, so clicks on nodes of other cycles are
                        // dropped. strParam goes along as the third WareInfoArgs value.
                        if (OpenHistoryMinuteTik != null && lSubMessageType == (int)CycleType.KLine)
                        {
                            OpenHistoryMinuteTik(null, new WareInfoArgs(lExchangeCode.ToString(), strWare, strParam));
                        }
                        #endregion
                        break;
                    case UserDefineWindowsMessage.OpenMouseEvent:
                        #region"鼠标事件右键"
                        // Only right-button-up is acted on, so wheel reports from the view do
                        // nothing here. In this case strWare holds a view type, not a ware code,
                        // and parses to 0 when it is not numeric.
                        if (lSubMessageType == WM_RBUTTONUP)
                        {
                            int nViewType = 0;
                            int.TryParse(strWare, out nViewType);
                            MenuPopupEventArgs em = new MenuPopupEventArgs(lExchangeCode, nViewType);
                            if (MenuPopup != null)
                            {
                                MenuPopup(null, em);
                            }
                        }
                        #endregion
                        break;
                    case UserDefineWindowsMessage.OpenClickExportData:
                        #region"点击导出按钮接收图表传递过来的Handle"
                        // strParam carries the view handle. Export goes ahead only for a handle
                        // whose cycle SaveWareCycle has recorded; a stored value that fails to
                        // parse makes cycle 0.
                        int viewHandel = 0;
                        int.TryParse(strParam,out viewHandel);
                        if (m_htWareCycles.Contains(viewHandel))
                        {
                            int cycle=-1;
                            int period = 0;
                            object hisdata = null;
                            int.TryParse(m_htWareCycles[viewHandel].ToString(),out cycle);
                            string startTime = string.Empty;
                            string endTime = string.Empty;
                            // If the goods are not found, the time range stays empty and the
                            // export still runs, with a null QuoteGood in the event args.
                            QuoteGoods searchWare = QuoteCategoryManager.FindGoods(lExchangeCode.ToString(),strWare);
                            if (searchWare!=null)
                            {

                                string section= searchWare.Config.Mark;
                                // Only minute-tick views get an explicit range, built from the
                                // trade date and the session list in Config.Mark. Other cycles
                                // pass empty start and end strings.
                                if (cycle == (int)CycleType.MinuteTk)
                                {
                                    
                                    DateTime tradeDate=searchWare.Config.TradeDate;
                                    string sTradeDate = tradeDate.ToString("yyyyMMdd");

                                    // For exchange code 91 the start date is the day before the
                                    // trade date.
                                    if (searchWare.ExchangeCode == "91")
                                    {
                                        sTradeDate = tradeDate.AddDays(-1).ToString("yyyyMMdd");
                                    }
                                 
                                    //获取开始时间
                                    string[] array = section.Split( new char[]{ ',' },StringSplitOptions.RemoveEmptyEntries);
                                    // The first session entry is padded to six digits after the
                                    // date, so "0900" becomes "090000".
                                    startTime = sTradeDate + array[0].PadRight(6, '0');

                                    //最后一段的结束时间
                                    int from=0;
                                    int to = 0;
                                    // If the first entry is later than the second, the session
                                    // runs past midnight. With "2100,0230", for example, the end
                                    // is the next calendar day plus the last entry padded to six
                                    // digits. Otherwise the end is the close time from
                                    // GroupConfigManager. Mark needs at least two entries, or
                                    // array[1] throws and the catch logs it.
                                    int.TryParse(array[0], out from);
                                    int.TryParse(array[1], out to);
                                    if (from > to)
                                    {
                                        endTime = tradeDate.AddDays(1).ToString("yyyyMMdd") + array[array.Length - 1].PadRight(6, '0');
                                    }
                                    else
                                    {
                                      endTime = GroupConfigManager.GetCloseTime(searchWare).ToString("yyyyMMddHHmmss");
                                    }
                                }
                            }

                            // hisdata comes back as an object through the ref parameter. period is
                            // filled as well but is not used afterwards.
                            FinanceChart.ExportHistoryPrice(viewHandel, lExchangeCode, strWare, endTime, startTime, cycle, ref hisdata, ref period);

                            byte[] priceData = hisdata as byte[];
                            // Payloads of ten bytes or fewer count as empty and raise no event.
                            if (priceData != null && priceData.Length>10 &&OpenExportData != null)
                            {
                                ExportDataArgs args = new ExportDataArgs();
                                args.QuoteGood = searchWare;
                                args.ExportType = ExportType.TEXT;
                                args.Cyc = (CycleType)cycle;
                                args.ArryDate = priceData;
                                OpenExportData(null, args);
                            }
                        }
                        #endregion
                        break;
                }
            }
            catch (Exception ex)
            {
                AddinConsole.FileLog.Write(ex);
            }
        }

        #endregion
        #region 历史分时窗体,刷新图表
        /// <summary>
        /// 刷新图表View
        /// </summary>
        /// <param name="quoteChart"></param>
        internal static void UpdateChartView(QuoteChart quoteChart)
        {
            // Rebinds the existing view to the chart's goods and cycle, then sends the full set of
            // view parameters again. A non-numeric exchange code is passed as 0.
            int nExchangeCode = 0;
            int.TryParse(quoteChart.Goods.ExchangeCode, out nExchangeCode);
            FinanceChart.UpdateWareOfView3(quoteChart.ViewHanlde, quoteChart.Goods.GoodsCode, nExchangeCode, (int)quoteChart.CycleType);
            InitDataBaseInfrom(quoteChart);
        }
        /// <summary>
        /// 从QuoteChart对象中读出所需要的数据传送给图形程序
        /// </summary>
        /// <param name="quoteChart"></param>
        private static void InitDataBaseInfrom(QuoteChart quoteChart)
        {
            #region"视图开始重绘"

            // Drawing is turned off before the batch of settings and on again at the end, so every
            // message below reaches the view while it is not drawing.
            SetViewIsDraw(quoteChart.ViewHanlde, 0);
            // Previous close and open are sent as text, and only when the chart asks for them.
            if (quoteChart.IsSetPreClose)
            {
                //设置前收盘价
                FinanceChart.PostFrameMessage2(quoteChart.ViewHanlde, (int)UserDefineWindowsMessage.SetPreclose, quoteChart.Goods.Preclose.ToString(), string.Empty);
                FinanceChart.PostFrameMessage2(quoteChart.ViewHanlde, (int)UserDefineWindowsMessage.SetOpenPrice, quoteChart.Goods.Open.ToString(), string.Empty);

            }

            #endregion "交易日期"
            // Without a goods Config, the trade date, minute scale and average-line mode are not
            // sent at all.
            if (quoteChart.Goods.Config != null)
            {
                string tradeDate = quoteChart.Goods.Config.TradeDate.ToString("yyyyMMdd");
                if (quoteChart.IsKLineMinuteTik)
                {
                    // For a K-line minute-tick view, the date comes from the first eight
                    // characters of KLineMinuteDate instead of the config trade date.
                    tradeDate = quoteChart.KLineMinuteDate.Substring(0, 8);
                }
                FinanceChart.PostFrameMessage2(quoteChart.ViewHanlde, (int)UserDefineWindowsMessage.SetTradeDate, tradeDate, "");

                //图表分钟刻度设置
                FinanceChart.PostFrameMessage2(quoteChart.ViewHanlde, FUN_SET_TIKMIN_COORDINATE, quoteChart.Goods.Config.Scale.ToString(), string.Empty);

                //均线显示
                int averageLineModel = (int)quoteChart.Goods.Config.AverageLineMode;
                FinanceChart.PostFrameMessage(quoteChart.ViewHanlde, (int)UserDefineWindowsMessage.SetAvgShow, averageLineModel, 0);
            }
            //走走
            if (quoteChart.ChartlevelMove)
            {
                // The move flag is posted only for cycles other than minute tick and TIK; when
                // ChartlevelMove is false nothing is posted.
                if (quoteChart.CycleType != CycleType.MinuteTk && quoteChart.CycleType != CycleType.TIK)
                {
                    FinanceChart.PostFrameMessage(quoteChart.ViewHanlde, (int)UserDefineWindowsMessage.ChartlevelMove, 1, 0);
                }
            }

            #region"重绘周期"

            //调用的主要方法
            SaveWareCycle(quoteChart.ViewHanlde, (int)quoteChart.CycleType);
            // Options and warrants get the Optional chart type and exchange code 81 gets
            // ForexShow; other goods get no chart-type message.
            if (quoteChart.Goods.Sort == GoodsType.NonFuturesOption || quoteChart.Goods.Sort == GoodsType.FuturesOption || quoteChart.Goods.Sort == GoodsType.Warrants)
            {
                FinanceChart.PostFrameMessage(quoteChart.ViewHanlde, (int)UserDefineWindowsMessage.SetChartType, (int)FinanceKlineTypeFlag.Optional, 0);
            }
            else if (quoteChart.Goods.ExchangeCode == "81")
            {
                FinanceChart.PostFrameMessage(quoteChart.ViewHanlde, (int)UserDefineWindowsMessage.SetChartType, (int)FinanceKlineTypeFlag.ForexShow, 0);
            }

            #endregion "重绘周期"
            #region"分时图清算时间"

            // The clear time is sent in dashed yyyy-MM-dd HH:mm:ss form, unlike the compact trade
            // date above.
            string clearTime = GroupConfigManager.GetClearTime(quoteChart.Goods).ToString("yyyy-MM-dd HH:mm:ss");
            FinanceChart.PostFrameMessage2(quoteChart.ViewHanlde, (int)UserDefineWindowsMessage.SetClearTime, clearTime, string.Empty);



            #endregion
            // The volume digit depends on exchange and sort: 100 for this option sort on exchange
            // 17, 10 for the four listed sorts on the same exchange, the reciprocal of the lot
            // size on exchange 91, and 1 for everything else.
            if (quoteChart.Goods.ExchangeCode.Equals("17") && quoteChart.Goods.Sort == GoodsType.RiceOption)
            {
                FinanceChart.PostFrameMessage(quoteChart.ViewHanlde, (int)UserDefineWindowsMessage.SetVolumnDigt, 100, 0);
            }
            else
            {
                if (quoteChart.Goods.ExchangeCode.Equals("17")
                    && (quoteChart.Goods.Sort == GoodsType.Winter_Paper || quoteChart.Goods.Sort == GoodsType.Strong_gluten || quoteChart.Goods.Sort == GoodsType.Early_Indica_Paddy || quoteChart.Goods.Sort == GoodsType.Oilseed_rape))
                {
                    FinanceChart.PostFrameMessage(quoteChart.ViewHanlde, (int)UserDefineWindowsMessage.SetVolumnDigt, 10, 0);
                }
                else if (quoteChart.Goods.ExchangeCode.Equals("91"))
                {
                    // Exchange 91 gets 1 divided by the lot size, with the lot multiplied by 1000
                    // when priced per kilogram. A lot of 5 gives "0.2", and a lot of 1 per
                    // kilogram gives "0.001". The decimal type keeps that value exact in the
                    // string.
                    int lotSize = quoteChart.Goods.LotSize;
                    if (quoteChart.Goods.PriceUnit == "千克")
                    {
                        lotSize = lotSize * 1000;
                    }

                    FinanceChart.PostFrameMessage2(quoteChart.ViewHanlde, (int)UserDefineWindowsMessage.SetVolumnDigt, string.Empty + (1m / lotSize), "0");
                }
                else
                {
                    FinanceChart.PostFrameMessage(quoteChart.ViewHanlde, (int)UserDefineWindowsMessage.SetVolumnDigt, 1, 0);
                }

            }

            #region"视图可以重绘"

            // Redraw is switched on only after all settings. The ware flag then becomes true, so
            // UpdateTick starts passing ticks for this ware.
            SetViewIsDraw(quoteChart.ViewHanlde, 1);
            SetWareFlag(quoteChart.Goods.ExchangeCode, quoteChart.Goods.GoodsCode, true);
            #endregion "视图可以重绘"
        }
        #endregion 历史分时窗体,刷新图表

        /// <summary>
        /// Creates a view for the goods at the chart's handle and cycle, turns on wheel and
        /// right-click reporting, then sends the same parameter set as UpdateChartView.
        /// </summary>
        internal static void CreateChartView(QuoteChart quoteChart)
        {
            int nExchangeCode = 0;
            int.TryParse(quoteChart.Goods.ExchangeCode, out nExchangeCode);

            FinanceChart.CreateChartView2(quoteChart.ViewHanlde, quoteChart.Goods.GoodsCode.ToString(),
                (int)quoteChart.CycleType, nExchangeCode);
            //滚轮事件
            FinanceChart.PostFrameMessage(quoteChart.ViewHanlde, FUN_SET_MOUSE_EVENT, WM_MOUSEWHEEL, 0);
            //菜单事件
            FinanceChart.PostFrameMessage(quoteChart.ViewHanlde, FUN_SET_MOUSE_EVENT, WM_RBUTTONUP, 0);
            InitDataBaseInfrom(quoteChart);
        }

        /// <summary>
        /// 显示重绘
        /// </summary>
        /// <param name="ViewHanlde"></param>
        /// <param name="nDraw"></param>
        public static void SetViewIsDraw(int ViewHanlde, int nDraw)
        {
            // Posts straight to the chart with no zero-handle check, unlike the PostMessage
            // overloads.
            FinanceChart.PostFrameMessage(ViewHanlde, FUN_SET_ENABLE_DRAW, nDraw, 0);
        }

        /// <summary>
        /// 设置商品品参数前是否存储有
        /// 首先从行情部分判断,因为可能本地文件没有数据,发布后发现总有访问请求
        /// </summary>
        /// <param name="exchange"></param>
        /// <param name="seccode"></param>
        /// <param name="flag"></param>
        public static void SetWareFlag(string exchange, string seccode, bool flag)
        {
            // The key is the exchange and the code joined by one space, so exchange "1" with code
            // "X" gives "1 X". A second call for the same key overwrites the flag.
            string key = exchange + " " + seccode;
            if (!m_htWareFlags.ContainsKey(key))
            {
                m_htWareFlags.Add(key, flag);
            }
            else
            {
                m_htWareFlags[key] = flag;//以后访问本地数据
            }
        }

        public static bool GetWareFlag(string exchange, string seccode)
        {
            string key = exchange + " " + seccode;
            // An unknown key reads as false, so a ware that was never registered gets no tick
            // updates.
            return (m_htWareFlags.ContainsKey(key) && (bool)m_htWareFlags[key]);
        }

        /// <summary>
        /// 格式化服务器时间
        /// </summary>
        /// <param name="clienttime"></param>
        /// <returns></returns>
        public static string FormatSeverTime(string clienttime)
        {
            // Turns a compact yyyyMMddHHmmss string into dashed form, adding each part only when
            // the input is long enough. "12345678" becomes "1234-56-78", and a 14-character input
            // also gains a space and two colons. Null or empty input gives an empty string; input
            // shorter than four characters makes Substring throw.
            if (!string.IsNullOrEmpty(clienttime))
            {
                StringBuilder time = new StringBuilder();
                time.Append(clienttime.Substring(0, 4));
                if (clienttime.Length > 5) { time.Append("-"); time.Append(clienttime.Substring(4, 2)); }
                if (clienttime.Length > 7) { time.Append("-"); time.Append(clienttime.Substring(6, 2)); }
                if (clienttime.Length > 9) { time.Append(" "); time.Append(clienttime.Substring(8, 2)); }
                if (clienttime.Length > 11) { time.Append(":"); time.Append(clienttime.Substring(10, 2)); }
                if (clienttime.Length > 13) { time.Append(":"); time.Append(clienttime.Substring(12, 2)); }
                return time.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// 回应历史数据
        /// </summary>
        /// <param name="data"></param>
        public static void ResponseHistoryData(byte[] data)
        {
            // Logs a summary of the packet header, then hands the whole array to the chart below,
            // even when reading the header failed.
            try
            {
                /*
                    BYTE			bySCycle;			// 1 - 请求历史数据请求的商品周期
                    BYTE			byExchangeIndex;		// 2 - 请求历史数据请求的商品交易所序号
                    char			szWareCode[6];		// 10 - 请求历史数据请求的商品代码
                    BYTE			byReqNumber;		// 11 - 请求的数据下标号
                    int			nEndIndex;			// 结束数据下标
                */
                int exchangeCode = data[1];
                // Bytes 2 to 7 hold the ware code, decoded as UTF-8 and trimmed of surrounding
                // whitespace.
                string warecode = Encoding.UTF8.GetString(data, 2, 6).Trim();
                int requestNumber = data[9];
                // The four bytes from offset 10 are a count of seconds. A packet shorter than 14
                // bytes makes this throw, and the catch logs the length.
                int EndIndex = BitConverter.ToInt32(data, 10);

                // The seconds are added to the Unix epoch moved eight hours later, so the logged
                // end time carries that offset.
                DateTime endTime = new DateTime(1970, 1, 1, 8, 0, 0);
                endTime = endTime.AddSeconds(EndIndex);

                char reqType = (char)data[0];
                // The bar count assumes 36-byte records after a 10-byte header: an 82-byte packet
                // gives (82 - 10) / 36 = 2.
                int priceNum = (data.Length - 10) / 36;

                AddinConsole.FileLog.Write(EntryType.MemoryQuote, string.Format("历史回应图表:{1} {2} T:{0} From:{4} To:{5} n:{3}", reqType, exchangeCode, warecode, priceNum, "", endTime.ToString("yyyy-MM-dd HH:mm:ss")));


            }
            catch
            {
                AddinConsole.FileLog.Write(EntryType.MemoryQuote, string.Format("历史回应图表长度小于10的数据包数据包长度：{0}", data.Length));
            }

            FinanceChart.ResponseHistoryPrice(data, data.Length);
        }
        /// <summary>
        /// 发布消息
        /// </summary>
        /// <param name="ViewHanlde"></param>
        /// <param name="message"></param>
        /// <param name="wparam"></param>
        /// <param name="lparam"></param>
        public static void PostMessage(int ViewHanlde, int message, string wparam, string lparam)
        {
            // A 0 handle is ignored. This string form posts without checking whether FinanceChart
            // exists.
            if (ViewHanlde == 0)
            {
                return;
            }
            FinanceChart.PostFrameMessage2(ViewHanlde, message, wparam, lparam);
        }
        /// <summary>
        /// 改变图表周期
        /// </summary>
        /// <param name="ViewHanlde"></param>
        /// <param name="message"></param>
        /// <param name="wparam"></param>
        /// <param name="lparam"></param>
        public static void PostMessage(int ViewHanlde, int message, int wparam, int lparam) //ViewDrawFlagEnum
        {
            if (ViewHanlde == 0)
            {
                return;
            }
            // The cycle change is recorded before posting, so the export branch knows the view's
            // cycle even when no chart exists to receive the message.
            if (message == FUN_CHANGE_VIEW_CYCLE)
            {
                SaveWareCycle(ViewHanlde, wparam);
            }
            if (FinanceChart != null)
            {
                FinanceChart.PostFrameMessage(ViewHanlde, message, wparam, lparam);
            }
        }
        /// <summary>
        /// 保存水单的现在进入的周期
        /// </summary>
        /// <param name="viewHandle">图表Handle</param>
        /// <param name="cycle">图表周期</param>
        private static void SaveWareCycle(int viewHandle, int cycle)
        {
            // Maps a view handle to its last cycle, and a repeat call overwrites the entry. The
            // OpenClickExportData branch reads it back.
            if (!m_htWareCycles.Contains(viewHandle))
            {
                m_htWareCycles.Add(viewHandle, cycle);
            }
            else
            {
                m_htWareCycles[viewHandle] = cycle;//修改商品参数
            }
        }

        // "更新最新现价"
        /// <summary>
        /// 已经清算的品种不用更新匹配
        /// </summary>
        /// <param name="args">Tick报价</param>
        public static void UpdateTick(UpdateTikQuoteEventArgs args)
        {
            // Ticks are skipped when there is no chart, no change detail, a non-blank settle
            // price, a ware not flagged by InitDataBaseInfrom, or a ware that has volume but a
            // volume of zero or less.
            if (FinanceChart == null || args.ChangeDetail == null)
                return;

            QuoteGoods goods = args.Goods;
            Dictionary<QuoteTikPart, object> tikquote = args.TikQuote.TikValue;

            if (tikquote.ContainsKey(QuoteTikPart.SettlePrice) && !string.IsNullOrEmpty(tikquote[QuoteTikPart.SettlePrice].ToString().Trim()))
            {
                return;
            }
            if (!GetWareFlag(goods.ExchangeCode, goods.GoodsCode))
            {
                return;
            }

            string ExchangeCode = goods.ExchangeCode;
            string Ware = goods.GoodsCode;
            if (goods.HasVolume && goods.Volume <= 0)
            {
                return;
            }
            double Volume = goods.Volume;
            double Bid = (double)goods.Bid;
            double Ask = (double)goods.Ask;
            double High = (double)goods.High;
            double Low = (double)goods.Low;
            double Last = (double)goods.Last;
            double Close = (double)goods.Preclose;
            double Open = (double)goods.Open;
            // Turnover is computed here as last price times volume: a last price of 10.5 and a
            // volume of 200 give 2100.
            double turnover = Last * Volume;

            double Hold = goods.OpenInterest;
            double BidSize = goods.BidVolume;
            double AskSize = goods.AskVolume;
            string Time = goods.Time.ToString("yyyyMMddHHmmss");
            try
            {
                // int.Parse of the exchange code sits inside the try, so a non-numeric code is
                // logged rather than thrown to the caller.
                FinanceChart.UpdateTickPrice3(Ware, Bid, Ask, High, Low,
                    Last, Close, Open, Volume, Hold, BidSize, AskSize,
                    Time, int.Parse(ExchangeCode), turnover);
            }
            catch (Exception ex)
            {
                AddinConsole.FileLog.Write(ex);
            }
        }

        #endregion

        #region"增删指标----------------------------------------------------------------------------------------"

        internal static void ClearIndex(int iHandle)
        {
            // wparam and lparam are null; the message alone clears every indicator of that view.
            FinanceChart.PostFrameMessage2(iHandle, FUN_SET_DEL_ALL_INDEX, null, null);
        }

        internal static void DeleteIndex(int iHandle, string index)
        {
            // Removes one indicator, named by the index string.
            FinanceChart.PostFrameMessage2(iHandle, FUN_SET_DEL_INDEX, index, null);
        }

        internal static void AddIndex(int iHandle, int index)
        {
            // Adds an indicator by numeric id; the string overload further down adds one by name.
            FinanceChart.PostFrameMessage(iHandle, FUN_SET_ADD_INDEX, index,0);
        }
        #endregion 增删指标

        /// <summary>
        /// ADD复权信息
        /// </summary>
        /// <param name="strWare"></param>
        /// <param name="lExchangeCode"></param>
        /// <param name="bstrTime"></param>
        /// <param name="dbBounsPShare"></param>
        /// <param name="dbAllotPShare"></param>
        /// <param name="dbSubdiPShare"></param>
        /// <param name="dbConsolPShare"></param>
        /// <param name="dbCashPShare1"></param>
        /// <param name="dbScashPShare1"></param>
        /// <param name="dbAllotPrice"></param>
        /// <param name="dbTrunPShare"></param>
        public static void AddFQInfo(string bstrTime, double dbBounsPShare, double dbAllotPShare, double dbSubdiPShare, double dbConsolPShare, double dbCashPShare1, double dbScashPShare1, double dbAllotPrice, double dbTrunPShare, string lExchangeCode, string strWare)
        {
            try
            {
                // A non-numeric or overflowing exchange code makes Convert.ToInt32 throw. The
                // catch logs it, and the detail is not added.
                FinanceChart.AddDataChangeDetailInfo(bstrTime, dbBounsPShare, dbAllotPShare, dbSubdiPShare, dbConsolPShare, dbCashPShare1, dbScashPShare1, dbAllotPrice, dbTrunPShare, Convert.ToInt32(lExchangeCode), strWare);
            }
            catch (Exception ex)
            {
                AddinConsole.FileLog.Write(ex);
            }
        }

        public static void AddMineInfo(string exchange,string warecode, string id, string title, int type, string time)
        {
            try
            {
                int exchangeCode = 0;
                // A non-numeric exchange skips the marker without any log entry. The chart call
                // takes id, type, time, title, ware and exchange in that order.
                if (int.TryParse(exchange, out exchangeCode))
                {
                    FinanceChart.AddMineInfo(id, type, time, title, warecode, exchangeCode);
                }
            }
            catch (Exception ex)
            {
                AddinConsole.FileLog.Write(ex);
            }
        }

        #region"更新追加建议----------------------------------------------------------------------------------------"

        internal static void AddIndex(int iHandle, string index)
        {
            // Same message as the int overload, but with the indicator name as text and an empty
            // lparam.
            FinanceChart.PostFrameMessage2(iHandle, FUN_SET_ADD_INDEX, index, string.Empty);
        }

        #endregion 更新追加建议

        /// <summary>
        /// 获取当前显示指定图形的指标
        /// </summary>
        /// <param name="quoteChart"></param>
        /// <returns></returns>
        public static string GetViewIndexInfo(QuoteChart quoteChart)
        {
            string indexInfo =string.Empty;
            string SubRet = string.Empty;
            // FUN_SET_ADD_INDEX serves as the query id, and the result arrives through the ref
            // string.
            FinanceChart.GetFrameMessage2(quoteChart.ViewHanlde,FUN_SET_ADD_INDEX,ref indexInfo,ref SubRet);
            return indexInfo;
        }

        /// <summary>
        /// 眼睛
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        public static bool IsShowCrossLine(int handle)
        {
            int status = 0;
            FinanceChart.IsShowCrossLine(handle, ref status);
            // Only a status of exactly 1 counts as shown; 0 or any other value gives false.
            if (status != 1)
            {
                return false;
            }
            return true; 
        }
      

        /// <summary>
        /// 更新图形的相关参数变化
        /// </summary>
        /// <param name="FinanceWare"></param>
        public static void UpdateWareAttribute(WareAttributeClass FinanceWare)
        {

            // Pushes the changed attributes, then refreshes the whole chart.
            FinanceChart.UpdateWare(FinanceWare);
            FinanceChart.Refresh();
        }

        public static void ChartRefresh()
        {
            FinanceChart.Refresh();
        }


        public static void SetAxisShow(AxisShow left, AxisShow right)
        {
            // Posted directly on the chart with view handle 0, which the PostMessage overloads
            // would drop. The left and right settings travel as wparam and lparam.
            FinanceChart.PostFrameMessage(0, (int)UserDefineWindowsMessage.SetAxisShow, (int)left, (int)right);
        }

        public static bool GetMoveState(int handel)
        {
            string pStr1 = "";
            string pSubRet = "";
            FinanceChart.GetFrameMessage2(handel, (int)UserDefineWindowsMessage.ChartlevelMove, ref  pStr1, ref pSubRet);

            // "1" means moving; "0", an empty reply or anything else reads as false.
            switch (pStr1)
            {
                case "0":
                    return false;
                case "1":
                    return true;
            }
            return false;

        }

        /// <summary>
        /// 获取叠加商品
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns> 
        public static string GetAppendWares(int handle)
        {
            string pStr1 = string.Empty;
            string SubRet = string.Empty;
            // With FUN_SET_ADD_WARE as the query id, the appended wares come back through the ref
            // string.
            FinanceChart.GetFrameMessage2(handle, FUN_SET_ADD_WARE, ref pStr1, ref SubRet);
            return pStr1;
        }
        /// <summary>
        /// help
        /// </summary>
        /// <param name="handle"></param>
        public static void ShowFormula(int handle)
        {
            FinanceChart.PostFrameMessage(handle, (int)UserDefineWindowsMessage.HelpFormul, 0, 0);
            // Posts the help message, then has KeysWizard rebuild its indicator list.
            KeysWizard.RebuildIndicator();
        }



        #region 导出数据
        /// <summary>
        /// 导出数据
        /// </summary>
        /// <param name="onwer">明确父窗口</param>
        /// <param name="quote"></param>
        internal static void ExportDataToExcel(IWin32Window onwer, QuoteChart quote)
        {
            // A null chart returns at once. The minute-tick range is built as in the
            // OpenClickExportData branch, but from this QuoteChart's own goods and cycle, and the
            // caller's window goes along as owner. Exceptions here are rethrown to the caller
            // instead of logged.
            if (quote == null)
            {
                return;
            }
            object hisdata = null;
            byte[] pricedata = null;
            try
            {
                int period = 0;
                string startTime = string.Empty;
                string endTime = string.Empty;
                if (quote.CycleType == CycleType.MinuteTk)
                {
                    // Minute-tick views need a goods Config, and Mark needs at least two entries;
                    // otherwise the resulting exception reaches the catch and is rethrown.
                    DateTime tradeDate = quote.Goods.Config.TradeDate;
                    string section = quote.Goods.Config.Mark;

                    string sTradeDate = tradeDate.ToString("yyyyMMdd");
                    if (quote.Goods.ExchangeCode == "91")
                    {
                        sTradeDate = tradeDate.AddDays(-1).ToString("yyyyMMdd");
                    }

                    //获取开始时间
                    string[] array = section.Split(new char[] { ',' },StringSplitOptions.RemoveEmptyEntries);
                    startTime = sTradeDate + array[0].PadRight(6, '0');

                    //最后一段的结束时间
                    int from=0;
                    int to = 0;
                    int.TryParse(array[0], out from);
                    int.TryParse(array[1], out to);
                    if (from > to)
                    {
                        endTime = tradeDate.AddDays(1).ToString("yyyyMMdd") + array[array.Length - 1].PadRight(6, '0');
                    }
                    else
                    {
                        endTime = GroupConfigManager.GetCloseTime(quote.Goods).ToString("yyyyMMddHHmmss");
                    }

                }

                if (FinanceChart != null)
                {
                    // Convert.ToInt32 throws on a non-numeric exchange code, and that exception
                    // goes to the catch below.
                    FinanceChart.ExportHistoryPrice(quote.ViewHanlde, Convert.ToInt32(quote.Goods.ExchangeCode), quote.Goods.GoodsCode, endTime, startTime, (int)quote.CycleType, ref hisdata, ref period);

                    if (hisdata != null)
                    {
                        pricedata = hisdata as byte[];
                        // Raises OpenExportData only for payloads above ten bytes that have a
                        // subscriber; otherwise the export ends without notice.
                        if (pricedata != null && pricedata.Length > 10 && OpenExportData != null)
                        {
                            ExportDataArgs args = new ExportDataArgs();
                            args.QuoteGood = quote.Goods;
                            args.ExportType = ExportType.TEXT;
                            args.Cyc = quote.CycleType;
                            args.ArryDate = pricedata;
                            args.Owern = onwer;//明确父窗口
                            OpenExportData(null, args);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 画线
        public static void DrawLine(int lintype)
        {
            // Sends the line type to every handle in CreatedChartHandle; PostMessage drops a 0
            // handle.
            foreach (int viewHanle in CreatedChartHandle)
            {
                PostMessage(viewHanle, FUN_DRAW_LINE, lintype, 0);
            }
        }
        #endregion
        
        #region 图表添加商品
        public static void UpdateWareOfView(QuoteChart chart)
        {
            // int.Parse throws on a non-numeric exchange code, unlike the TryParse in
            // CreateChartView.
            FinanceChart.UpdateWareOfView2(chart.ViewHanlde, chart.Goods.GoodsCode, int.Parse(chart.Goods.ExchangeCode));
        }
        #endregion

        #region"hadle方式打开"

        /// <summary>
        /// 图表打开时需要打开数据块
        /// </summary>
        /// <param name="viewHandle">图表Handle</param>
        /// <param name="OnOff">图表打开时的时候需要图表</param>
        public static void DrawChartOnOff(int viewHandle, bool OnOff)
        {
            // Both branches post SetRealTimeDentryDraw, with 1 to open and 0 to close.
            if (OnOff)
            {
                PostMessage(viewHandle, (int)UserDefineWindowsMessage.SetRealTimeDentryDraw, 1, 0);// 0 close , /1 open,
            }
            else
            {
                PostMessage(viewHandle, (int)UserDefineWindowsMessage.SetRealTimeDentryDraw, 0, 0);// 0 close , /1 open,
            }
        }

        /// <summary>
        /// 图表窗体切换视图
        /// </summary>
        /// <param name="ChartHandle">非一直窗口的句柄:-1</param>
        /// <param name="show">true:显示 false:隐藏</param>
        public static void HideDrawChart(int ChartHandle, bool show)
        {
            // Same message and values as DrawChartOnOff; only the parameter names differ.
            if (show)
            {
                PostMessage(ChartHandle, (int)UserDefineWindowsMessage.SetRealTimeDentryDraw, 1, 0);// 0 close , /1 open,
            }
            else
            {
                PostMessage(ChartHandle, (int)UserDefineWindowsMessage.SetRealTimeDentryDraw, 0, 0);// 0 close , /1 open,
            }

        }


        public static void OnOffQuoteJump(bool OnOff)
        {
            // Sends SetTransction with 1 or 0 to every handle in CreatedChartHandle.
            foreach (int viewHandle in CreatedChartHandle)
            {
                if (OnOff)
                {
                    PostMessage(viewHandle, (int)UserDefineWindowsMessage.SetTransction, 1, 0);
                }
                else
                {
                    PostMessage(viewHandle, (int)UserDefineWindowsMessage.SetTransction, 0, 0);
                }
            }
        }

        #endregion"hadle方式打开"

        /// <summary>
        /// 获取左右视图的标志状态
        /// </summary>
        /// <param name="chart"></param>
        /// <returns>开启:1,关闭:0</returns>
        public static int GetDrawDisplaySign(QuoteChart chart)
        {
            string sign = "";
            string SubRet = "";
            // Only the text "1" gives 1; "0", an empty reply or any other reply gives 0.
            FinanceChart.GetFrameMessage2(chart.ViewHanlde, (int)UserDefineWindowsMessage.SetRealTimeDentryDraw, ref sign, ref SubRet);
            if (sign == "1")
            {
                return 1;
            }

            if (sign == "0")
            {
                return 0;
            }
            return 0;
        }

        #region"图形类型"

        /// <summary>
        /// Standard Windows mouse message ids. CreateChartView turns on reporting of WM_MOUSEWHEEL
        /// and WM_RBUTTONUP for each view, and the OpenMouseEvent branch matches WM_RBUTTONUP.
        /// </summary>
        public static readonly int WM_LBUTTONDOWN = 513;
        public static readonly int WM_LBUTTONUP = 514;	
        public static readonly int WM_LBUTTONDBLCLK = 515;
        public static readonly int WM_RBUTTONUP = 517;
		public static readonly int WM_MOUSEWHEEL = 522;	

        #endregion"图形类型"


        /// <summary>
        /// Handles that DrawLine and OnOffQuoteJump send to.
        /// </summary>
        public  static List<int> CreatedChartHandle =new List<int>();
        /// <summary>
        /// View handle to last cycle, written by SaveWareCycle and read when exporting. Keys are
        /// boxed ints, so lookups must use the int handle value.
        /// </summary>
        public static Hashtable m_htWareCycles = new Hashtable();
        /// <summary>
        /// Maps an "exchange code" key to a bool. SetWareFlag writes it, and GetWareFlag reads it
        /// to gate UpdateTick.
        /// </summary>
        public static Hashtable m_htWareFlags = new Hashtable();
    }
}
