using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 分时均线计算方式。The value comes from the group configuration (GoodsGroup AverageLine,
   /// default 2) and is passed to the chart as a number (SetAvgShow).
   /// </summary>
   public enum AveragePriceCalculateMode
   {
   }
}
