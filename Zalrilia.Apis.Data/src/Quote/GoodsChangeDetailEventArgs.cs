/*
 * Event payload carrying a quote goods together with its list of trade details.
 */
using System;
using System.Collections.Generic;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 一个商品的成交明细列表（如历史分时某日的明细）。
   /// </summary>
   public class GoodsChangeDetailEventArgs : EventArgs
   {
      private readonly QuoteGoods m_Goods;
      /// <summary>
      /// Stored as passed, not copied, so the receiver works on the same list object the sender
      /// built, and later changes to it show through.
      /// </summary>
      private readonly List<GoodsChangeDetail> m_ChangeDetails;

      public GoodsChangeDetailEventArgs( QuoteGoods goods, List<GoodsChangeDetail> changeDetails )
      {
         m_Goods = goods;
         m_ChangeDetails = changeDetails;
      }

      /// <summary>
      /// 商品
      /// </summary>
      public QuoteGoods Goods
      {
         get { return m_Goods; }
      }

      /// <summary>
      /// 成交明细，时间顺序
      /// </summary>
      public List<GoodsChangeDetail> ChangeDetails
      {
         get { return m_ChangeDetails; }
      }
   }
}
