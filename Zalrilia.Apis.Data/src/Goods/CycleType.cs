using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 图表周期。The value is the cycle number of the chart engine: views are created with it and
   /// history requests carry it as one digit character ((char)(cycle + 48)).
   /// </summary>
   public enum CycleType
   {
      /// <summary>分笔</summary>
      TIK = 0,
      /// <summary>分时</summary>
      MinuteTk = 1,
      /// <summary>K线（图表节点消息的 K 线视图）</summary>
      KLine = 2,
      /// <summary>日线</summary>
      Day = 3,
   }
}
