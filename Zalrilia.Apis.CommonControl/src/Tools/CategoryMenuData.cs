using System;

namespace Zalrilia.Apis.CommonControl.Tools
{
   /// <summary>
   /// 分类菜单项: a menu title and the goods filter it opens in the quote list.
   /// </summary>
   public class CategoryMenuData
   {
      /// <summary>
      /// 菜单名称 (the quote list title it matches).
      /// </summary>
      public string strModeName;

      /// <summary>
      /// 品种过滤表达式 (a DataTable filter over the goods cache).
      /// </summary>
      public string strSortFiler;
   }
}
