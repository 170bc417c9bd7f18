/*
 * A control that draws the rows of an IList in side-by-side blocks. Each block has a header row
 * and the same columns, and the rows run down one block and then on into the next. CalcLayout
 * works out the number of blocks and the rows per block from the client size, the total column
 * width and RowHeight. OnPaint, the mouse handlers and SelectedIndex all use m_TopIndex and that
 * layout to map between data indexes and screen positions. Each cell is drawn through
 * OnCustomDrawRow.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Zalrilia.Apis.CommonControl
{
   /// <summary>
   /// 流式列表：数据源的各行自上而下排满一栏后流入右边的下一栏，控件多宽就排几栏（每栏都是全部的列）。
   /// 默认显示最后一页；每个单元格通过 CustomDrawRow 绘制，没有处理程序时绘制 FieldName 对应的属性值。
   /// </summary>
   public class FlowListView : Control
   {
      private IList m_DataSource;
      private Collection<FlowListViewColumn> m_Columns = new Collection<FlowListViewColumn>();
      /// <summary>
      /// -1 means nothing is selected.
      /// </summary>
      private int m_SelectedIndex = -1;
      // 第一栏第一行显示的数据索引
      private int m_TopIndex;
      // 栏数、每栏行数
      private int m_Blocks = 1;
      private int m_RowsPerBlock = 1;
      /// <summary>
      /// true keeps the last page in view after a data-source change or a relayout.
      /// </summary>
      private bool m_ShowLastPage = true;

      private static readonly Color lineColor = Color.DimGray;
      private static readonly Color selectedColor = Color.FromArgb( 64, 64, 64 );

      public FlowListView()
      {
         // Double buffering avoids flicker, and ResizeRedraw repaints the whole control on every
         // resize.
         SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true );
      }

      /// <summary>
      /// 每个可见行的每一列绘制时发生。
      /// </summary>
      public event EventHandler<CustomDrawRowEventArgs> CustomDrawRow;

      [DefaultValue( null )]
      [Description( "获取或设置数据源" )]
      public IList DataSource
      {
         get { return m_DataSource; }
         set
         {
            m_DataSource = value;
            // A new source always clears the selection and recomputes the top row.
            m_SelectedIndex = -1;
            m_TopIndex = DefaultTopIndex();
            Invalidate();
         }
      }

      /// <summary>
      /// 为 true 时新数据源与尺寸改变后显示最后一页（最新的数据在最后）；为 false 时从第一行显示，
      /// 换数据源时保持滚动到的位置。
      /// </summary>
      [DefaultValue( true )]
      public bool ShowLastPage
      {
         get { return m_ShowLastPage; }
         set { m_ShowLastPage = value; }
      }

      [Description( "获取列集合" )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
      public Collection<FlowListViewColumn> Columns
      {
         get { return m_Columns; }
      }

      /// <summary>
      /// 选中的行，-1 表示没有；设置时滚动到该行可见。
      /// </summary>
      [Browsable( false )]
      [DefaultValue( -1 )]
      public int SelectedIndex
      {
         get { return m_SelectedIndex; }
         set
         {
            m_SelectedIndex = value;
            if ( value >= 0 )
            {
               // For example, with PageSize 20 and top 0, selecting 25 sets top to 6, so row 25
               // fills the last visible slot.
               if ( value < m_TopIndex )
                  m_TopIndex = value;
               else if ( value >= m_TopIndex + PageSize )
                  m_TopIndex = value - PageSize + 1;
            }
            // When set from another thread after the handle exists, the repaint is marshalled to
            // the UI thread; CalcLayout also comes through here.
            if ( IsHandleCreated && InvokeRequired )
            {
               Invoke( new MethodInvoker( Invalidate ) );
               return;
            }
            Invalidate();
         }
      }

      private int RowHeight
      {
         get
         {
            int height = Font.Height;
            foreach ( FlowListViewColumn column in m_Columns )
            {
               if ( column.Font != null )
                  height = Math.Max( height, column.Font.Height );
            }
            // Rows get 4 pixels of padding above the tallest font in use, whether the control's or
            // a column's.
            return height + 4;
         }
      }

      private int PageSize
      {
         get { return m_Blocks * m_RowsPerBlock; }
      }

      private int Count
      {
         get { return m_DataSource == null ? 0 : m_DataSource.Count; }
      }

      private int MaxTopIndex()
      {
         // For example, with 50 rows and a page of 20 the top can be at most 30; with fewer rows
         // than a page it is 0.
         return Math.Max( 0, Count - PageSize );
      }

      private int DefaultTopIndex()
      {
         // When ShowLastPage is false, the current top is kept but clamped so the last page does
         // not run past the data.
         return m_ShowLastPage ? MaxTopIndex() : Math.Min( m_TopIndex, MaxTopIndex() );
      }

      private int ColumnsWidth()
      {
         int width = 0;
         foreach ( FlowListViewColumn column in m_Columns )
         {
            width += column.Width;
         }
         return width;
      }

      /// <summary>
      /// 尺寸或列改变后重新计算栏数与每栏行数，并保持最后一页或选中行可见。
      /// </summary>
      protected override void OnSizeChanged( EventArgs e )
      {
         CalcLayout();
         base.OnSizeChanged( e );
      }

      /// <summary>
      /// A font change alters RowHeight, so the layout has to be recomputed.
      /// </summary>
      protected override void OnFontChanged( EventArgs e )
      {
         CalcLayout();
         base.OnFontChanged( e );
      }

      private void CalcLayout()
      {
         int columnsWidth = ColumnsWidth();
         // Blocks = client width divided by the summed column widths, at least 1. For example, a
         // width of 650 with 200 in columns gives 3. With no column width there is always 1 block.
         m_Blocks = columnsWidth > 0 ? Math.Max( 1, ClientSize.Width / columnsWidth ) : 1;
         // One row height is kept for the header. For example, a height of 200 with RowHeight 17
         // gives 183 / 17 = 10 rows.
         m_RowsPerBlock = Math.Max( 1, ( ClientSize.Height - RowHeight ) / RowHeight );
         // Setting the selection again scrolls it back into view under the new page size.
         if ( m_SelectedIndex >= 0 )
            SelectedIndex = m_SelectedIndex;
         else
            m_TopIndex = DefaultTopIndex();
         Invalidate();
      }

      protected override void OnMouseWheel( MouseEventArgs e )
      {
         base.OnMouseWheel( e );
         // One wheel notch (Delta 120) moves one row, and wheeling up lowers the top. A Delta of
         // -240 moves two rows down, clamped to 0 through MaxTopIndex.
         m_TopIndex = Math.Max( 0, Math.Min( MaxTopIndex(), m_TopIndex - e.Delta / 120 ) );
         Invalidate();
      }

      protected override void OnMouseDown( MouseEventArgs e )
      {
         base.OnMouseDown( e );
         int index = IndexFromPoint( e.Location );
         if ( index >= 0 )
            SelectedIndex = index;
      }

      private float BlockWidth
      {
         get { return (float)ClientSize.Width / m_Blocks; }
      }

      private int IndexFromPoint( Point point )
      {
         // Rows are counted from below the header row. Clicks on the header, below the last row or
         // right of the last block return -1.
         int row = ( point.Y - RowHeight ) / RowHeight;
         int block = (int)( point.X / BlockWidth );
         if ( point.Y < RowHeight || row >= m_RowsPerBlock || block >= m_Blocks )
            return -1;
         // The layout is column-major: each earlier block holds m_RowsPerBlock rows.
         int index = m_TopIndex + block * m_RowsPerBlock + row;
         return index < Count ? index : -1;
      }

      protected override void OnPaint( PaintEventArgs e )
      {
         base.OnPaint( e );
         Graphics g = e.Graphics;
         int rowHeight = RowHeight;
         float blockWidth = BlockWidth;
         int columnsWidth = ColumnsWidth();
         // 每栏按比例伸展各列，使所有栏铺满控件的宽度
         float scale = columnsWidth > 0 ? blockWidth / columnsWidth : 1;
         using ( Pen pen = new Pen( lineColor ) )
         using ( SolidBrush brush = new SolidBrush( ForeColor ) )
         using ( StringFormat format = new StringFormat( StringFormatFlags.NoWrap ) )
         {
            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.EllipsisCharacter;
            for ( int block = 0; block < m_Blocks; block++ )
            {
               // Blocks are spaced evenly by BlockWidth, which is not rounded to whole pixels.
               float left = block * blockWidth;
               // 列头
               float x = left;
               foreach ( FlowListViewColumn column in m_Columns )
               {
                  float width = column.Width * scale;
                  brush.Color = ForeColor;
                  format.Alignment = StringAlignment.Center;
                  g.DrawString( column.Text, Font, brush, new RectangleF( x, 0, width, rowHeight ), format );
                  x += width;
               }
               // A line is drawn under the header, and from the second block on, a full-height
               // divider is drawn at the block's left edge.
               g.DrawLine( pen, left, rowHeight - 1, left + blockWidth, rowHeight - 1 );
               if ( block > 0 )
                  g.DrawLine( pen, left, 0, left, ClientSize.Height );
               // 数据行
               for ( int row = 0; row < m_RowsPerBlock; row++ )
               {
                  int index = m_TopIndex + block * m_RowsPerBlock + row;
                  if ( index >= Count )
                     break;
                  // The data rows start one row height down, below the header.
                  float top = rowHeight * ( row + 1 );
                  if ( index == m_SelectedIndex )
                  {
                     using ( SolidBrush selected = new SolidBrush( selectedColor ) )
                     {
                        g.FillRectangle( selected, left, top, blockWidth, rowHeight );
                     }
                  }
                  x = left;
                  foreach ( FlowListViewColumn column in m_Columns )
                  {
                     float width = column.Width * scale;
                     // A column with an empty ForeColor falls back to the control's ForeColor.
                     brush.Color = column.ForeColor.IsEmpty ? ForeColor : column.ForeColor;
                     format.Alignment = column.TextAlign;
                     // The cell rectangle is cut to whole pixels; the shared brush and format are
                     // passed on for the handler to use.
                     CustomDrawRowEventArgs args = new CustomDrawRowEventArgs( index, column,
                        column.Font != null ? column.Font : Font, brush, format,
                        new Rectangle( (int)x, (int)top, (int)width, rowHeight ), g );
                     OnCustomDrawRow( args );
                     x += width;
                  }
               }
            }
         }
      }

      /// <summary>
      /// 没有处理程序时按列的 FieldName 取数据行的属性值绘制。
      /// </summary>
      protected virtual void OnCustomDrawRow( CustomDrawRowEventArgs e )
      {
         if ( CustomDrawRow != null )
         {
            CustomDrawRow( this, e );
            return;
         }
         // SourceIndex indexes the data source directly.
         object item = m_DataSource[e.SourceIndex];
         if ( item == null || string.IsNullOrEmpty( e.Column.FieldName ) )
            return;
         // The property is looked up by name on the row's runtime type, so rows of different types
         // can be mixed.
         PropertyInfo property = item.GetType().GetProperty( e.Column.FieldName );
         if ( property != null )
            e.DrawText( string.Empty + property.GetValue( item, null ) );
      }
   }
}
