/*
 * Holds one real-time quote: the exchange, the goods code, the time and a map of field values
 * keyed by field number.
 */
using System;
using System.Collections.Generic;

namespace Zalrilia.Quote
{
   /// <summary>
   /// 一条实时行情推送：品种、时间与各字段的文本值。
   /// </summary>
   public class QuoteTik
   {
      /// <summary>
      /// Filled through the Fields getter. After FromBuffer each value is a string; before ToBuffer
      /// it may be any object.
      /// </summary>
      private Dictionary<QuoteTikPart, object> m_Fields = new Dictionary<QuoteTikPart, object>();

      /// <summary>交易所代码</summary>
      public int ExchangeCode { get; set; }

      /// <summary>品种代码</summary>
      public string GoodsCode { get; set; }

      /// <summary>行情时间，没有时为 DateTime.MinValue</summary>
      public DateTime AtTime { get; set; }

      /// <summary>字段值（文本），按字段编号存放</summary>
      public Dictionary<QuoteTikPart, object> Fields
      {
         get { return m_Fields; }
      }
   }
}
