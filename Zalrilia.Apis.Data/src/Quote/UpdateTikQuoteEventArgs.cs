/*
 * Event payload for one quote update: the quote goods that already holds the new values, the
 * TikQuote that carried them, and any trade detail they produced. All three are set once in the
 * constructor.
 */
using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 行情更新：已写入新行情的报价商品、这笔行情，以及由它产生的成交明细（没有成交时为 null）。
   /// </summary>
   public class UpdateTikQuoteEventArgs : EventArgs
   {
      private readonly QuoteGoods m_Goods;
      private readonly TikQuote m_TikQuote;
      /// <summary>
      /// Receivers that append rows to a trade-detail list must skip this update when the value is
      /// null.
      /// </summary>
      private readonly GoodsChangeDetail m_ChangeDetail;

      public UpdateTikQuoteEventArgs( QuoteGoods goods, TikQuote tikQuote, GoodsChangeDetail changeDetail )
      {
         m_Goods = goods;
         m_TikQuote = tikQuote;
         m_ChangeDetail = changeDetail;
      }

      /// <summary>
      /// 报价商品
      /// </summary>
      public QuoteGoods Goods
      {
         get { return m_Goods; }
      }

      /// <summary>
      /// 行情
      /// </summary>
      public TikQuote TikQuote
      {
         get { return m_TikQuote; }
      }

      /// <summary>
      /// 成交明细，没有成交时为 null
      /// </summary>
      public GoodsChangeDetail ChangeDetail
      {
         get { return m_ChangeDetail; }
      }
   }
}
