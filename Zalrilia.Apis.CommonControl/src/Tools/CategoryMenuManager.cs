using System;
using System.Collections.Generic;

namespace Zalrilia.Apis.CommonControl.Tools
{
   /// <summary>
   /// 分类菜单: the category menu entries QuoteListManager.OpenQuoteListByPlateName looks a
   /// title up in. Null until the host sets it.
   /// </summary>
   public static class CategoryMenuManager
   {
      /// <summary>
      /// 分类菜单项集合
      /// </summary>
      public static List<CategoryMenuData> lstCategoryMenuData;
   }
}
