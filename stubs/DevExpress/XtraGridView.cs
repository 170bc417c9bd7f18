// Stand-in for the DevExpress WinForms controls: DevExpress.XtraGrid.Views.Grid, the GridView the
// project's QuoteGrid shows its quotes in, with its options, appearances and events, written from
// the project's callers on System.Windows.Forms. It draws the column headers, the row indicator
// and one line per object of the grid control's DataSource, each cell showing the property named
// by its column's FieldName, formatted by the column's DisplayFormat or ColumnEdit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Scrolling;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
   /// <summary>
   /// Set by the designers only (the stand-in draws no focus rectangle).
   /// </summary>
   public enum DrawFocusRectStyle
   {
      None
   }

   /// <summary>
   /// Set by the designers only (the stand-in always scrolls live).
   /// </summary>
   public enum ScrollStyleFlags
   {
      LiveHorzScroll
   }

   /// <summary>
   /// The stand-in view is always Normal (it has no editing, resizing or dragging states).
   /// </summary>
   public enum GridState
   {
      Normal
   }

   public enum GridMenuType
   {
      Column
   }

   public class GridViewAppearances
   {
      private AppearanceObject m_Empty = new AppearanceObject();
      private AppearanceObject m_FixedLine = new AppearanceObject();
      private AppearanceObject m_FocusedRow = new AppearanceObject();
      private AppearanceObject m_HeaderPanel = new AppearanceObject();
      private AppearanceObject m_Row = new AppearanceObject();

      /// <summary>
      /// The area below the last row.
      /// </summary>
      public AppearanceObject Empty
      {
         get { return m_Empty; }
      }

      /// <summary>
      /// Set by the designers only (the stand-in draws no line after the fixed columns).
      /// </summary>
      public AppearanceObject FixedLine
      {
         get { return m_FixedLine; }
      }

      public AppearanceObject FocusedRow
      {
         get { return m_FocusedRow; }
      }

      /// <summary>
      /// The column headers and the row indicator.
      /// </summary>
      public AppearanceObject HeaderPanel
      {
         get { return m_HeaderPanel; }
      }

      public AppearanceObject Row
      {
         get { return m_Row; }
      }
   }

   // The option classes below are set by the designers. Only OptionsView.ShowIndicator changes
   // what the stand-in draws; the others describe what it does anyway (no editing, grouping,
   // filtering, hints, automatic columns or grid lines) or have no part in it.

   public class GridOptionsBehavior
   {
      public bool AutoPopulateColumns { get; set; }
      public CacheRowValesMode CacheValuesOnRowUpdating { get; set; }
      public bool Editable { get; set; }
      public bool KeepGroupExpandedOnSorting { get; set; }
   }

   public class GridOptionsCustomization
   {
      public bool AllowFilter { get; set; }
      public bool AllowGroup { get; set; }
      public bool AllowSort { get; set; }
   }

   public class GridOptionsDetail
   {
      public bool EnableMasterViewMode { get; set; }
   }

   public class GridOptionsFilter
   {
      public bool AllowColumnMRUFilterList { get; set; }
      public bool AllowFilterEditor { get; set; }
   }

   public class GridOptionsHint
   {
      public bool ShowCellHints { get; set; }
      public bool ShowColumnHeaderHints { get; set; }
   }

   public class OptionsColumnLayout
   {
      public bool AddNewColumns { get; set; }
      public bool RemoveOldColumns { get; set; }
      public bool StoreLayout { get; set; }
   }

   public class GridOptionsLayout
   {
      private OptionsColumnLayout m_Columns = new OptionsColumnLayout();

      public OptionsColumnLayout Columns
      {
         get { return m_Columns; }
      }
   }

   public class GridOptionsMenu
   {
      public bool EnableFooterMenu { get; set; }
      public bool EnableGroupPanelMenu { get; set; }
   }

   public class GridOptionsNavigation
   {
      public bool UseTabKey { get; set; }
   }

   public class GridOptionsSelection
   {
      public bool EnableAppearanceFocusedCell { get; set; }
      public bool EnableAppearanceHideSelection { get; set; }
   }

   public class GridOptionsView
   {
      private bool m_ShowIndicator = true;
      private Action m_Changed;

      internal GridOptionsView( Action changed )
      {
         m_Changed = changed;
      }

      /// <summary>
      /// Shows the row indicator column (IndicatorWidth wide) left of the cells.
      /// </summary>
      public bool ShowIndicator
      {
         get { return m_ShowIndicator; }
         set
         {
            m_ShowIndicator = value;
            m_Changed();
         }
      }

      public bool ColumnAutoWidth { get; set; }
      public FilterButtonShowMode HeaderFilterButtonShowMode { get; set; }
      public bool ShowDetailButtons { get; set; }
      public bool ShowGroupPanel { get; set; }
      public bool ShowHorzLines { get; set; }
      public bool ShowPreviewLines { get; set; }
      public bool ShowVertLines { get; set; }
   }

   public delegate void RowIndicatorCustomDrawEventHandler( object sender, RowIndicatorCustomDrawEventArgs e );

   /// <summary>
   /// Raised for each row indicator cell, and for the corner left of the headers with a negative
   /// RowHandle.
   /// </summary>
   public class RowIndicatorCustomDrawEventArgs : CustomDrawObjectEventArgs
   {
      public RowIndicatorCustomDrawEventArgs( GraphicsCache cache, Rectangle bounds, AppearanceObject appearance,
         int rowHandle, IndicatorObjectInfoArgs info, ObjectPainter painter )
         : base( cache, bounds, appearance, painter, info )
      {
         RowHandle = rowHandle;
      }

      public int RowHandle { get; private set; }

      public new IndicatorObjectInfoArgs Info
      {
         get { return (IndicatorObjectInfoArgs)base.Info; }
      }
   }

   public delegate void ColumnHeaderCustomDrawEventHandler( object sender, ColumnHeaderCustomDrawEventArgs e );

   /// <summary>
   /// Raised for each column header in view, and for the empty header right of the last column
   /// with a null Column.
   /// </summary>
   public class ColumnHeaderCustomDrawEventArgs : CustomDrawObjectEventArgs
   {
      public ColumnHeaderCustomDrawEventArgs( GraphicsCache cache, GridColumnInfoArgs info, ObjectPainter painter )
         : base( cache, info.Bounds, info.Appearance, painter, info )
      {
      }

      public GridColumn Column
      {
         get { return Info.Column; }
      }

      public new GridColumnInfoArgs Info
      {
         get { return (GridColumnInfoArgs)base.Info; }
      }
   }

   public delegate void GridMenuEventHandler( object sender, GridMenuEventArgs e );

   /// <summary>
   /// Raised before a context menu is shown; handlers may hide items. A menu without visible items
   /// is not shown.
   /// </summary>
   public class GridMenuEventArgs : EventArgs
   {
      public GridMenuEventArgs( GridMenuType menuType, DXSubMenuItem menu )
      {
         MenuType = menuType;
         Menu = menu;
      }

      public GridMenuType MenuType { get; private set; }
      public DXSubMenuItem Menu { get; private set; }
   }

   /// <summary>
   /// The grid view. Row handles number the rows as shown, from 0 at the top; they differ from
   /// the data source indexes once the rows are sorted. Layout, top to bottom: the header row
   /// (ColumnPanelRowHeight high), then each row RowHeight high followed by RowSeparatorHeight;
   /// left to right: the indicator (IndicatorWidth, when OptionsView.ShowIndicator), the columns
   /// fixed Left, then the other visible columns scrolled by the horizontal bar. Rows beyond the
   /// bottom are not drawn (there is no vertical scrolling).
   /// A left click in a row focuses it; the arrow keys, PageUp and PageDown move the focus;
   /// a right click on a header shows the column menu (after ShowGridMenu).
   /// </summary>
   public class GridView : BaseView
   {
      internal const int InvalidRowHandle = int.MinValue;
      private const int CellPadding = 2;
      private const int BestFitPadding = 10;
      private const int SortGlyphWidth = 8;

      // The project's QuoteGrid reads this field by its name through reflection (QuoteGrid.cs:208).
      private ScrollInfo scrollInfo;

      private GridColumnCollection m_Columns;
      private List<GridColumn> m_VisibleColumns = new List<GridColumn>();
      private List<GridColumn> m_SortedColumns = new List<GridColumn>();
      private IList m_Rows;
      // row handle -> index in m_Rows
      private int[] m_Order = new int[ 0 ];
      private int m_FocusedRowHandle = InvalidRowHandle;
      private int m_LeftCoord;
      /// <summary>
      /// These start at 20 pixels and are used as given. In DevExpress, RowHeight,
      /// ColumnPanelRowHeight and IndicatorWidth default to -1, which makes the grid size them
      /// itself.
      /// </summary>
      private int m_RowHeight = 20;
      private int m_ColumnPanelRowHeight = 20;
      private int m_IndicatorWidth = 20;
      private int m_RowSeparatorHeight;
      private ScrollVisibility m_HorzScrollVisibility;
      private ContextMenuStrip m_Menu;

      private GridViewAppearances m_Appearance = new GridViewAppearances();
      private GridOptionsBehavior m_OptionsBehavior = new GridOptionsBehavior();
      private GridOptionsCustomization m_OptionsCustomization = new GridOptionsCustomization();
      private GridOptionsDetail m_OptionsDetail = new GridOptionsDetail();
      private GridOptionsFilter m_OptionsFilter = new GridOptionsFilter();
      private GridOptionsHint m_OptionsHint = new GridOptionsHint();
      private GridOptionsLayout m_OptionsLayout = new GridOptionsLayout();
      private GridOptionsMenu m_OptionsMenu = new GridOptionsMenu();
      private GridOptionsNavigation m_OptionsNavigation = new GridOptionsNavigation();
      private GridOptionsSelection m_OptionsSelection = new GridOptionsSelection();
      private GridOptionsView m_OptionsView;

      private IndicatorObjectPainter m_IndicatorPainter = new IndicatorObjectPainter();
      private HeaderObjectPainter m_HeaderPainter = new HeaderObjectPainter();
      private SortedShapeObjectPainter m_SortedShapePainter = new SortedShapeObjectPainter();

      public GridView()
      {
         scrollInfo = new ScrollInfo( SetLeftCoord );
         m_Columns = new GridColumnCollection( this );
         m_OptionsView = new GridOptionsView( LayoutChanged );
      }

      #region Events

      public event FocusedRowChangedEventHandler FocusedRowChanged;
      public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
      public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
      public event RowCellCustomDrawEventHandler CustomDrawCell;
      public event EventHandler DataSourceChanged;
      public event KeyPressEventHandler KeyPress;
      public event MouseEventHandler MouseWheel;
      public event EventHandler LeftCoordChanged;
      public event ColumnEventHandler ColumnWidthChanged;
      public event EventHandler ColumnChanged;
      public event GridMenuEventHandler ShowGridMenu;

      #endregion

      #region Properties

      public GridColumnCollection Columns
      {
         get { return m_Columns; }
      }

      public GridViewAppearances Appearance
      {
         get { return m_Appearance; }
      }

      public GridOptionsBehavior OptionsBehavior
      {
         get { return m_OptionsBehavior; }
      }

      public GridOptionsCustomization OptionsCustomization
      {
         get { return m_OptionsCustomization; }
      }

      public GridOptionsDetail OptionsDetail
      {
         get { return m_OptionsDetail; }
      }

      public GridOptionsFilter OptionsFilter
      {
         get { return m_OptionsFilter; }
      }

      public GridOptionsHint OptionsHint
      {
         get { return m_OptionsHint; }
      }

      public GridOptionsLayout OptionsLayout
      {
         get { return m_OptionsLayout; }
      }

      public GridOptionsMenu OptionsMenu
      {
         get { return m_OptionsMenu; }
      }

      public GridOptionsNavigation OptionsNavigation
      {
         get { return m_OptionsNavigation; }
      }

      public GridOptionsSelection OptionsSelection
      {
         get { return m_OptionsSelection; }
      }

      public GridOptionsView OptionsView
      {
         get { return m_OptionsView; }
      }

      // Set by the designers only.
      public BorderStyles BorderStyle { get; set; }
      public DrawFocusRectStyle FocusRectStyle { get; set; }
      public ScrollStyleFlags ScrollStyle { get; set; }
      public ShowButtonModeEnum ShowButtonMode { get; set; }
      public ScrollVisibility VertScrollVisibility { get; set; }

      public ScrollVisibility HorzScrollVisibility
      {
         get { return m_HorzScrollVisibility; }
         set
         {
            m_HorzScrollVisibility = value;
            LayoutChanged();
         }
      }

      public int RowHeight
      {
         get { return m_RowHeight; }
         set
         {
            m_RowHeight = value;
            LayoutChanged();
         }
      }

      public int ColumnPanelRowHeight
      {
         get { return m_ColumnPanelRowHeight; }
         set
         {
            m_ColumnPanelRowHeight = value;
            LayoutChanged();
         }
      }

      public int IndicatorWidth
      {
         get { return m_IndicatorWidth; }
         set
         {
            m_IndicatorWidth = value;
            LayoutChanged();
         }
      }

      public int RowSeparatorHeight
      {
         get { return m_RowSeparatorHeight; }
         set
         {
            m_RowSeparatorHeight = value;
            LayoutChanged();
         }
      }

      public GridState State
      {
         get { return GridState.Normal; }
      }

      /// <summary>
      /// The focused row; negative when none. A handle past the last row focuses the last row.
      /// A change raises FocusedRowChanged.
      /// </summary>
      public int FocusedRowHandle
      {
         get { return m_FocusedRowHandle; }
         set
         {
            if ( value >= RowCount )
            {
               value = RowCount - 1;
            }
            if ( value == m_FocusedRowHandle )
            {
               return;
            }
            int prevFocusedRowHandle = m_FocusedRowHandle;
            m_FocusedRowHandle = value;
            RefreshRow( prevFocusedRowHandle );
            RefreshRow( value );
            if ( FocusedRowChanged != null )
            {
               FocusedRowChanged( this, new FocusedRowChangedEventArgs( prevFocusedRowHandle, value ) );
            }
         }
      }

      private int RowCount
      {
         get { return m_Order.Length; }
      }

      private int IndicatorWidthShown
      {
         get { return m_OptionsView.ShowIndicator ? m_IndicatorWidth : 0; }
      }

      private Font ViewFont
      {
         get { return GridControl == null ? Control.DefaultFont : GridControl.Font; }
      }

      #endregion

      #region Rows

      /// <summary>
      /// The row object shown at rowHandle, or null.
      /// </summary>
      public object GetRow( int rowHandle )
      {
         if ( rowHandle < 0 || rowHandle >= m_Order.Length )
         {
            return null;
         }
         return m_Rows[ m_Order[ rowHandle ] ];
      }

      /// <summary>
      /// The row handle that shows the data source item at dataSourceIndex.
      /// </summary>
      public int GetRowHandle( int dataSourceIndex )
      {
         int rowHandle = Array.IndexOf( m_Order, dataSourceIndex );
         return rowHandle < 0 ? InvalidRowHandle : rowHandle;
      }

      /// <summary>
      /// Repaints a row, reading its values again.
      /// </summary>
      public void RefreshRow( int rowHandle )
      {
         if ( GridControl == null || rowHandle < 0 || rowHandle >= RowCount )
         {
            return;
         }
         GridControl.Invalidate( RowBounds( GetViewInfo().Bounds, rowHandle ) );
      }

      public void ClearSorting()
      {
         foreach ( GridColumn column in m_SortedColumns )
         {
            column.ResetSortOrder();
         }
         m_SortedColumns.Clear();
         SortRows();
         LayoutChanged();
      }

      internal override void OnDataSourceChanged()
      {
         object dataSource = GridControl.DataSource;
         m_Rows = dataSource == null ? null : ListBindingHelper.GetList( dataSource ) as IList;
         SortRows();
         // New rows keep the focused handle (within the rows); with none focused, the first row is.
         FocusedRowHandle = m_FocusedRowHandle < 0 && RowCount > 0 ? 0 : m_FocusedRowHandle;
         if ( DataSourceChanged != null )
         {
            DataSourceChanged( this, EventArgs.Empty );
         }
         LayoutChanged();
      }

      /// <summary>
      /// Orders the rows by the sorted columns, in the order their sort was set; rows with equal
      /// values keep their data source order.
      /// </summary>
      private void SortRows()
      {
         int count = m_Rows == null ? 0 : m_Rows.Count;
         List<int> order = new List<int>( count );
         for ( int i = 0; i < count; i++ )
         {
            order.Add( i );
         }
         if ( m_SortedColumns.Count > 0 && count > 1 )
         {
            object[][] keys = new object[ count ][];
            for ( int i = 0; i < count; i++ )
            {
               keys[ i ] = new object[ m_SortedColumns.Count ];
               for ( int j = 0; j < m_SortedColumns.Count; j++ )
               {
                  keys[ i ][ j ] = GetValue( m_Rows[ i ], m_SortedColumns[ j ] );
               }
            }
            order.Sort( delegate( int a, int b )
            {
               for ( int j = 0; j < m_SortedColumns.Count; j++ )
               {
                  int result = CompareValues( keys[ a ][ j ], keys[ b ][ j ] );
                  if ( result != 0 )
                  {
                     return m_SortedColumns[ j ].SortOrder == ColumnSortOrder.Descending ? -result : result;
                  }
               }
               return a.CompareTo( b );
            } );
         }
         m_Order = order.ToArray();
      }

      private static int CompareValues( object a, object b )
      {
         bool aEmpty = a == null || a is DBNull;
         bool bEmpty = b == null || b is DBNull;
         if ( aEmpty || bEmpty )
         {
            return aEmpty == bEmpty ? 0 : ( aEmpty ? -1 : 1 );
         }
         return Comparer.Default.Compare( a, b );
      }

      /// <summary>
      /// The value of the row object's property column.FieldName (null when it has none).
      /// </summary>
      private static object GetValue( object row, GridColumn column )
      {
         if ( row == null )
         {
            return null;
         }
         PropertyDescriptor property = TypeDescriptor.GetProperties( row )[ column.FieldName ];
         return property == null ? null : property.GetValue( row );
      }

      private static string GetDisplayText( GridColumn column, object value )
      {
         if ( column.ColumnEdit != null )
         {
            return column.ColumnEdit.GetDisplayText( column.DisplayFormat, value );
         }
         return column.DisplayFormat.Format( value );
      }

      #endregion

      #region Columns

      internal int GetVisibleIndex( GridColumn column )
      {
         return m_VisibleColumns.IndexOf( column );
      }

      internal void SetVisibleIndex( GridColumn column, int visibleIndex )
      {
         m_VisibleColumns.Remove( column );
         if ( visibleIndex >= 0 )
         {
            m_VisibleColumns.Insert( Math.Min( visibleIndex, m_VisibleColumns.Count ), column );
         }
         OnColumnChanged();
      }

      internal void OnColumnChanged()
      {
         LayoutChanged();
         if ( ColumnChanged != null )
         {
            ColumnChanged( this, EventArgs.Empty );
         }
      }

      internal void OnColumnWidthChanged( GridColumn column )
      {
         LayoutChanged();
         if ( ColumnWidthChanged != null )
         {
            ColumnWidthChanged( this, new ColumnEventArgs( column ) );
         }
      }

      internal void OnColumnSortChanged( GridColumn column )
      {
         m_SortedColumns.Remove( column );
         if ( column.SortOrder != ColumnSortOrder.None )
         {
            m_SortedColumns.Add( column );
         }
         SortRows();
         LayoutChanged();
      }

      internal void OnColumnRemoved( GridColumn column )
      {
         m_VisibleColumns.Remove( column );
         if ( m_SortedColumns.Remove( column ) )
         {
            SortRows();
         }
         OnColumnChanged();
      }

      /// <summary>
      /// Sets the width of every visible column to fit its caption and the display texts of all
      /// rows.
      /// </summary>
      public void BestFitColumns()
      {
         foreach ( GridColumn column in m_VisibleColumns.ToArray() )
         {
            BestFitColumn( column );
         }
      }

      private void BestFitColumn( GridColumn column )
      {
         int width = TextRenderer.MeasureText( column.Caption ?? string.Empty, HeaderAppearance( column ).Font ).Width;
         Font cellFont = AppearanceObject.Combine( column.AppearanceCell, m_Appearance.Row, RowDefaults() ).Font;
         for ( int rowHandle = 0; rowHandle < RowCount; rowHandle++ )
         {
            string text = GetDisplayText( column, GetValue( GetRow( rowHandle ), column ) );
            width = Math.Max( width, TextRenderer.MeasureText( text, cellFont ).Width );
         }
         column.Width = width + BestFitPadding;
      }

      /// <summary>
      /// The visible columns as laid out: those fixed Left first, then the others.
      /// </summary>
      private List<GridColumn> LayoutColumns( bool fixedLeft )
      {
         List<GridColumn> columns = new List<GridColumn>();
         foreach ( GridColumn column in m_VisibleColumns )
         {
            if ( ( column.Fixed == FixedStyle.Left ) == fixedLeft )
            {
               columns.Add( column );
            }
         }
         return columns;
      }

      private static int TotalWidth( List<GridColumn> columns )
      {
         int width = 0;
         foreach ( GridColumn column in columns )
         {
            width += column.Width;
         }
         return width;
      }

      #endregion

      #region Layout

      /// <summary>
      /// The current layout: the bounds, and the headers of the columns at least partly in view.
      /// </summary>
      public GridViewInfo GetViewInfo()
      {
         Rectangle bounds = Rectangle.Empty;
         if ( GridControl != null )
         {
            bounds = GridControl.ClientRectangle;
            bounds.Height = Math.Max( 0, bounds.Height - scrollInfo.HScrollHeight );
         }
         Collection<GridColumnInfoArgs> columnsInfo = new Collection<GridColumnInfoArgs>();
         int x = bounds.X + IndicatorWidthShown;
         foreach ( GridColumn column in LayoutColumns( true ) )
         {
            Rectangle r = new Rectangle( x, bounds.Y, column.Width, m_ColumnPanelRowHeight );
            if ( r.Left < bounds.Right )
            {
               columnsInfo.Add( CreateColumnInfo( column, r ) );
            }
            x += column.Width;
         }
         int scrollLeft = x;
         x -= m_LeftCoord;
         foreach ( GridColumn column in LayoutColumns( false ) )
         {
            Rectangle r = new Rectangle( x, bounds.Y, column.Width, m_ColumnPanelRowHeight );
            if ( r.Right > scrollLeft && r.Left < bounds.Right )
            {
               columnsInfo.Add( CreateColumnInfo( column, r ) );
            }
            x += column.Width;
         }
         return new GridViewInfo( bounds, m_ColumnPanelRowHeight, columnsInfo, scrollLeft );
      }

      private GridColumnInfoArgs CreateColumnInfo( GridColumn column, Rectangle bounds )
      {
         GridColumnInfoArgs info = new GridColumnInfoArgs( column );
         info.Bounds = bounds;
         info.Appearance = HeaderAppearance( column );
         if ( column != null )
         {
            SortedShapeObjectInfoArgs sortInfo = new SortedShapeObjectInfoArgs();
            sortInfo.Appearance = info.Appearance;
            sortInfo.Ascending = column.SortOrder == ColumnSortOrder.Ascending;
            if ( column.SortOrder != ColumnSortOrder.None )
            {
               sortInfo.Bounds = new Rectangle( bounds.Right - SortGlyphWidth - 4, bounds.Top + ( bounds.Height - SortGlyphWidth / 2 ) / 2,
                  SortGlyphWidth, SortGlyphWidth / 2 );
            }
            info.InnerElements.Add( new DrawElementInfo( m_SortedShapePainter, sortInfo ) );
         }
         return info;
      }

      private Rectangle RowBounds( Rectangle bounds, int rowHandle )
      {
         int top = bounds.Y + m_ColumnPanelRowHeight + rowHandle * ( m_RowHeight + m_RowSeparatorHeight );
         return new Rectangle( bounds.X, top, bounds.Width, m_RowHeight );
      }

      /// <summary>
      /// Updates the horizontal bar to the columns and the width, and repaints.
      /// </summary>
      internal override void LayoutChanged()
      {
         if ( GridControl == null )
         {
            return;
         }
         int scrollWidth = TotalWidth( LayoutColumns( false ) );
         int page = Math.Max( 0, GridControl.ClientSize.Width - IndicatorWidthShown - TotalWidth( LayoutColumns( true ) ) );
         bool visible = m_HorzScrollVisibility == ScrollVisibility.Always
            || ( m_HorzScrollVisibility == ScrollVisibility.Auto && scrollWidth > page );
         int leftCoord = Math.Min( m_LeftCoord, Math.Max( 0, scrollWidth - page ) );
         scrollInfo.UpdateHScroll( visible, scrollWidth, page, leftCoord );
         SetLeftCoord( leftCoord );
         GridControl.Invalidate();
      }

      private void SetLeftCoord( int leftCoord )
      {
         if ( leftCoord == m_LeftCoord )
         {
            return;
         }
         m_LeftCoord = leftCoord;
         if ( GridControl != null )
         {
            GridControl.Invalidate();
         }
         if ( LeftCoordChanged != null )
         {
            LeftCoordChanged( this, EventArgs.Empty );
         }
      }

      internal override void OnGridControlChanged()
      {
         if ( GridControl != null )
         {
            scrollInfo.Attach( GridControl );
            LayoutChanged();
         }
      }

      #endregion

      #region Hit test and input

      public GridHitInfo CalcHitInfo( Point pt )
      {
         GridViewInfo info = GetViewInfo();
         GridHitInfo hitInfo = new GridHitInfo();
         Rectangle bounds = info.Bounds;
         if ( !bounds.Contains( pt ) )
         {
            return hitInfo;
         }
         int indicatorRight = bounds.X + IndicatorWidthShown;
         GridColumn column = info.ColumnAt( pt.X );
         if ( pt.Y < bounds.Y + m_ColumnPanelRowHeight )
         {
            if ( pt.X < indicatorRight )
            {
               hitInfo.HitTest = GridHitTest.ColumnButton;
            }
            else if ( column != null )
            {
               hitInfo.HitTest = GridHitTest.Column;
               hitInfo.Column = column;
            }
            return hitInfo;
         }
         int rowHandle = ( pt.Y - bounds.Y - m_ColumnPanelRowHeight ) / ( m_RowHeight + m_RowSeparatorHeight );
         if ( rowHandle >= RowCount )
         {
            hitInfo.HitTest = GridHitTest.EmptyRow;
            return hitInfo;
         }
         hitInfo.RowHandle = rowHandle;
         hitInfo.Column = column;
         if ( pt.X < indicatorRight )
         {
            hitInfo.HitTest = GridHitTest.RowIndicator;
         }
         else
         {
            hitInfo.HitTest = column != null ? GridHitTest.RowCell : GridHitTest.Row;
         }
         return hitInfo;
      }

      internal override void OnMouseDown( MouseEventArgs e )
      {
         GridHitInfo hitInfo = CalcHitInfo( e.Location );
         if ( e.Button == MouseButtons.Left && hitInfo.InRow )
         {
            FocusedRowHandle = hitInfo.RowHandle;
         }
         // A left click on a header does nothing here, so OptionsCustomization.AllowSort has no
         // effect. In DevExpress, clicking a header sorts by that column when sorting is allowed.
         if ( e.Button == MouseButtons.Right && hitInfo.HitTest == GridHitTest.Column )
         {
            ShowColumnMenu( hitInfo.Column, e.Location );
         }
      }

      private void ShowColumnMenu( GridColumn column, Point location )
      {
         DXSubMenuItem menu = new DXSubMenuItem( column.Caption );
         AddMenuItem( menu, GridStringId.MenuColumnSortAscending, "Sort Ascending", delegate
         {
            ClearSorting();
            column.SortOrder = ColumnSortOrder.Ascending;
         } );
         AddMenuItem( menu, GridStringId.MenuColumnSortDescending, "Sort Descending", delegate
         {
            ClearSorting();
            column.SortOrder = ColumnSortOrder.Descending;
         } );
         AddMenuItem( menu, GridStringId.MenuColumnClearSorting, "Clear Sorting", delegate
         {
            ClearSorting();
         } );
         AddMenuItem( menu, GridStringId.MenuColumnBestFit, "Best Fit", delegate
         {
            BestFitColumn( column );
         } );
         if ( ShowGridMenu != null )
         {
            ShowGridMenu( this, new GridMenuEventArgs( GridMenuType.Column, menu ) );
         }

         ContextMenuStrip strip = new ContextMenuStrip();
         foreach ( DXMenuItem item in menu.Items )
         {
            if ( item.Visible )
            {
               DXMenuItem target = item;
               ToolStripMenuItem menuItem = new ToolStripMenuItem( item.Caption );
               menuItem.Click += delegate
               {
                  target.PerformClick();
               };
               strip.Items.Add( menuItem );
            }
         }
         if ( m_Menu != null )
         {
            m_Menu.Dispose();
         }
         m_Menu = strip;
         if ( strip.Items.Count > 0 )
         {
            strip.Show( GridControl, location );
         }
      }

      private static void AddMenuItem( DXSubMenuItem menu, GridStringId id, string caption, EventHandler click )
      {
         DXMenuItem item = new DXMenuItem( caption, click );
         item.Tag = id;
         menu.Items.Add( item );
      }

      internal override void OnKeyDown( KeyEventArgs e )
      {
         if ( RowCount == 0 )
         {
            return;
         }
         // Only these four keys move the focus, and Home, End and Tab are ignored. PageUp and
         // PageDown jump straight to the first and last row here. In DevExpress they move the
         // focus by one page of visible rows.
         switch ( e.KeyCode )
         {
            case Keys.Up:
               FocusedRowHandle = Math.Max( 0, m_FocusedRowHandle - 1 );
               e.Handled = true;
               break;
            case Keys.Down:
               FocusedRowHandle = m_FocusedRowHandle < 0 ? 0 : m_FocusedRowHandle + 1;
               e.Handled = true;
               break;
            case Keys.Prior:
               FocusedRowHandle = 0;
               e.Handled = true;
               break;
            case Keys.Next:
               FocusedRowHandle = RowCount - 1;
               e.Handled = true;
               break;
         }
      }

      internal override void OnKeyPress( KeyPressEventArgs e )
      {
         if ( KeyPress != null )
         {
            KeyPress( this, e );
         }
      }

      internal override void OnMouseWheel( MouseEventArgs e )
      {
         if ( MouseWheel != null )
         {
            MouseWheel( this, e );
         }
      }

      #endregion

      #region Drawing

      private AppearanceObject RowDefaults()
      {
         AppearanceObject defaults = new AppearanceObject();
         defaults.BackColor = SystemColors.Window;
         defaults.ForeColor = SystemColors.WindowText;
         defaults.Font = ViewFont;
         return defaults;
      }

      private AppearanceObject HeaderAppearance( GridColumn column )
      {
         AppearanceObject defaults = new AppearanceObject();
         defaults.BackColor = SystemColors.Control;
         defaults.ForeColor = SystemColors.ControlText;
         defaults.Font = ViewFont;
         return AppearanceObject.Combine( column == null ? null : column.AppearanceHeader, m_Appearance.HeaderPanel, defaults );
      }

      internal override void Draw( Graphics graphics )
      {
         GridViewInfo info = GetViewInfo();
         GraphicsCache cache = new GraphicsCache( graphics );
         Rectangle bounds = info.Bounds;
         AppearanceObject.Combine( m_Appearance.Empty, RowDefaults() ).FillRectangle( cache, bounds );

         // The scrolling columns first, clipped to their area; then the indicator and the fixed
         // columns left of it.
         Rectangle scrollArea = new Rectangle( info.ScrollLeft, bounds.Top, Math.Max( 0, bounds.Right - info.ScrollLeft ), bounds.Height );
         using ( Region saved = graphics.Clip )
         {
            graphics.SetClip( scrollArea, CombineMode.Intersect );
            DrawColumns( cache, info, false );
            int headerRight = info.ScrollLeft;
            foreach ( GridColumnInfoArgs columnInfo in info.ColumnsInfo )
            {
               headerRight = Math.Max( headerRight, columnInfo.Bounds.Right );
            }
            if ( headerRight < bounds.Right )
            {
               DrawHeader( cache, CreateColumnInfo( null, new Rectangle( headerRight, bounds.Top, bounds.Right - headerRight, m_ColumnPanelRowHeight ) ) );
            }
            graphics.Clip = saved;
         }
         DrawColumns( cache, info, true );

         int indicatorWidth = IndicatorWidthShown;
         if ( indicatorWidth > 0 )
         {
            DrawIndicator( cache, new Rectangle( bounds.X, bounds.Y, indicatorWidth, m_ColumnPanelRowHeight ), InvalidRowHandle );
            for ( int rowHandle = 0; rowHandle < RowCount; rowHandle++ )
            {
               Rectangle row = RowBounds( bounds, rowHandle );
               if ( row.Top >= bounds.Bottom )
               {
                  break;
               }
               DrawIndicator( cache, new Rectangle( bounds.X, row.Y, indicatorWidth, m_RowHeight ), rowHandle );
            }
         }
      }

      private void DrawColumns( GraphicsCache cache, GridViewInfo info, bool fixedLeft )
      {
         foreach ( GridColumnInfoArgs columnInfo in info.ColumnsInfo )
         {
            if ( ( columnInfo.Column.Fixed == FixedStyle.Left ) != fixedLeft )
            {
               continue;
            }
            DrawHeader( cache, columnInfo );
            for ( int rowHandle = 0; rowHandle < RowCount; rowHandle++ )
            {
               Rectangle row = RowBounds( info.Bounds, rowHandle );
               if ( row.Top >= info.Bounds.Bottom )
               {
                  break;
               }
               DrawCell( cache, rowHandle, columnInfo.Column, new Rectangle( columnInfo.Bounds.X, row.Y, columnInfo.Bounds.Width, m_RowHeight ) );
            }
         }
      }

      private void DrawHeader( GraphicsCache cache, GridColumnInfoArgs info )
      {
         info.Cache = cache;
         ColumnHeaderCustomDrawEventArgs e = new ColumnHeaderCustomDrawEventArgs( cache, info, m_HeaderPainter );
         if ( CustomDrawColumnHeader != null )
         {
            CustomDrawColumnHeader( this, e );
         }
         if ( !e.Handled )
         {
            m_HeaderPainter.DrawObject( info );
         }
      }

      private void DrawIndicator( GraphicsCache cache, Rectangle bounds, int rowHandle )
      {
         AppearanceObject appearance = HeaderAppearance( null );
         IndicatorObjectInfoArgs info = new IndicatorObjectInfoArgs();
         info.Bounds = bounds;
         info.Cache = cache;
         info.Appearance = appearance;
         info.ImageIndex = rowHandle >= 0 && rowHandle == m_FocusedRowHandle ? 0 : -1;
         info.DisplayText = string.Empty;
         RowIndicatorCustomDrawEventArgs e = new RowIndicatorCustomDrawEventArgs( cache, bounds, appearance, rowHandle, info, m_IndicatorPainter );
         if ( CustomDrawRowIndicator != null )
         {
            CustomDrawRowIndicator( this, e );
         }
         if ( !e.Handled )
         {
            m_IndicatorPainter.DrawObject( info );
         }
      }

      private void DrawCell( GraphicsCache cache, int rowHandle, GridColumn column, Rectangle bounds )
      {
         object value = GetValue( GetRow( rowHandle ), column );
         AppearanceObject focused = rowHandle == m_FocusedRowHandle ? m_Appearance.FocusedRow : null;
         AppearanceObject appearance = AppearanceObject.Combine( focused, column.AppearanceCell, m_Appearance.Row, RowDefaults() );
         RowCellCustomDrawEventArgs e = new RowCellCustomDrawEventArgs( cache, bounds, appearance, rowHandle, column, value, GetDisplayText( column, value ) );
         if ( CustomDrawCell != null )
         {
            CustomDrawCell( this, e );
         }
         if ( !e.Handled )
         {
            appearance.FillRectangle( cache, bounds );
            appearance.DrawString( cache, e.DisplayText, Rectangle.Inflate( bounds, -CellPadding, 0 ) );
         }
      }

      #endregion

      protected override void Dispose( bool disposing )
      {
         if ( disposing && m_Menu != null )
         {
            m_Menu.Dispose();
            m_Menu = null;
         }
         base.Dispose( disposing );
      }
   }
}
