using System;
using System.Collections.ObjectModel;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 品种组配置：一个交易所的一种商品类型的报价设置和交易时间。
   /// Id is "交易所代码 类型代码", e.g. "81 3"; GroupConfigManager and the trading-date push key
   /// the configs by it.
   /// </summary>
   public class GoodsGroupConfig
   {
      private readonly string m_ExchangeCode;
      private readonly GoodsType m_GoodsType;
      private readonly Collection<TradeTime> m_Time = new Collection<TradeTime>();

      public GoodsGroupConfig( string exchangeCode, GoodsType goodsType )
      {
         m_ExchangeCode = exchangeCode;
         m_GoodsType = goodsType;
      }

      /// <summary>
      /// 标识："交易所代码 类型代码"
      /// </summary>
      public string Id
      {
         get { return m_ExchangeCode + " " + (int)m_GoodsType; }
      }

      /// <summary>
      /// 交易所代码
      /// </summary>
      public string ExchangeCode
      {
         get { return m_ExchangeCode; }
      }

      /// <summary>
      /// 商品类型
      /// </summary>
      public GoodsType GoodsType
      {
         get { return m_GoodsType; }
      }

      /// <summary>
      /// 默认图表周期
      /// </summary>
      public CycleType DefaultCycle { get; set; }

      /// <summary>
      /// 报价类别
      /// </summary>
      public QuoteCategory QuoteCategory { get; set; }

      /// <summary>
      /// 分时图刻度（分钟）
      /// </summary>
      public int Scale { get; set; }

      /// <summary>
      /// 分时均线计算方式
      /// </summary>
      public AveragePriceCalculateMode AverageLineMode { get; set; }

      /// <summary>
      /// 是否有成交量
      /// </summary>
      public bool HasVolume { get; set; }

      /// <summary>
      /// 交易日
      /// </summary>
      public DateTime TradeDate { get; set; }

      /// <summary>
      /// 交易时段："hhmm,hhmm,..."，开收时刻依次排列，如 "0930,1130,1300,1500"
      /// </summary>
      public string Mark { get; set; }

      /// <summary>
      /// 开盘、收盘、清算时间点
      /// </summary>
      public Collection<TradeTime> Time
      {
         get { return m_Time; }
      }
   }
}
