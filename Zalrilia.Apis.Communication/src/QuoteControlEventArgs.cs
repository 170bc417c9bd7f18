/*
 * Wraps one NArrayGoodsInfo list of goods-group trading states for a quote-control event. The
 * getter returns exactly what the constructor was given.
 */
using System;
using Zalrilia.Quote;

namespace Zalrilia.Apis.Communication
{
   /// <summary>
   /// 行情控制事件参数：品种组的交易状态和交易日
   /// </summary>
   public class QuoteControlEventArgs : EventArgs
   {
      private NArrayGoodsInfo m_GoodsInfo;

      public QuoteControlEventArgs( NArrayGoodsInfo goodsInfo )
      {
         m_GoodsInfo = goodsInfo;
      }

      /// <summary>
      /// 品种组状态列表
      /// </summary>
      public NArrayGoodsInfo GoodsInfo
      {
         get { return m_GoodsInfo; }
      }
   }
}
