using System;

namespace Zalrilia.Apis.Quote
{
   /// <summary>
   /// 盘口一档：价格、挂单量和挂单笔数（港股的经纪笔数）。
   /// QuoteGoods.BidList / AskList hold five of them, level 1 first.
   /// </summary>
   public class PriceLevel
   {
      /// <summary>
      /// 价格
      /// </summary>
      public decimal Price { get; set; }

      /// <summary>
      /// 挂单量
      /// </summary>
      public int Volume { get; set; }

      /// <summary>
      /// 挂单笔数
      /// </summary>
      public int Order { get; set; }
   }
}
