using System;

namespace Zalrilia.Apis.Data.CommResponse
{
   /// <summary>
   /// 商品附加信息回应：52 周高低、5 日每分钟平均成交量和市值。回应缺的字段为 0。
   /// </summary>
   public class ExtendInfoResponseData
   {
      private readonly string m_ExchangeCode;
      private readonly string m_GoodsCode;

      public ExtendInfoResponseData( string exchangeCode, string goodsCode )
      {
         m_ExchangeCode = exchangeCode;
         m_GoodsCode = goodsCode;
      }

      /// <summary>
      /// 交易所代码
      /// </summary>
      public string ExchangeCode
      {
         get { return m_ExchangeCode; }
      }

      /// <summary>
      /// 商品代码
      /// </summary>
      public string GoodsCode
      {
         get { return m_GoodsCode; }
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
