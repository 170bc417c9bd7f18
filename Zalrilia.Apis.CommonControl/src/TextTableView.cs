/*
 * Draws a table from top to bottom: an optional caption strip, an optional column-header strip,
 * then the rows, and last the control border over everything. OnPaint and CalcHitTest walk the
 * same layout. Each call recomputes column widths and row heights from ClientSize through
 * CalcColumnWidths and CalcRowHeights, and takes cell rectangles from CalcCellBounds, so a hit
 * test matches what was painted. A row of height 0 takes no space in either. Before each visible
 * row is drawn, the CustomDrawRow event lets a handler paint it instead. Every cell's appearance
 * is merged with its column's appearance, then with the control's ForeColor and Font, before it is
 * drawn.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Zalrilia.Apis.CommonControl
{
   /// <summary>
   /// 文本表格控件：自上而下绘制标题、列头和各行单元格。
   /// 行高 -1 表示自动（RowAutoHeight 时平分剩余高度，否则取默认行高），0 表示隐藏；
   /// 列宽 -1 表示自动（平分固定列之外的宽度）。单元格的外观优先于所在列的外观。
   /// </summary>
   public class TextTableView : Control
   {
      private TextTableViewCell m_Caption = new TextTableViewCell();
      private Border m_Border = new Border();
      private Collection<TextTableViewColumn> m_Columns = new Collection<TextTableViewColumn>();
      private Collection<TextTableViewRow> m_Rows = new Collection<TextTableViewRow>();
      private bool m_ShowCaption = true;
      private bool m_ShowHeaders;
      private bool m_RowAutoHeight = true;

      public TextTableView()
      {
         // Uses double-buffered user painting and repaints on resize, because every auto row
         // height and auto column width is derived from ClientSize.
         SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true );
      }

      /// <summary>
      /// 绘制每一个可见行之前发生；处理程序设置 Handled 后不再绘制该行的单元格。
      /// </summary>
      public event EventHandler<TextTableViewCustomDrawRowEventArgs> CustomDrawRow;

      [Category( "Appearance" )]
      [Description( "获取标题" )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
      public TextTableViewCell Caption
      {
         get { return m_Caption; }
      }

      [Category( "Appearance" )]
      [Description( "获取控件的边框" )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
      public Border Border
      {
         get { return m_Border; }
      }

      [Category( "Data" )]
      [Description( "获取列集合" )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
      public Collection<TextTableViewColumn> Columns
      {
         get { return m_Columns; }
      }

      [Category( "Data" )]
      [Description( "获取行集合" )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
      public Collection<TextTableViewRow> Rows
      {
         get { return m_Rows; }
      }

      /// <summary>
      /// 控件的文本就是标题的文本。
      /// </summary>
      [Localizable( true )]
      public override string Text
      {
         get { return m_Caption.Text; }
         set
         {
            m_Caption.Text = value;
            Invalidate();
         }
      }

      [Category( "Appearance" )]
      [DefaultValue( true )]
      [Description( "获取或设置是否显示标题" )]
      public bool ShowCaption
      {
         get { return m_ShowCaption; }
         set
         {
            m_ShowCaption = value;
            Invalidate();
         }
      }

      [Category( "Appearance" )]
      [DefaultValue( false )]
      [Description( "获取或设置是否显示列头" )]
      public bool ShowHeaders
      {
         get { return m_ShowHeaders; }
         set
         {
            m_ShowHeaders = value;
            Invalidate();
         }
      }

      [Category( "Appearance" )]
      [DefaultValue( true )]
      [Description( "获取或设置高度为 -1 的行是否平分剩余的高度" )]
      public bool RowAutoHeight
      {
         get { return m_RowAutoHeight; }
         set
         {
            m_RowAutoHeight = value;
            Invalidate();
         }
      }

      /// <summary>
      /// 标题栏与列头栏的高度，也是非自动行高时高度为 -1 的行的高度。
      /// </summary>
      [Browsable( false )]
      public int CaptionHeight
      {
         // Font height plus 8 pixels of padding; a font 12 pixels high, for example, gives caption
         // and header strips 20 pixels high.
         get { return Font.Height + 8; }
      }

      /// <summary>
      /// 计算某点所在的标题、列头、行、单元格。
      /// </summary>
      public TextTableViewHitTestInfo CalcHitTest( Point point )
      {
         TextTableViewHitTestInfo info = new TextTableViewHitTestInfo();
         // A point left or right of the client area returns the info as constructed, with no flag
         // set here.
         if ( point.X < 0 || point.X >= ClientSize.Width )
            return info;
         float top = 0;
         if ( m_ShowCaption )
         {
            if ( point.Y >= top && point.Y < top + CaptionHeight )
            {
               info.InCaption = true;
               return info;
            }
            top += CaptionHeight;
         }
         // The column index comes from X alone, so header hits and row hits share it. It is -1
         // when X lies past the last column, for example when fixed widths add up to less than the
         // client width.
         float[] widths = CalcColumnWidths();
         int column = ColumnIndexAt( widths, point.X );
         if ( m_ShowHeaders )
         {
            if ( point.Y >= top && point.Y < top + CaptionHeight )
            {
               info.InColumn = true;
               if ( column >= 0 )
                  info.Column = m_Columns[column];
               return info;
            }
            top += CaptionHeight;
         }
         float[] heights = CalcRowHeights();
         for ( int r = 0; r < m_Rows.Count; r++ )
         {
            // Rows of height 0 cannot be hit, and they move top by nothing.
            if ( heights[r] > 0 && point.Y >= top && point.Y < top + heights[r] )
            {
               TextTableViewRow row = m_Rows[r];
               info.InRow = true;
               info.Row = row;
               // Column comes from the column widths, but Cell comes from CalcCellBounds. When the
               // row's cell count differs from the column count, the two can fall at different
               // indexes.
               if ( column >= 0 )
                  info.Column = m_Columns[column];
               RectangleF[] cells = CalcCellBounds( row, top, heights[r], widths );
               for ( int c = 0; c < cells.Length; c++ )
               {
                  if ( point.X >= cells[c].Left && point.X < cells[c].Right )
                  {
                     info.InCell = true;
                     info.Cell = row.Cells[c];
                     break;
                  }
               }
               // A hit inside a row returns here even when no cell covers X; InCell then stays
               // unset.
               return info;
            }
            top += heights[r];
         }
         return info;
      }

      protected override void OnPaint( PaintEventArgs e )
      {
         base.OnPaint( e );
         Graphics g = e.Graphics;
         float width = ClientSize.Width;
         float top = 0;
         if ( m_ShowCaption )
         {
            // The caption has no column appearance to merge, so it falls back straight to the
            // control's ForeColor and Font.
            DrawCell( g, m_Caption, null, new RectangleF( 0, top, width, CaptionHeight ) );
            top += CaptionHeight;
         }
         float[] widths = CalcColumnWidths();
         if ( m_ShowHeaders )
         {
            float x = 0;
            for ( int c = 0; c < m_Columns.Count; c++ )
            {
               DrawCell( g, m_Columns[c].Header, null, new RectangleF( x, top, widths[c], CaptionHeight ) );
               x += widths[c];
            }
            top += CaptionHeight;
         }
         float[] heights = CalcRowHeights();
         for ( int r = 0; r < m_Rows.Count; r++ )
         {
            TextTableViewRow row = m_Rows[r];
            if ( heights[r] > 0 )
            {
               // The handler gets the Graphics and the row's full-width bounds. Cells are drawn
               // only if it leaves Handled false.
               TextTableViewCustomDrawRowEventArgs args = new TextTableViewCustomDrawRowEventArgs( r, row, g,
                  new RectangleF( 0, top, width, heights[r] ) );
               if ( CustomDrawRow != null )
                  CustomDrawRow( this, args );
               if ( !args.Handled )
               {
                  RectangleF[] cells = CalcCellBounds( row, top, heights[r], widths );
                  for ( int c = 0; c < cells.Length; c++ )
                  {
                     // A cell whose index is past the column count gets no column appearance. That
                     // happens only when the row has more cells than there are columns, and in
                     // that case CalcCellBounds also gives every cell an equal share of the width.
                     DrawCell( g, row.Cells[c], c < m_Columns.Count ? m_Columns[c].Appearance : null, cells[c] );
                  }
               }
            }
            top += heights[r];
         }
         // The outer border is drawn after all fills, so no cell background covers it at the
         // edges.
         DrawBorder( g, m_Border, new RectangleF( 0, 0, width, ClientSize.Height ) );
      }

      /// <summary>
      /// 高度为 -1 的行：自动行高时平分标题、列头和固定行之外的高度，否则取 CaptionHeight。
      /// </summary>
      private float[] CalcRowHeights()
      {
         float[] heights = new float[m_Rows.Count];
         float fixedHeight = 0;
         int autoCount = 0;
         foreach ( TextTableViewRow row in m_Rows )
         {
            // Any negative height counts as auto, not only -1. Fixed heights, 0 included, add to
            // fixedHeight.
            if ( row.Height < 0 )
               autoCount++;
            else
               fixedHeight += row.Height;
         }
         float autoHeight = CaptionHeight;
         if ( m_RowAutoHeight && autoCount > 0 )
         {
            float top = ( m_ShowCaption ? CaptionHeight : 0 ) + ( m_ShowHeaders ? CaptionHeight : 0 );
            // For example, with a client height of 200, caption and headers shown at CaptionHeight
            // 20, fixed rows totalling 60 and 4 auto rows, each auto row gets (200-40-60)/4 = 25.
            // When fixed rows overflow, Math.Max gives auto rows 0, which hides them.
            autoHeight = Math.Max( 0, ClientSize.Height - top - fixedHeight ) / autoCount;
         }
         for ( int i = 0; i < heights.Length; i++ )
         {
            heights[i] = m_Rows[i].Height < 0 ? autoHeight : m_Rows[i].Height;
         }
         return heights;
      }

      /// <summary>
      /// 宽度为 -1 的列平分固定列之外的宽度。
      /// </summary>
      private float[] CalcColumnWidths()
      {
         float[] widths = new float[m_Columns.Count];
         float fixedWidth = 0;
         int autoCount = 0;
         foreach ( TextTableViewColumn column in m_Columns )
         {
            if ( column.Width < 0 )
               autoCount++;
            else
               fixedWidth += column.Width;
         }
         // For example, with a width of 300, fixed columns of 50 and 70 and 2 auto columns, each
         // auto column gets (300-120)/2 = 90. Fixed widths wider than the client area leave auto
         // columns at 0.
         float autoWidth = autoCount > 0 ? Math.Max( 0, ClientSize.Width - fixedWidth ) / autoCount : 0;
         for ( int i = 0; i < widths.Length; i++ )
         {
            widths[i] = m_Columns[i].Width < 0 ? autoWidth : m_Columns[i].Width;
         }
         return widths;
      }

      private static int ColumnIndexAt( float[] widths, int x )
      {
         // Walks the widths from the left. A zero-width column can never match, and an X at or
         // beyond the total width gives -1.
         float left = 0;
         for ( int i = 0; i < widths.Length; i++ )
         {
            if ( x >= left && x < left + widths[i] )
               return i;
            left += widths[i];
         }
         return -1;
      }

      /// <summary>
      /// 单元格数与列数相同时按列宽排列，否则各单元格平分整行的宽度。
      /// </summary>
      private RectangleF[] CalcCellBounds( TextTableViewRow row, float top, float height, float[] widths )
      {
         RectangleF[] bounds = new RectangleF[row.Cells.Count];
         float x = 0;
         for ( int i = 0; i < bounds.Length; i++ )
         {
            // For example, a row with 2 cells under 3 columns in a 300-wide control gets two
            // 150-wide cells. A row with no cells gets an empty array.
            float w = bounds.Length == widths.Length ? widths[i] : (float)ClientSize.Width / bounds.Length;
            bounds[i] = new RectangleF( x, top, w, height );
            x += w;
         }
         return bounds;
      }

      /// <summary>
      /// 单元格未设置（空颜色、空字体、Near、默认省略方式）的外观取列的外观，再取控件的前景色和字体。
      /// </summary>
      private AppearanceStyle MergeStyle( AppearanceStyle cell, AppearanceStyle column )
      {
         // Only values still at their defaults are taken from the column: empty colors, a null
         // font, Near alignments, EllipsisCharacter trimming and HotkeyPrefix.None. So a cell
         // cannot hold Near or EllipsisCharacter against a column that sets something else.
         AppearanceStyle style = (AppearanceStyle)cell.Clone();
         if ( column != null )
         {
            if ( style.BackColor.IsEmpty )
               style.BackColor = column.BackColor;
            if ( style.ForeColor.IsEmpty )
               style.ForeColor = column.ForeColor;
            if ( style.Font == null )
               style.Font = column.Font;
            if ( style.HAlignment == StringAlignment.Near )
               style.HAlignment = column.HAlignment;
            if ( style.VAlignment == StringAlignment.Near )
               style.VAlignment = column.VAlignment;
            if ( style.Trimming == StringTrimming.EllipsisCharacter )
               style.Trimming = column.Trimming;
            if ( style.HotkeyPrefix == HotkeyPrefix.None )
               style.HotkeyPrefix = column.HotkeyPrefix;
            // Wrapping is on if either the cell or the column turns it on.
            style.WordWrap = style.WordWrap || column.WordWrap;
         }
         // BackColor has no control-level fallback; if it is still empty, DrawCell fills no
         // background.
         if ( style.ForeColor.IsEmpty )
            style.ForeColor = ForeColor;
         if ( style.Font == null )
            style.Font = Font;
         return style;
      }

      private void DrawCell( Graphics g, TextTableViewCell cell, AppearanceStyle column, RectangleF bound )
      {
         AppearanceStyle style = MergeStyle( cell.Appearance, column );
         if ( !style.BackColor.IsEmpty )
         {
            using ( SolidBrush back = new SolidBrush( style.BackColor ) )
            {
               g.FillRectangle( back, bound );
            }
         }
         // A null or empty text draws only the fill and the border.
         if ( !string.IsNullOrEmpty( cell.Text ) )
         {
            using ( StringFormat format = new StringFormat() )
            using ( SolidBrush brush = new SolidBrush( style.ForeColor ) )
            {
               format.Alignment = style.HAlignment;
               format.LineAlignment = style.VAlignment;
               format.Trimming = style.Trimming;
               format.HotkeyPrefix = style.HotkeyPrefix;
               if ( !style.WordWrap )
                  format.FormatFlags |= StringFormatFlags.NoWrap;
               g.DrawString( cell.Text, style.Font, brush, bound, format );
            }
         }
         // The cell border is drawn after the text, inside the cell's bounds.
         DrawBorder( g, cell.Border, bound );
      }

      /// <summary>
      /// 边线画在区域内侧；没有颜色的边线用控件边框的颜色。
      /// </summary>
      private void DrawBorder( Graphics g, Border border, RectangleF bound )
      {
         if ( border.Sides == BorderSides.None )
            return;
         // The color falls back from the border's own color to the control border's color, and
         // then to ForeColor.
         Color color = border.Color.IsEmpty ? m_Border.Color : border.Color;
         if ( color.IsEmpty )
            color = ForeColor;
         // Lines sit at Right-1 and Bottom-1 so they stay inside the rectangle. For example, a
         // 90-wide cell starting at x=0 has its right line at 89, and the next cell's left line
         // sits at 90.
         float right = bound.Right - 1;
         float bottom = bound.Bottom - 1;
         using ( Pen pen = new Pen( color ) )
         {
            if ( ( border.Sides & BorderSides.Top ) != 0 )
               g.DrawLine( pen, bound.Left, bound.Top, right, bound.Top );
            if ( ( border.Sides & BorderSides.Bottom ) != 0 )
               g.DrawLine( pen, bound.Left, bottom, right, bottom );
            if ( ( border.Sides & BorderSides.Left ) != 0 )
               g.DrawLine( pen, bound.Left, bound.Top, bound.Left, bottom );
            if ( ( border.Sides & BorderSides.Right ) != 0 )
               g.DrawLine( pen, right, bound.Top, right, bottom );
         }
      }
   }
}
