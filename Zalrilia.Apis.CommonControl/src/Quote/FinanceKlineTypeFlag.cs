using System;

namespace Zalrilia.Apis.CommonControl.Quote
{
   /// <summary>
   /// 图表类型 (WPARAM of SetChartType). Goods without a flag keep the chart's default type.
   /// </summary>
   public enum FinanceKlineTypeFlag
   {
      /// <summary>
      /// 期权、权证
      /// </summary>
      Optional = 1,
      /// <summary>
      /// 外汇
      /// </summary>
      ForexShow = 2
   }
}
