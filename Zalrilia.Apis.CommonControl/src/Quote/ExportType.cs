using System;

namespace Zalrilia.Apis.CommonControl.Quote
{
   /// <summary>
   /// 图表数据导出格式
   /// </summary>
   public enum ExportType
   {
      /// <summary>
      /// 文本
      /// </summary>
      TEXT = 0
   }
}
