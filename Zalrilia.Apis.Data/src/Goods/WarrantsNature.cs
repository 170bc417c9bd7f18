using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 权证行使方式（权证表 Nature 列，int）。
   /// </summary>
   public enum WarrantsNature
   {
      /// <summary>未知</summary>
      None = 0,
      /// <summary>美式</summary>
      American = 1,
      /// <summary>欧式</summary>
      European = 2,
   }
}
