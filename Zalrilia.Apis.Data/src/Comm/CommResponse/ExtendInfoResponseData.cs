using System;

namespace Zalrilia.Apis.Data.CommResponse
{
   /// <summary>
   /// 商品附加信息回应：52 周高低、5 日每分钟平均成交量和市值。回应缺的字段为 0。
   /// </summary>
   public class ExtendInfoResponseData : GoodsBase
   {
      public ExtendInfoResponseData( string exchangeCode, string goodsCode )
         : base( exchangeCode, goodsCode )
      {
      }

      /// <summary>
      /// 52 周最高
      /// </summary>
      public decimal YearHigh { get; set; }

      /// <summary>
      /// 52 周最低
      /// </summary>
      public decimal YearLow { get; set; }

      /// <summary>
      /// 5 日每分钟平均成交量
      /// </summary>
      public decimal AvpmPer5Day { get; set; }

      /// <summary>
      /// 市值
      /// </summary>
      public decimal MarketValue { get; set; }
   }
}
