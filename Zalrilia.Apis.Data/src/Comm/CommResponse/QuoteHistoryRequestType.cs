using System;

namespace Zalrilia.Apis.Data.CommResponse
{
   /// <summary>
   /// 历史行情请求/回应的类型字符。请求时作为类型字节发送，回应（HistoryQuote2）的第一个字节是它。
   /// 图表的周期请求用数字字符（'0' + 周期），这里的值都是大写字母，不与之相混。
   /// </summary>
   public enum QuoteHistoryRequestType
   {
      /// <summary>
      /// 分布（成交量分布）
      /// </summary>
      FB_B = 'B',
      /// <summary>
      /// 分价（分价表）
      /// </summary>
      FJ_D = 'D',
      /// <summary>
      /// 交易日：第 10 字节起每 6 字节一条（交易所、商品类型、交易日秒数）
      /// </summary>
      TransactionDate = 'T',
      /// <summary>
      /// 开收市
      /// </summary>
      OpenClose = 'O',
      /// <summary>
      /// 实时交易所变更
      /// </summary>
      RealTimeExchangeChange = 'R'
   }
}
