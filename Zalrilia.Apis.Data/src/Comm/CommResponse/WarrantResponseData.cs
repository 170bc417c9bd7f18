using System;

namespace Zalrilia.Apis.Data.CommResponse
{
   /// <summary>
   /// 一只权证的数据（权证数据回应的一行）。
   /// </summary>
   public class WarrantResponseData : GoodsBase
   {
      public WarrantResponseData( string exchangeCode, string goodsCode )
         : base( exchangeCode, goodsCode )
      {
      }

      /// <summary>
      /// 引申波幅
      /// </summary>
      public decimal ImpliedVolatility { get; set; }

      /// <summary>
      /// 换股比率
      /// </summary>
      public decimal EntitlementRatio { get; set; }

      /// <summary>
      /// 行使价
      /// </summary>
      public decimal ExercisePrice { get; set; }

      /// <summary>
      /// 街货比
      /// </summary>
      public decimal OutRate { get; set; }

      /// <summary>
      /// 发行量
      /// </summary>
      public long TotalQuantity { get; set; }

      /// <summary>
      /// 收回价
      /// </summary>
      public decimal CallPrice { get; set; }

      /// <summary>
      /// 街货量
      /// </summary>
      public int OutstandingQuantity { get; set; }

      /// <summary>
      /// 街货买入量
      /// </summary>
      public int OutBidVolume { get; set; }

      /// <summary>
      /// 街货买入均价
      /// </summary>
      public decimal OutBidAverage { get; set; }

      /// <summary>
      /// 街货卖出量
      /// </summary>
      public int OutAskVolume { get; set; }

      /// <summary>
      /// 街货卖出均价
      /// </summary>
      public decimal OutAskAverage { get; set; }

      /// <summary>
      /// 最后交易日
      /// </summary>
      public DateTime LastTradeDate { get; set; }

      /// <summary>
      /// 距到期日天数
      /// </summary>
      public int MaturityDays { get; set; }
   }
}
