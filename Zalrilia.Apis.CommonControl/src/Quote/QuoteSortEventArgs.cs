/*
 * Carries a QuoteSortInfo through the ColumnSort event; the reference is fixed at construction,
 * while the info's own settable properties are left for the handler to fill.
 */
using System;

namespace Zalrilia.Apis.CommonControl.Quote
{
   /// <summary>
   /// 报价排序事件参数 (QuoteGrid.ColumnSort).
   /// </summary>
   public class QuoteSortEventArgs : EventArgs
   {
      private readonly QuoteSortInfo m_SortInfo;

      public QuoteSortEventArgs( QuoteSortInfo sortInfo )
      {
         m_SortInfo = sortInfo;
      }

      /// <summary>
      /// 排序信息
      /// </summary>
      public QuoteSortInfo SortInfo
      {
         get { return m_SortInfo; }
      }
   }
}
