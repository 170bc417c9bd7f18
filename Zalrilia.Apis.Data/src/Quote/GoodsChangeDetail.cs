using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 一条成交明细。PriceChangeView reads the properties by name (reflection), so the names are
   /// part of the contract: Time, Price, Volume, Incremental, DirectionTag, Tag.
   /// </summary>
   public class GoodsChangeDetail
   {
      /// <summary>
      /// 成交时间
      /// </summary>
      public DateTime Time { get; set; }

      /// <summary>
      /// 成交价
      /// </summary>
      public decimal Price { get; set; }

      /// <summary>
      /// 成交量
      /// </summary>
      public int Volume { get; set; }

      /// <summary>
      /// 增仓
      /// </summary>
      public int Incremental { get; set; }

      /// <summary>
      /// 买卖方向："B" 主动买，"S" 主动卖，空为不明
      /// </summary>
      public string DirectionTag { get; set; }

      /// <summary>
      /// 成交性质：期货为一个字符（见 FuturesNature），'\0' 或 null 表示没有
      /// </summary>
      public object Tag { get; set; }
   }
}
