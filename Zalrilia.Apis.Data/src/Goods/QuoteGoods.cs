/*
 * Extends a code-table goods with the quote, financial and warrant values that callers write and
 * controls read, so one object carries everything a quote view shows for a goods. Exchange, code
 * and category are fixed at construction. Equality and the Id key come from the base, so a plain
 * Goods with the same exchange and code still matches this object in lookups. Each instance builds
 * its own five-level bid and ask ladders before its constructor body runs, and the list objects
 * cannot be replaced. The group config is attached afterwards through SetGoodsGroupInfo; HasVolume
 * reads it and reports false until then. PE is not stored but computed on every read from Last,
 * Preclose and YearEps.
 */
using System;
using System.Collections.ObjectModel;
using Zalrilia.Apis.Quote;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 报价商品：代码表信息加上行情、财务和权证数据。报价类别在构造时确定；
   /// 行情字段由行情推送写入，控件只读。
   /// </summary>
   public class QuoteGoods : Goods
   {
      /// <summary>
      /// 盘口档数
      /// </summary>
      private const int DepthLevels = 5;

      /// <summary>
      /// Readonly and set only by the constructor, unlike the inherited Sort, so moving a goods to
      /// another category means building a new QuoteGoods.
      /// </summary>
      private readonly QuoteCategory m_Category;
      /// <summary>
      /// Each field initializer calls NewDepth separately, so the bid and ask ladders are distinct
      /// lists; with no setter the same list object lasts for the life of the goods.
      /// </summary>
      private readonly Collection<PriceLevel> m_BidList = NewDepth();
      private readonly Collection<PriceLevel> m_AskList = NewDepth();
      /// <summary>
      /// Not readonly because the config arrives after construction; it stays null until
      /// SetGoodsGroupInfo is called, and Config and HasVolume both depend on it.
      /// </summary>
      private GoodsGroupConfig m_Config;

      /// <summary>
      /// Every other member keeps its default until set: decimals and counts are 0, dates are
      /// DateTime.MinValue (the "no quote yet" Time), and references such as Tar and the broker
      /// queues are null.
      /// </summary>
      public QuoteGoods( string exchangeCode, string goodsCode, QuoteCategory category )
         : base( exchangeCode, goodsCode )
      {
         m_Category = category;
      }

      /// <summary>
      /// Static so it can run in the field initializers, which execute before the base constructor
      /// and the constructor body.
      /// </summary>
      private static Collection<PriceLevel> NewDepth()
      {
         Collection<PriceLevel> list = new Collection<PriceLevel>();
         // DepthLevels is 5, so slots 0 to 4 are filled and slot 0 is level one.
         for ( int i = 0; i < DepthLevels; i++ )
         {
            // A new PriceLevel per slot, so no two slots, and no bid and ask slot, share one
            // object.
            list.Add( new PriceLevel() );
         }
         return list;
      }

      #region 分类与配置

      /// <summary>
      /// 报价类别
      /// </summary>
      public QuoteCategory Category
      {
         // Set once in the constructor; a collection's own QuoteCategory is a separate value that
         // callers pass in.
         get { return m_Category; }
      }

      /// <summary>
      /// 品种组配置（交易时间、交易日、分时刻度、均线），未配置时为 null
      /// </summary>
      public GoodsGroupConfig Config
      {
         // Null means no group config has been attached yet; callers reading trade times or the
         // trade date must check for it.
         get { return m_Config; }
      }

      /// <summary>
      /// 设置品种组配置
      /// </summary>
      public void SetGoodsGroupInfo( GoodsGroupConfig config )
      {
         // Overwrites any earlier config without merging; passing null returns the goods to the
         // unconfigured state, where Config is null and HasVolume is false.
         m_Config = config;
      }

      /// <summary>
      /// 是否有成交量：取品种组配置，未配置时为 false
      /// </summary>
      public bool HasVolume
      {
         // The null check runs first and short-circuits, so an unconfigured goods yields false
         // instead of throwing; with a config, the config's own flag is returned unchanged.
         get { return m_Config != null && m_Config.HasVolume; }
      }

      #endregion

      #region 代码表信息

      /// <summary>市场代码（显示用代码）</summary>
      public string MarketCode { get; set; }
      /// <summary>地区</summary>
      public string Area { get; set; }
      /// <summary>类型二</summary>
      public int Sort2 { get; set; }
      /// <summary>报价货币</summary>
      public string PriceCurrency { get; set; }
      /// <summary>报价单位</summary>
      public string PriceUnit { get; set; }
      /// <summary>最小变动价位</summary>
      public decimal MinimumFluctuation { get; set; }
      /// <summary>价格小数位数</summary>
      public int DecimalPlaces { get; set; }
      /// <summary>官方行业</summary>
      public string OfficialSector { get; set; }
      /// <summary>公司代码</summary>
      public string CompanyCode { get; set; }
      /// <summary>上市日期</summary>
      public DateTime ListingDate { get; set; }
      /// <summary>到期日</summary>
      public DateTime MaturityDate { get; set; }
      /// <summary>最后交易日</summary>
      public DateTime LastTradeDate { get; set; }
      /// <summary>距到期天数</summary>
      public int MaturityDays { get; set; }
      /// <summary>相关标的（权证的正股行情），没有时为 null</summary>
      public QuoteGoods Tar { get; set; }

      #endregion

      #region 行情

      /// <summary>行情时间，未收到行情时为 DateTime.MinValue</summary>
      public DateTime Time { get; set; }
      /// <summary>最新价</summary>
      public decimal Last { get; set; }
      /// <summary>开盘价</summary>
      public decimal Open { get; set; }
      /// <summary>最高价</summary>
      public decimal High { get; set; }
      /// <summary>最低价</summary>
      public decimal Low { get; set; }
      /// <summary>昨收价</summary>
      public decimal Preclose { get; set; }
      /// <summary>买价（买一）</summary>
      public decimal Bid { get; set; }
      /// <summary>卖价（卖一）</summary>
      public decimal Ask { get; set; }
      /// <summary>买量</summary>
      public int BidVolume { get; set; }
      /// <summary>卖量</summary>
      public int AskVolume { get; set; }
      /// <summary>均价</summary>
      public decimal Average { get; set; }
      /// <summary>涨跌</summary>
      public decimal Change { get; set; }
      /// <summary>涨跌幅</summary>
      public decimal ChangeRate { get; set; }
      /// <summary>振幅</summary>
      public decimal Amplitude { get; set; }
      /// <summary>现手（最新一笔成交量）</summary>
      public int Volume { get; set; }
      /// <summary>总成交量</summary>
      public long TotalVolume { get; set; }
      /// <summary>总成交金额</summary>
      public decimal TotalTurnover { get; set; }
      /// <summary>内盘</summary>
      public long InsideVolume { get; set; }
      /// <summary>外盘</summary>
      public long OutsideVolume { get; set; }
      /// <summary>委比</summary>
      public decimal CommissionedRatio { get; set; }
      /// <summary>委差</summary>
      public long CommissionedPoor { get; set; }
      /// <summary>量比</summary>
      public decimal VolumeRatio { get; set; }
      /// <summary>换手率</summary>
      public decimal TurnoverRate { get; set; }
      /// <summary>持仓量</summary>
      public long OpenInterest { get; set; }
      /// <summary>增仓</summary>
      public long InterestIncremental { get; set; }
      /// <summary>参考平衡价（港股竞价）</summary>
      public decimal Iep { get; set; }
      /// <summary>参考平衡量（港股竞价）</summary>
      public long Iev { get; set; }
      /// <summary>52周最高</summary>
      public decimal YearHigh { get; set; }
      /// <summary>52周最低</summary>
      public decimal YearLow { get; set; }
      /// <summary>市盈率：价格（最新价，未成交时为昨收）除以年度每股收益，年度每股收益为 0 时为 0</summary>
      public decimal PE
      {
         get
         {
            // Falls back to the previous close when no trade has set Last, e.g. Last 0 and
            // Preclose 12.50 give a price of 12.50.
            decimal price = Last != 0 ? Last : Preclose;
            // The zero guard avoids the DivideByZeroException that decimal division would throw;
            // e.g. price 12.50 with YearEps 2.50 gives 5, YearEps 0 gives 0, and a negative
            // YearEps gives a negative ratio.
            return YearEps == 0 ? 0 : price / YearEps;
         }
      }
      /// <summary>市净率</summary>
      public decimal PB { get; set; }
      /// <summary>总市值</summary>
      public decimal TotalMarketValue { get; set; }
      /// <summary>流通市值</summary>
      public decimal NegotiableMarketValue { get; set; }

      /// <summary>
      /// 买盘五档，买一在前
      /// </summary>
      public Collection<PriceLevel> BidList
      {
         // Returns the same list on every read, holding the five slots built by NewDepth unless a
         // caller adds or removes entries.
         get { return m_BidList; }
      }

      /// <summary>
      /// 卖盘五档，卖一在前
      /// </summary>
      public Collection<PriceLevel> AskList
      {
         // Same shape as BidList and built by its own NewDepth call, so writing an ask slot never
         // changes a bid slot.
         get { return m_AskList; }
      }

      /// <summary>买盘经纪队列（港股），没有时为 null</summary>
      public BrokerOrderRank BidBroker { get; set; }
      /// <summary>卖盘经纪队列（港股），没有时为 null</summary>
      public BrokerOrderRank AskBroker { get; set; }

      #endregion

      #region 财务

      /// <summary>财务报告期</summary>
      public FinancialState FinancialState { get; set; }
      /// <summary>财务数据截止日（显示用文字）</summary>
      public string FinancialTitle { get; set; }
      /// <summary>财报货币</summary>
      public string ReportCurrency { get; set; }
      /// <summary>每股收益</summary>
      public decimal Eps { get; set; }
      /// <summary>年度每股收益</summary>
      public decimal YearEps { get; set; }
      /// <summary>流通股本</summary>
      public long NegotiableShares { get; set; }
      /// <summary>总股本</summary>
      public long TotalShares { get; set; }
      /// <summary>每股净资产</summary>
      public decimal Naps { get; set; }
      /// <summary>调整后每股净资产</summary>
      public decimal Naps1 { get; set; }
      /// <summary>净利润</summary>
      public decimal NetProfit { get; set; }
      /// <summary>净资产</summary>
      public decimal NetAssets { get; set; }
      /// <summary>营业收入</summary>
      public decimal OperatingIncome { get; set; }
      /// <summary>营业净收入</summary>
      public decimal NetOperatingIncome { get; set; }
      /// <summary>营业利润率</summary>
      public decimal OperatingProfitRatio { get; set; }
      /// <summary>资产负债率</summary>
      public decimal AssetsLiabilityRatio { get; set; }
      /// <summary>资本充足率</summary>
      public decimal CapitalAdequacyRatio { get; set; }
      /// <summary>净资产收益率</summary>
      public decimal Roe { get; set; }
      /// <summary>每股资本公积</summary>
      public decimal Cps { get; set; }
      /// <summary>每股未分配利润</summary>
      public decimal Ups { get; set; }
      /// <summary>每股现金及等价物</summary>
      public decimal Cenps { get; set; }
      /// <summary>净利润率</summary>
      public decimal NetProfitRate { get; set; }
      /// <summary>净利润增长率</summary>
      public decimal NetProfitGrowthRate { get; set; }
      /// <summary>每股现金流</summary>
      public decimal CashFlowPerShare { get; set; }
      /// <summary>自由现金流</summary>
      public decimal FreeCashFlow { get; set; }
      /// <summary>上次每股派息</summary>
      public decimal LastDps { get; set; }
      /// <summary>每股股息</summary>
      public decimal DividendPerShare { get; set; }
      /// <summary>每股股息（另一口径）</summary>
      public decimal DividendPerShare1 { get; set; }
      /// <summary>派息比率</summary>
      public decimal DividendRatio { get; set; }
      /// <summary>股息率</summary>
      public decimal DividendYield { get; set; }

      #endregion

      #region 权证、牛熊证

      /// <summary>权证类别</summary>
      public WarrantsType WarrantsType { get; set; }
      /// <summary>认购/认沽方向</summary>
      public WarrantsDirection Direction { get; set; }
      /// <summary>权证性质</summary>
      public WarrantsNature Nature { get; set; }
      /// <summary>牛熊证种类</summary>
      public CbbcType CbbcType { get; set; }
      /// <summary>发行商代码</summary>
      public string Issuer { get; set; }
      /// <summary>发行商名称</summary>
      public string IssuerName { get; set; }
      /// <summary>行使价</summary>
      public decimal ExercisePrice { get; set; }
      /// <summary>换股比率</summary>
      public decimal EntitlementRatio { get; set; }
      /// <summary>收回价</summary>
      public decimal CallPrice { get; set; }
      /// <summary>距收回价</summary>
      public decimal ToCallPrice { get; set; }
      /// <summary>杠杆比率</summary>
      public decimal LeverageRate { get; set; }
      /// <summary>实际杠杆</summary>
      public decimal RealLeverageRate { get; set; }
      /// <summary>对冲值</summary>
      public decimal Delta { get; set; }
      /// <summary>等价比率</summary>
      public decimal EquivalenceRatio { get; set; }
      /// <summary>溢价率</summary>
      public decimal PremiumRate { get; set; }
      /// <summary>引伸波幅</summary>
      public decimal ImpliedVolatility { get; set; }
      /// <summary>打和点</summary>
      public decimal BreakevenPoint { get; set; }
      /// <summary>价内/价外标志，作资源键 WarrantPriceArrow_ 的后缀</summary>
      public string PriceArrow { get; set; }
      /// <summary>发行量</summary>
      public long TotalQuantity { get; set; }
      /// <summary>街货量</summary>
      public long OutstandingQuantity { get; set; }
      /// <summary>街货比</summary>
      public decimal OutRate { get; set; }
      /// <summary>街货买入量</summary>
      public long OutBidVolume { get; set; }
      /// <summary>街货卖出量</summary>
      public long OutAskVolume { get; set; }
      /// <summary>街货买入均价</summary>
      public decimal OutBidAverage { get; set; }
      /// <summary>街货卖出均价</summary>
      public decimal OutAskAverage { get; set; }

      #endregion
   }
}
