using System;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Zalrilia.Apis.CommonControl.Quote
{
   /// <summary>
   /// 单元格绘制事件参数: QuoteGrid passes on its view's CustomDrawCell so the host can format
   /// the cell (PriceSources.CustomDrawCell).
   /// </summary>
   public class CustomDrawCellEventArgs : EventArgs
   {
      private readonly GridView m_View;
      private readonly RowCellCustomDrawEventArgs m_DrawArgs;

      public CustomDrawCellEventArgs( GridView view, RowCellCustomDrawEventArgs drawArgs )
      {
         m_View = view;
         m_DrawArgs = drawArgs;
      }

      /// <summary>
      /// 表格视图
      /// </summary>
      public GridView View
      {
         get { return m_View; }
      }

      /// <summary>
      /// 绘制参数
      /// </summary>
      public RowCellCustomDrawEventArgs DrawArgs
      {
         get { return m_DrawArgs; }
      }
   }
}
