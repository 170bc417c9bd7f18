using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 权证方向。The value is the one-character code of the warrant tables' Direction column
   /// (a char column), so a cell converts with (WarrantsDirection)(char)cell.
   /// </summary>
   public enum WarrantsDirection
   {
      /// <summary>认购</summary>
      Call = 'C',
      /// <summary>认沽</summary>
      Put = 'P',
      /// <summary>升穿收回（与认购同列）</summary>
      UpOut = 'U',
      /// <summary>跌穿收回</summary>
      DownOut = 'D',
   }
}
