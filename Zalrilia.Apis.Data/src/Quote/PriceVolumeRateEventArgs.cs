/*
 * Event payload pairing a quote goods with its price-volume rows; each row is a price, the volume
 * traded at it and that volume's share of the total.
 */
using System;
using System.Collections.Generic;
using Zalrilia.Apis.Data.Analyze;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 一个商品的分价表（内外盘数据）。
   /// </summary>
   public class PriceVolumeRateEventArgs : EventArgs
   {
      private readonly QuoteGoods m_Goods;
      /// <summary>
      /// Kept as the reference passed in and exposed read-only, so the receiver sees the sender's
      /// list itself, not a copy.
      /// </summary>
      private readonly List<PriceVolumeRate> m_PriceVolumes;

      public PriceVolumeRateEventArgs( QuoteGoods goods, List<PriceVolumeRate> priceVolumes )
      {
         m_Goods = goods;
         m_PriceVolumes = priceVolumes;
      }

      /// <summary>
      /// 商品
      /// </summary>
      public QuoteGoods Goods
      {
         get { return m_Goods; }
      }

      /// <summary>
      /// 分价表各行，按价格排列
      /// </summary>
      public List<PriceVolumeRate> PriceVolumes
      {
         get { return m_PriceVolumes; }
      }
   }
}
