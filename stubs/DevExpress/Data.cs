// Stand-in for the DevExpress WinForms controls: the DevExpress.Data enums the project's grid
// uses, written from the project's callers.
using System;

namespace DevExpress.Data
{
   public enum ColumnSortOrder
   {
      None,
      Ascending,
      Descending
   }

   /// <summary>
   /// Set by the designers only (the stand-in caches no row values).
   /// </summary>
   public enum CacheRowValesMode
   {
      Disabled
   }
}
