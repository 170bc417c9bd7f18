using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;

using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.Analyze;
using Zalrilia.Apis.Data.CommResponse;
using Zalrilia.Apis.Users;
using Zalrilia.Apis.Data.DataManager;

using Zalrilia.Diagnostics;
using Zalrilia.Apis.Data.Common;
namespace Zalrilia.Apis.CommBiz
{
	/// <summary>
	/// LinkerManager 链接管理部件
	/// </summary>
	public static partial class LinkerManager
	{
        /// <summary>
        /// 应用层链接
        /// </summary>
        private static AppLinker AppLink = null;

        /// <summary>
        /// 行情链接
        /// </summary>
        private static Dictionary<int, QuoteLinker> netlinkerList = new Dictionary<int, QuoteLinker>();
        /// <summary>
        /// This is public and mutable, so any caller can add, replace or remove entries. Its int
        /// keys are not checked against netlinkerList anywhere in this method.
        /// </summary>
        public static Dictionary<int, LinkerStatus> linkerStatus = new Dictionary<int, LinkerStatus>();

        /// <summary>
        /// 临时的应用链接
        /// </summary>
        private static AppLinker TempAppLink = null;

        /// <summary>
        /// 记录链接超时
        /// </summary>
        public static Dictionary<int, string> OutTimeQuoteLinker = new Dictionary<int, string>();

        /// <summary>
        /// 添加请求发送锁
        /// </summary>
        private static object AddSendRequest = new object();

        /// <summary>
        /// 请求历史行情锁
        /// </summary>
        private static object syncRequestHisQuote = new object();

        /// <summary>
        /// 判读是否存在名义行情
        /// </summary>
        /// <returns></returns>
        public static bool IsExistNominalQuote()
        {
            // It starts false, so an empty netlinkerList reports no nominal quote.
            bool is_exist = false;
            // Nothing may add or remove quote linkers while this loop runs, or the enumerator
            // throws InvalidOperationException. No lock is taken here.
            foreach (KeyValuePair<int, QuoteLinker> item in netlinkerList)
            {
                // The nominal quote feed is the linker stored under key 999. Only the key is
                // tested, so an entry under 999 counts even if its QuoteLinker value is null.
                if (item.Key.Equals((int)ServerType.Undefined))
                {
                    is_exist = true;
                    // Dictionary keys are unique, so at most one entry can match and the rest of
                    // the loop can be skipped.
                    break;
                }
            }
            // This is true only when a linker is registered under 999, whatever other quote
            // linkers exist.
            return is_exist;
        }
	}

    /// <summary>
    /// PackType 发送数据包类型
    /// </summary>
    public enum PackType : int
    {
        /// <summary>
        /// 登录数据请求
        /// </summary>
        RequestLoginItems = 0,
        /// <summary>
        /// 请求回次功能号的数据
        /// </summary>
        RequestOnlyFunCode = 1,
        /// <summary>
        /// 请求实时缓冲数据
        /// </summary>
        RequestCacheData = 2,
        /// <summary>
        /// 请求公司财务数据
        /// </summary>
        RequestFinanceData = 3,
        /// <summary>
        /// 请求信息地雷数据
        /// </summary>
        RequestXXDL = 4,
        /// <summary>
        /// 请求经济指标数据
        /// </summary>
        RequestEconomyIndex = 5,
        /// <summary>
        /// 请求大飞数据
        /// </summary>
        RequestNews = 6,
        /// <summary>
        /// 请求大飞数据
        /// </summary>
        RequestNewsByRolling = 7,
        /// <summary>
        /// 请求分笔成交数据
        /// </summary>
        RequestByExchangeSecCode = 8,
        /// <summary>
        /// 请求权证数据
        /// </summary>
        RequestByExchangeWrtCodes = 9,
        /// <summary>
        /// 请求修改密码
        /// </summary>
        RequestModifyPassword = 10,
        /// <summary>
        /// 请求历史行情分时
        /// </summary>
        RequestHisQuoteTick = 11,
        /// <summary>
        /// 请求历史行情多合一
        /// </summary>
        RequestHisQuoteMultiLine = 12,
        /// <summary>
        /// 请求历史行情的价格排行
        /// </summary>
        RequestHisQuoteSortGoodsCode = 13,
        /// <summary>
        /// 请求历史行情品种集排行
        /// </summary>
        RequestHisQuoteSortGoodsGroup = 14,
        /// <summary>
        /// 请求历史行情品种集多列显示
        /// </summary>
        RequestHisQuoteSortGoodsGroupMultiCol = 15,
        /// <summary>
        /// 请求通知
        /// </summary>
        RequestNotice = 16,
    }

	/// <summary>
    /// 请求历史行情
	/// </summary>
	public enum ReqHisQuote : int
	{
		/// <summary>
		/// 多合一请求
		/// </summary>
		ReqHisQuoteMultiLine = 0,
		/// <summary>
		/// 历史分时请求
		/// </summary>
		ReqHisQuoteTik = 1,
		/// <summary>
		/// 请求历史通知
		/// </summary>
		ReqHisQuoteNotify = 2,
		/// <summary>
		/// 请求历史排序
		/// </summary>
		ReqHisQuoteSort = 3,
		/// <summary>
		/// 请求行情时间
		/// </summary>
		ReqQuoteExchangeDate = 4,
		/// <summary>
		/// 请求历史行情多标题排序
		/// </summary>
		ReqHisQuoteSortMultiCol = 5,
		/// <summary>
		/// 请求历史开盘收盘价
		/// </summary>
		ReqHisOpenClose = 6,
        /// <summary>
        /// 请求条件监视标志位
        /// </summary>
        RequestConditionVigilanceExtendInfom = 7,
	}

    /// <summary>
    /// AppFunction 功能号
    /// </summary>
    public enum AppFunction : int
    {
        /// <summary>
        /// Zero is the default of AppFunction, so an unassigned field or default(AppFunction) reads
        /// as Unknow. The numbers are not in declaration order: AdditionalGoods is 45 after 54, and
        /// ModifyPassword is 38 among the 40xx codes. So never compare codes by order.
        /// GetStringAppFunctionCode returns these numbers as decimal text, so renumbering a member
        /// changes that string.
        /// </summary>
        Unknow = 0,
        /// <summary>
        /// 区域
        /// </summary>
        ReqArea = 1,
        /// <summary>
        /// 退出
        /// </summary>
        LoginOff = 2,
        /// <summary>
        /// 登陆
        /// </summary>
        LogOn = 4,
        /// <summary>
        /// 用户信息
        /// </summary>
        UserInfoQuery = 9,
        /// <summary>
        /// 市场分类
        /// </summary>
        MarketCatagory = 52,
        /// <summary>
        /// 市场细节
        /// </summary>
        MarketDetail = 53,
        /// <summary>
        /// 默认指数请求
        /// </summary>
        DefaultExponent = 54,
        /// <summary>
        /// 热点板块
        /// </summary>
        AdditionalGoods = 45,

        /// <summary>
        /// 请求通知
        /// </summary>
        NoticePublishRequest = 150,

        /// <summary>
        ///交易所列表
        /// </summary>
        ExchangeList = 4023,

        /// <summary>
        /// 因素清单
        /// </summary>
        FactorList = 4024,

        /// <summary>
        /// 因素内容
        /// </summary>
        FactorContent = 4025,

        /// <summary>
        /// 汇率
        /// </summary>
        RmbRate = 4026,

        /// <summary>
        ///我的信息地雷
        /// </summary>
        InformationMine = 3027,

        /// <summary>
        ///我的信息地雷(简化版)
        /// </summary>
        InformationMineSimply = 3028,

        /// <summary>
        ///信息地雷(分时图)
        /// </summary>
        MineTimeShare = 3030,

        /// <summary>
        ///信息地雷(分笔图)
        /// </summary>
        MineTick = 3032,

        /// <summary>
        ///最新财经指标数据
        /// </summary>
        LastFinancialIndicatorsData = 4029,

        /// <summary>
        ///板块清单
        /// </summary>
        SectorList = 4031,

        /// <summary>
        ///券商清单
        /// </summary>
        BrokerList = 4033,

        /// <summary>
        ///分级品种行情（属性部分）
        /// </summary>
        QuoteHeadDetail = 4034,

        /// <summary>
        ///分级品种行情（静态部分）
        /// </summary>
        QuoteHead = 4035,

        /// <summary>
        ///指数清单
        /// </summary>
        ExponentList = 4036,

        /// <summary>
        ///财务数据清单
        /// </summary>
        FinanceList = 4037,

        /// <summary>
        ///修改用户密码
        /// </summary>
        ModifyPassword = 38,

        /// <summary>
        ///行情伴生数据
        /// </summary>
        AdditionalQuoteData = 4039,

        /// <summary>
        ///选择因素清单
        /// </summary>
        FactorOption = 4040,

        /// <summary>
        ///信息地雷权利列表
        /// </summary>
        InformationMineReright = 4041,

        /// <summary>
        ///品种组详细信息
        /// </summary>
        GoodsGroupInfo = 4042,

        /// <summary>
        ///新闻清单
        /// </summary>
        NewsList = 3043,

        /// <summary>
        ///经济指标
        /// </summary>
        EconomyIndex = 4044,

        /// <summary>
        ///权证数据
        /// </summary>
        WarrantData = 4046,

        /// <summary>
        ///权证信息
        /// </summary>
        WarrantInfo = 4047,

        /// <summary>
        ///今日热点板档
        /// </summary>
        HotPointPlate = 4048,

        /// <summary>
        ///信息地雷(经纪人买卖盘)
        /// </summary>
        MineMarketMakerInfo = 3049,

        /// <summary>
        ///公司新闻
        /// </summary>
        CompanyNews = 3050,

        /// <summary>
        ///财经新闻
        /// </summary>
        FinanceNews = 3051,

        /// <summary>
        ///因素数据
        /// </summary>
        FactorData = 4055,

        /// <summary>
        ///品种值数据
        /// </summary>
        ExchangeClassPrice = 4056,

        /// <summary>
        ///商品列表
        /// </summary>
        GoodsList = 4057,

        /// <summary>
        ///港股财务数据清单
        /// </summary>
        HKStockFinanceList = 4058,

        /// <summary>
        ///A股财务数据清单
        /// </summary>
        DomesticStockFinanceList = 4059,

        /// <summary>
        ///港股权证清单
        /// </summary>
        HKWarrantList = 4060,

        /// <summary>
        ///A股权证清单
        /// </summary>
        DomesticWarrantList = 4061,

        /// <summary>
        ///AH股联动清单
        /// </summary>
        AHGoods = 4062,

        /// <summary>
        ///品种权证列表
        /// </summary>
        WarrantList = 4063,

        /// <summary>
        ///数据一览
        /// </summary>
        DataExtractorList = 4064,

        /// <summary>
        ///正規板块清单
        /// </summary>
        OfficialSectorList = 4065,

        /// <summary>
        ///AB股联动清单
        /// </summary>
        ABGoods = 4066,

        /// <summary>
        ///数据展开项目数据
        /// </summary>
        DataExtractorData = 4067,

        /// <summary>
        ///数据展开项目内容
        /// </summary>
        ReqDataDistllContent = 4068,

        /// <summary>
        ///滚动新闻
        /// </summary>
        RollingNews = 3069,

        /// <summary>
        ///交易所变更
        /// </summary>
        ExchangeChange = 4090,

        /// <summary>
        /// 结束
        /// </summary>
        End = 9999,
    }

    /// <summary>
    /// NotifyToService 通知服务
    /// </summary>
    /// <param name="caller"></param>
    public delegate void NotifyToService(string caller);

    /// <summary>
    ///接收数据状态
    /// </summary>
    public enum ReceiveDateState : int {
        /// <summary>
        ///有数据
        /// </summary>
        ExistData = 0,

        /// <summary>
        ///无数据
        /// </summary>
        NotExistData = 1,
    }

    /// <summary>
    ///客户端网络状态
    /// </summary>
    public enum ClientNetState : int
    {
        /// <summary>
        ///正在连接
        /// </summary>
        Attempt = -3,

        /// <summary>
        /// 连接超时
        /// </summary>
        ConnectTimeout = 0,

        /// <summary>
        ///网络连接
        /// </summary>
        Enabled = 1,

        /// <summary>
        ///网络断开
        /// </summary>
        Disabled = 2,

        /// <summary>
        /// 用户登陆
        /// </summary>
        UserLogOn = 3,

        /// <summary>
        /// 重新登陆成功
        /// </summary>
        ReLoginSusscess = 4,
    }

    /// <summary>
    ///修改密码响应状态
    /// </summary>
    public enum ModifyPasswordState : int {
        /// <summary>
        ///修改成功
        /// </summary>
        Success = 1,

        /// <summary>
        ///请求不允许处理
        /// </summary>
        NotAllowed = 2,

        /// <summary>
        ///无法连接服务
        /// </summary>
        Failure = 3,
    }
}
