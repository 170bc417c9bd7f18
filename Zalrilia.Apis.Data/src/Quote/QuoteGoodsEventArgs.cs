/*
 * Event payload carrying a single quote goods. The goods is fixed at construction and exposed
 * read-only.
 */
using System;
using Zalrilia.Apis.Data;

namespace Zalrilia.Quote.Messages
{
   /// <summary>
   /// 以一个报价商品为内容的事件参数。
   /// </summary>
   public class QuoteGoodsEventArgs : EventArgs
   {
      private readonly QuoteGoods m_Goods;

      public QuoteGoodsEventArgs( QuoteGoods goods )
      {
         m_Goods = goods;
      }

      /// <summary>
      /// 报价商品
      /// </summary>
      public QuoteGoods Goods
      {
         get { return m_Goods; }
      }
   }
}
