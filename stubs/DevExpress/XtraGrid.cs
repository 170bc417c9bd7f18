// Stand-in for the DevExpress WinForms controls: the DevExpress.XtraGrid grid control, its columns,
// view-info, hit-info, scrolling, painters and event arguments as the project uses them, written
// from the project's callers on System.Windows.Forms. The view that lays out and draws the rows
// is in XtraGridView.cs.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
   /// <summary>
   /// The control that shows its MainView: it hands painting, size changes, mouse presses, keys and
   /// the wheel to the view, and tells the view when DataSource changes (the list of row objects).
   /// Keys the KeyDown handlers mark as handled are not passed on.
   /// </summary>
   public class GridControl : Control, ISupportInitialize
   {
      private BaseView m_MainView;
      private object m_DataSource;
      private ControlNavigator m_EmbeddedNavigator = new ControlNavigator();
      private UserLookAndFeel m_LookAndFeel = new UserLookAndFeel();
      private BaseViewCollection m_ViewCollection = new BaseViewCollection();

      public GridControl()
      {
         SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true );
      }

      public ControlNavigator EmbeddedNavigator
      {
         get { return m_EmbeddedNavigator; }
      }

      public UserLookAndFeel LookAndFeel
      {
         get { return m_LookAndFeel; }
      }

      public BaseViewCollection ViewCollection
      {
         get { return m_ViewCollection; }
      }

      public BaseView MainView
      {
         get { return m_MainView; }
         set
         {
            m_MainView = value;
            if ( value != null )
            {
               value.GridControl = this;
            }
         }
      }

      public object DataSource
      {
         get { return m_DataSource; }
         set
         {
            if ( object.ReferenceEquals( m_DataSource, value ) )
            {
               return;
            }
            m_DataSource = value;
            if ( m_MainView != null )
            {
               m_MainView.OnDataSourceChanged();
            }
         }
      }

      // The designers bracket their settings with BeginInit/EndInit; nothing is deferred here.
      public void BeginInit()
      {
      }

      public void EndInit()
      {
      }

      protected override void OnPaint( PaintEventArgs e )
      {
         if ( m_MainView != null )
         {
            m_MainView.Draw( e.Graphics );
         }
         base.OnPaint( e );
      }

      protected override void OnSizeChanged( EventArgs e )
      {
         if ( m_MainView != null )
         {
            m_MainView.LayoutChanged();
         }
         base.OnSizeChanged( e );
      }

      protected override void OnMouseDown( MouseEventArgs e )
      {
         Focus();
         if ( m_MainView != null )
         {
            m_MainView.OnMouseDown( e );
         }
         base.OnMouseDown( e );
      }

      protected override bool IsInputKey( Keys keyData )
      {
         switch ( keyData & Keys.KeyCode )
         {
            case Keys.Up:
            case Keys.Down:
            case Keys.Prior:
            case Keys.Next:
               return true;
         }
         return base.IsInputKey( keyData );
      }

      protected override void OnKeyDown( KeyEventArgs e )
      {
         base.OnKeyDown( e );
         if ( !e.Handled && m_MainView != null )
         {
            m_MainView.OnKeyDown( e );
         }
      }

      protected override void OnKeyPress( KeyPressEventArgs e )
      {
         base.OnKeyPress( e );
         if ( m_MainView != null )
         {
            m_MainView.OnKeyPress( e );
         }
      }

      protected override void OnMouseWheel( MouseEventArgs e )
      {
         base.OnMouseWheel( e );
         if ( m_MainView != null )
         {
            m_MainView.OnMouseWheel( e );
         }
      }
   }

   public class BaseViewCollection : Collection<BaseView>
   {
      public void AddRange( BaseView[] views )
      {
         foreach ( BaseView view in views )
         {
            Add( view );
         }
      }
   }
}

namespace DevExpress.XtraGrid.Columns
{
   public enum FixedStyle
   {
      None,
      Left
   }

   /// <summary>
   /// A column of a GridView: shows the property FieldName of each row object. A column is shown
   /// while its VisibleIndex is 0 or more (Visible); VisibleIndex is its place among the shown
   /// columns, and columns fixed Left come first and do not scroll. Setting SortOrder sorts the
   /// rows by it. Disposing a column removes it from its collection.
   /// </summary>
   public class GridColumn : Component
   {
      private string m_FieldName = string.Empty;
      private string m_Caption = string.Empty;
      private int m_Width = 75;
      private FixedStyle m_Fixed;
      private ColumnSortOrder m_SortOrder;
      private RepositoryItem m_ColumnEdit;
      private AppearanceObject m_AppearanceHeader = new AppearanceObject();
      private AppearanceObject m_AppearanceCell = new AppearanceObject();
      private FormatInfo m_DisplayFormat = new FormatInfo();

      internal GridColumnCollection Collection { get; set; }

      internal GridView View
      {
         get { return Collection == null ? null : Collection.View; }
      }

      public string FieldName
      {
         get { return m_FieldName; }
         set
         {
            m_FieldName = value;
            OnChanged();
         }
      }

      public string Caption
      {
         get { return m_Caption; }
         set
         {
            m_Caption = value;
            OnChanged();
         }
      }

      public bool Visible
      {
         get { return VisibleIndex >= 0; }
         set
         {
            if ( value != Visible )
            {
               // A column made visible goes after the columns already shown.
               VisibleIndex = value ? int.MaxValue : -1;
            }
         }
      }

      public int VisibleIndex
      {
         get { return View == null ? -1 : View.GetVisibleIndex( this ); }
         set
         {
            if ( View != null )
            {
               View.SetVisibleIndex( this, value );
            }
         }
      }

      public int Width
      {
         get { return m_Width; }
         set
         {
            if ( m_Width != value )
            {
               m_Width = value;
               if ( View != null )
               {
                  View.OnColumnWidthChanged( this );
               }
            }
         }
      }

      public FixedStyle Fixed
      {
         get { return m_Fixed; }
         set
         {
            m_Fixed = value;
            OnChanged();
         }
      }

      public ColumnSortOrder SortOrder
      {
         get { return m_SortOrder; }
         set
         {
            m_SortOrder = value;
            if ( View != null )
            {
               View.OnColumnSortChanged( this );
            }
         }
      }

      /// <summary>
      /// The editor whose display text the cells show (a lookup shows the value's display member).
      /// </summary>
      public RepositoryItem ColumnEdit
      {
         get { return m_ColumnEdit; }
         set
         {
            m_ColumnEdit = value;
            OnChanged();
         }
      }

      public AppearanceObject AppearanceHeader
      {
         get { return m_AppearanceHeader; }
      }

      public AppearanceObject AppearanceCell
      {
         get { return m_AppearanceCell; }
      }

      public FormatInfo DisplayFormat
      {
         get { return m_DisplayFormat; }
      }

      internal void ResetSortOrder()
      {
         m_SortOrder = ColumnSortOrder.None;
      }

      private void OnChanged()
      {
         if ( View != null )
         {
            View.OnColumnChanged();
         }
      }

      protected override void Dispose( bool disposing )
      {
         if ( disposing && Collection != null )
         {
            Collection.Remove( this );
         }
         base.Dispose( disposing );
      }
   }

   public class GridColumnCollection : Collection<GridColumn>
   {
      internal GridColumnCollection( GridView view )
      {
         View = view;
      }

      internal GridView View { get; private set; }

      /// <summary>
      /// Adds a hidden column for fieldName and returns it.
      /// </summary>
      public GridColumn AddField( string fieldName )
      {
         GridColumn column = new GridColumn();
         column.FieldName = fieldName;
         Add( column );
         return column;
      }

      /// <summary>
      /// The column of fieldName, or null.
      /// </summary>
      public GridColumn ColumnByFieldName( string fieldName )
      {
         foreach ( GridColumn column in this )
         {
            if ( column.FieldName == fieldName )
            {
               return column;
            }
         }
         return null;
      }

      protected override void InsertItem( int index, GridColumn item )
      {
         item.Collection = this;
         base.InsertItem( index, item );
         View.OnColumnChanged();
      }

      protected override void RemoveItem( int index )
      {
         GridColumn column = this[ index ];
         base.RemoveItem( index );
         View.OnColumnRemoved( column );
         column.Collection = null;
      }
   }
}

namespace DevExpress.XtraGrid.Views.Base
{
   public enum ScrollVisibility
   {
      Auto,
      Never,
      Always
   }

   /// <summary>
   /// Set by the designers only (the stand-in grid does not edit).
   /// </summary>
   public enum ShowButtonModeEnum
   {
      ShowOnlyInEditor
   }

   /// <summary>
   /// A view shown by a GridControl. The control hands it painting, layout, data and input.
   /// </summary>
   public abstract class BaseView : Component, ISupportInitialize
   {
      private GridControl m_GridControl;

      public string Name { get; set; }

      public GridControl GridControl
      {
         get { return m_GridControl; }
         set
         {
            if ( m_GridControl != value )
            {
               m_GridControl = value;
               OnGridControlChanged();
            }
         }
      }

      // The designers bracket their settings with BeginInit/EndInit; nothing is deferred here.
      public void BeginInit()
      {
      }

      public void EndInit()
      {
      }

      internal abstract void OnGridControlChanged();
      internal abstract void Draw( Graphics graphics );
      internal abstract void LayoutChanged();
      internal abstract void OnDataSourceChanged();
      internal abstract void OnMouseDown( MouseEventArgs e );
      internal abstract void OnKeyDown( KeyEventArgs e );
      internal abstract void OnKeyPress( KeyPressEventArgs e );
      internal abstract void OnMouseWheel( MouseEventArgs e );
   }

   public delegate void FocusedRowChangedEventHandler( object sender, FocusedRowChangedEventArgs e );

   public class FocusedRowChangedEventArgs : EventArgs
   {
      public FocusedRowChangedEventArgs( int prevFocusedRowHandle, int focusedRowHandle )
      {
         PrevFocusedRowHandle = prevFocusedRowHandle;
         FocusedRowHandle = focusedRowHandle;
      }

      public int PrevFocusedRowHandle { get; private set; }
      public int FocusedRowHandle { get; private set; }
   }

   public delegate void ColumnEventHandler( object sender, ColumnEventArgs e );

   public class ColumnEventArgs : EventArgs
   {
      public ColumnEventArgs( GridColumn column )
      {
         Column = column;
      }

      public GridColumn Column { get; private set; }
   }

   /// <summary>
   /// A custom-draw event: the handler may paint Bounds itself on Cache/Graphics with Appearance
   /// and set Handled, and the view then skips its own painting.
   /// </summary>
   public class CustomDrawEventArgs : EventArgs
   {
      public CustomDrawEventArgs( GraphicsCache cache, Rectangle bounds, AppearanceObject appearance )
      {
         Cache = cache;
         Bounds = bounds;
         Appearance = appearance;
      }

      public GraphicsCache Cache { get; private set; }
      public Rectangle Bounds { get; private set; }
      public AppearanceObject Appearance { get; private set; }
      public bool Handled { get; set; }

      public Graphics Graphics
      {
         get { return Cache.Graphics; }
      }
   }

   /// <summary>
   /// A custom-draw event with the painter and info the view would paint with, so a handler can
   /// paint the default look first (Painter.DrawObject( Info )).
   /// </summary>
   public class CustomDrawObjectEventArgs : CustomDrawEventArgs
   {
      public CustomDrawObjectEventArgs( GraphicsCache cache, Rectangle bounds, AppearanceObject appearance,
         ObjectPainter painter, ObjectInfoArgs info )
         : base( cache, bounds, appearance )
      {
         Painter = painter;
         Info = info;
      }

      public ObjectPainter Painter { get; private set; }
      public ObjectInfoArgs Info { get; private set; }
   }

   public delegate void RowCellCustomDrawEventHandler( object sender, RowCellCustomDrawEventArgs e );

   /// <summary>
   /// Raised for each cell before it is drawn. A handler may change DisplayText and Appearance
   /// (colours, alignment) for the default painting, or paint itself and set Handled.
   /// </summary>
   public class RowCellCustomDrawEventArgs : CustomDrawEventArgs
   {
      public RowCellCustomDrawEventArgs( GraphicsCache cache, Rectangle bounds, AppearanceObject appearance,
         int rowHandle, GridColumn column, object cellValue, string displayText )
         : base( cache, bounds, appearance )
      {
         RowHandle = rowHandle;
         Column = column;
         CellValue = cellValue;
         DisplayText = displayText;
      }

      public int RowHandle { get; private set; }
      public GridColumn Column { get; private set; }
      public object CellValue { get; private set; }
      public string DisplayText { get; set; }
   }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
   /// <summary>
   /// The layout of a GridView: Bounds (the control's client area above the horizontal scroll
   /// bar), the header row height, and the headers of the columns at least partly in view.
   /// </summary>
   public class GridViewInfo
   {
      internal GridViewInfo( Rectangle bounds, int columnRowHeight, Collection<GridColumnInfoArgs> columnsInfo, int scrollLeft )
      {
         Bounds = bounds;
         ColumnRowHeight = columnRowHeight;
         ColumnsInfo = columnsInfo;
         ScrollLeft = scrollLeft;
      }

      public Rectangle Bounds { get; private set; }
      public int ColumnRowHeight { get; private set; }
      public Collection<GridColumnInfoArgs> ColumnsInfo { get; private set; }

      /// <summary>
      /// Where the scrolling columns begin (right of the indicator and the fixed columns).
      /// </summary>
      internal int ScrollLeft { get; private set; }

      internal GridColumn ColumnAt( int x )
      {
         foreach ( GridColumnInfoArgs info in ColumnsInfo )
         {
            bool inView = info.Column.Fixed == FixedStyle.Left || x >= ScrollLeft;
            if ( inView && x >= info.Bounds.Left && x < info.Bounds.Right )
            {
               return info.Column;
            }
         }
         return null;
      }
   }

   public enum GridHitTest
   {
      None,
      ColumnButton,
      Column,
      RowIndicator,
      RowCell,
      Row,
      EmptyRow
   }

   /// <summary>
   /// What lies under a point of the view. ColumnButton is the corner left of the headers;
   /// RowIndicator, RowCell and Row (right of the last column) are in a row (InRow).
   /// </summary>
   public class GridHitInfo
   {
      internal GridHitInfo()
      {
         HitTest = GridHitTest.None;
         RowHandle = GridView.InvalidRowHandle;
      }

      public GridHitTest HitTest { get; internal set; }
      public int RowHandle { get; internal set; }
      public GridColumn Column { get; internal set; }

      public bool InRow
      {
         get
         {
            return HitTest == GridHitTest.RowIndicator || HitTest == GridHitTest.RowCell || HitTest == GridHitTest.Row;
         }
      }
   }
}

namespace DevExpress.XtraGrid.Drawing
{
   /// <summary>
   /// A row indicator cell: ImageIndex 0 marks the focused row (drawn as an arrow), -1 none.
   /// </summary>
   public class IndicatorObjectInfoArgs : StyleObjectInfoArgs
   {
      public int ImageIndex { get; set; }
      public string DisplayText { get; set; }
   }

   /// <summary>
   /// A column header (Column is null for the empty header right of the last column). Its
   /// InnerElements hold the sort glyph, with empty bounds when the column is not sorted.
   /// </summary>
   public class GridColumnInfoArgs : StyleObjectInfoArgs
   {
      private DrawElementInfoCollection m_InnerElements = new DrawElementInfoCollection();

      public GridColumnInfoArgs( GridColumn column )
      {
         Column = column;
      }

      public GridColumn Column { get; private set; }

      public DrawElementInfoCollection InnerElements
      {
         get { return m_InnerElements; }
      }
   }

   public class IndicatorObjectPainter : ObjectPainter
   {
      public override void DrawObject( ObjectInfoArgs e )
      {
         IndicatorObjectInfoArgs info = (IndicatorObjectInfoArgs)e;
         Rectangle r = info.Bounds;
         info.Appearance.FillRectangle( info.Cache, r );
         if ( info.ImageIndex >= 0 )
         {
            int size = Math.Max( 2, Math.Min( r.Width, r.Height ) / 4 );
            Point center = new Point( r.Left + r.Width / 2, r.Top + r.Height / 2 );
            Point[] points = new Point[] { new Point( center.X - size / 2, center.Y - size ),
               new Point( center.X - size / 2, center.Y + size ), new Point( center.X + size / 2 + 1, center.Y ) };
            using ( SolidBrush brush = new SolidBrush( info.Appearance.ForeColor ) )
            {
               info.Cache.Graphics.FillPolygon( brush, points );
            }
         }
         info.Appearance.DrawString( info.Cache, info.DisplayText, r );
      }
   }

   /// <summary>
   /// Paints a column header: background, a border line at its right and bottom, the caption,
   /// and its inner elements (the sort glyph).
   /// </summary>
   public class HeaderObjectPainter : ObjectPainter
   {
      public override void DrawObject( ObjectInfoArgs e )
      {
         GridColumnInfoArgs info = (GridColumnInfoArgs)e;
         Rectangle r = info.Bounds;
         info.Appearance.FillRectangle( info.Cache, r );
         Color border = info.Appearance.BorderColor.IsEmpty ? SystemColors.ControlDark : info.Appearance.BorderColor;
         using ( Pen pen = new Pen( border ) )
         {
            info.Cache.Graphics.DrawLine( pen, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1 );
            info.Cache.Graphics.DrawLine( pen, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1 );
         }
         if ( info.Column != null )
         {
            info.Appearance.DrawString( info.Cache, info.Column.Caption, Rectangle.Inflate( r, -2, 0 ) );
         }
         info.InnerElements.DrawObjects( info, info.Cache, Point.Empty );
      }
   }
}

namespace DevExpress.XtraGrid.Scrolling
{
   /// <summary>
   /// The scroll bars of a GridView: a horizontal bar docked at the bottom of the grid control,
   /// shown by HorzScrollVisibility, that scrolls the columns not fixed Left. (The view has no
   /// vertical bar.)
   /// </summary>
   public class ScrollInfo
   {
      private HScrollBar m_HScroll = new HScrollBar();
      private bool m_HScrollVisible;
      private bool m_Updating;
      private Action<int> m_LeftCoordChanged;

      internal ScrollInfo( Action<int> leftCoordChanged )
      {
         m_LeftCoordChanged = leftCoordChanged;
         m_HScroll.Visible = false;
         m_HScroll.Dock = DockStyle.Bottom;
         m_HScroll.SmallChange = 20;
         m_HScroll.ValueChanged += HScroll_ValueChanged;
      }

      internal int HScrollHeight
      {
         get { return m_HScrollVisible ? m_HScroll.Height : 0; }
      }

      internal void Attach( Control owner )
      {
         owner.Controls.Add( m_HScroll );
      }

      /// <summary>
      /// range is the width of the scrolling columns, page the width they have in view and
      /// value the scrolled distance (0 to range - page).
      /// </summary>
      internal void UpdateHScroll( bool visible, int range, int page, int value )
      {
         m_Updating = true;
         try
         {
            m_HScroll.Minimum = 0;
            m_HScroll.Maximum = Math.Max( 0, range - 1 );
            m_HScroll.LargeChange = Math.Max( 1, page );
            m_HScroll.Value = value;
            m_HScroll.Enabled = range > page;
            m_HScrollVisible = visible;
            m_HScroll.Visible = visible;
         }
         finally
         {
            m_Updating = false;
         }
      }

      private void HScroll_ValueChanged( object sender, EventArgs e )
      {
         if ( !m_Updating )
         {
            m_LeftCoordChanged( m_HScroll.Value );
         }
      }
   }
}

namespace DevExpress.XtraGrid.Localization
{
   /// <summary>
   /// The commands of the grid's column menu, found in each menu item's Tag. The stand-in's menu
   /// holds the sort, clear-sorting and best-fit items (it has no grouping or customization).
   /// </summary>
   public enum GridStringId
   {
      MenuColumnSortAscending,
      MenuColumnSortDescending,
      MenuColumnClearSorting,
      MenuColumnBestFit,
      MenuColumnGroup,
      MenuColumnColumnCustomization
   }
}

namespace DevExpress.XtraGrid.Views.Layout
{
   // The project imports this namespace (ThemesManager.cs:5) but uses no type from it.
   internal static class NamespaceMarker
   {
   }
}
