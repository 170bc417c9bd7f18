using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 财务数据的报告期（财务表 FinancialState 列，int）。The name forms the resource key
   /// FinancialState_&lt;name&gt; shown after "收益".
   /// </summary>
   public enum FinancialState
   {
      /// <summary>未知</summary>
      None = 0,
      /// <summary>一季报</summary>
      FirstQuarter = 1,
      /// <summary>中报</summary>
      Interim = 2,
      /// <summary>三季报</summary>
      ThirdQuarter = 3,
      /// <summary>年报</summary>
      Annual = 4,
   }
}
