using System;
using System.Data;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace Zalrilia.Apis.CommonControl.Quote
{
   /// <summary>
   /// 报价排序信息: a header-click sort of a QuoteGrid. The grid fills it and raises ColumnSort;
   /// the handler puts the sorted rows in Rows, calls the grid's ApplySort and clears Sorting.
   /// </summary>
   public class QuoteSortInfo
   {
      private readonly QuoteGrid m_Grid;

      public QuoteSortInfo( QuoteGrid grid )
      {
         m_Grid = grid;
      }

      /// <summary>
      /// 排序的表格
      /// </summary>
      public QuoteGrid Grid
      {
         get { return m_Grid; }
      }

      /// <summary>
      /// 正在排序: set while the ColumnSort handler has the sort; header clicks wait for it.
      /// </summary>
      public bool Sorting
      {
         get;
         set;
      }

      /// <summary>
      /// 排序前的行 (clear sort restores them).
      /// </summary>
      public DataRow[] BaseRows
      {
         get;
         set;
      }

      /// <summary>
      /// 当前的行 (the sorted rows after the handler).
      /// </summary>
      public DataRow[] Rows
      {
         get;
         set;
      }

      /// <summary>
      /// 表格的过滤表达式
      /// </summary>
      public string Filter
      {
         get;
         set;
      }

      /// <summary>
      /// 排序时间 (server time)
      /// </summary>
      public DateTime Time
      {
         get;
         set;
      }

      /// <summary>
      /// 排序列
      /// </summary>
      public GridColumn Column
      {
         get;
         set;
      }

      /// <summary>
      /// 排序方向
      /// </summary>
      public ColumnSortOrder Order
      {
         get;
         set;
      }
   }
}
