using System;

namespace Zalrilia.Apis.Information
{
   /// <summary>
   /// 经济指标窗口的类型 (MultilateralIndexForm): the economy-index page it shows.
   /// </summary>
   public enum IndexType
   {
      /// <summary>
      /// 多边指数
      /// </summary>
      MultilateraIndex,
      /// <summary>
      /// 单项指数
      /// </summary>
      Single
   }
}
