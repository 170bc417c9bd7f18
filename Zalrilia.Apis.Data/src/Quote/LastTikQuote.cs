/*
 * A notice that a goods has a new last trade, carrying only the goods, which is fixed at
 * construction.
 */
using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 商品的最新成交行情通知：控件据此重画该商品。
   /// </summary>
   public class LastTikQuote
   {
      private readonly Goods m_Goods;

      public LastTikQuote( Goods goods )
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
   }
}
