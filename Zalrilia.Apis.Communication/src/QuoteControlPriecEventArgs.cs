/*
 * Has the same shape as the quote-control arguments but carries the NArrayGoodsInfoReckon list for
 * pricing control. It is set only in the constructor.
 */
using System;
using Zalrilia.Quote;

namespace Zalrilia.Apis.Communication
{
   /// <summary>
   /// 计价控制事件参数：品种组的交易状态和交易日
   /// </summary>
   public class QuoteControlPriecEventArgs : EventArgs
   {
      private NArrayGoodsInfoReckon m_GoodsInfo;

      public QuoteControlPriecEventArgs( NArrayGoodsInfoReckon goodsInfo )
      {
         m_GoodsInfo = goodsInfo;
      }

      /// <summary>
      /// 品种组状态列表
      /// </summary>
      public NArrayGoodsInfoReckon GoodsInfo
      {
         get { return m_GoodsInfo; }
      }
   }
}
