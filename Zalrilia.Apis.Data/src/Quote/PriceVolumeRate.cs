using System;

namespace Zalrilia.Apis.Data.Analyze
{
   /// <summary>
   /// 分价表的一行：一个价位上的成交量和它占总成交量的比例。The detail tab reads Price,
   /// Volume and Rate by name.
   /// </summary>
   public class PriceVolumeRate
   {
      /// <summary>
      /// 价格
      /// </summary>
      public decimal Price { get; set; }

      /// <summary>
      /// 该价位的成交量
      /// </summary>
      public long Volume { get; set; }

      /// <summary>
      /// 占总成交量的百分比
      /// </summary>
      public decimal Rate { get; set; }
   }
}
