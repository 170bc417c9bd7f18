using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 权证类别（权证表 WarrantsSort 列，int）。The name forms the resource key
   /// WarrantsType_&lt;name&gt;.
   /// </summary>
   public enum WarrantsType
   {
      /// <summary>未知</summary>
      None = 0,
      /// <summary>股本权证</summary>
      Equity = 1,
      /// <summary>衍生权证</summary>
      Derivative = 2,
      /// <summary>一篮子权证</summary>
      Basket = 3,
      /// <summary>指数权证</summary>
      Index = 4,
      /// <summary>牛熊证</summary>
      Cbbc = 5,
   }
}
