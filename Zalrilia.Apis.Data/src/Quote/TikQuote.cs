using System;
using System.Collections.Generic;
using Zalrilia.Quote;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 一笔实时行情：商品、行情时间、本地接收时间和推送的字段值（按 QuoteTikPart 编号）。
   /// </summary>
   public class TikQuote
   {
      private readonly Goods m_Goods;
      private readonly Dictionary<QuoteTikPart, object> m_TikValue = new Dictionary<QuoteTikPart, object>();

      public TikQuote( Goods goods )
      {
         m_Goods = goods;
      }

      /// <summary>
      /// 商品
      /// </summary>
      public Goods Goods
      {
         get { return m_Goods; }
      }

      /// <summary>
      /// 行情时间
      /// </summary>
      public DateTime Time { get; set; }

      /// <summary>
      /// 本地接收时间（服务器时间）
      /// </summary>
      public DateTime LocalTime { get; set; }

      /// <summary>
      /// 字段值：decimal、int、long 或 string，视字段而定
      /// </summary>
      public Dictionary<QuoteTikPart, object> TikValue
      {
         get { return m_TikValue; }
      }

      /// <summary>
      /// 加入一个字段值；同一字段再次加入时以后者为准。
      /// </summary>
      public void Add( QuoteTikPart part, object value )
      {
         m_TikValue[part] = value;
      }
   }
}
