// Stand-in for the DevExpress WinForms controls: the DevExpress.XtraTab tab control the project
// uses, written from the project's callers on System.Windows.Forms. It draws one tab per page whose
// PageVisible is set, in a strip at the top or bottom (HeaderLocation), shows the selected page
// in the rest, and selects a page when its tab is clicked.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraTab
{
   /// <summary>
   /// Lays every page over the client area outside a strip of text tabs, keeps the selection on a
   /// page whose PageVisible is set, and selects a tab on a left click; this stub's header location
   /// has only Top and Bottom, unlike the DevExpress enum, which also has Left and Right.
   /// </summary>
   public enum TabHeaderLocation
   {
      Top,
      Bottom
   }

   public class PageAppearance
   {
      private AppearanceObject m_Header = new AppearanceObject();
      private AppearanceObject m_HeaderActive = new AppearanceObject();
      private AppearanceObject m_HeaderDisabled = new AppearanceObject();
      private AppearanceObject m_PageClient = new AppearanceObject();

      public AppearanceObject Header
      {
         get { return m_Header; }
      }

      public AppearanceObject HeaderActive
      {
         get { return m_HeaderActive; }
      }

      /// <summary>
      /// Set by the designers only (the stand-in has no disabled pages).
      /// </summary>
      public AppearanceObject HeaderDisabled
      {
         get { return m_HeaderDisabled; }
      }

      public AppearanceObject PageClient
      {
         get { return m_PageClient; }
      }
   }

   public delegate void TabPageChangedEventHandler( object sender, TabPageChangedEventArgs e );

   public class TabPageChangedEventArgs : EventArgs
   {
      public TabPageChangedEventArgs( XtraTabPage prevPage, XtraTabPage page )
      {
         PrevPage = prevPage;
         Page = page;
      }

      public XtraTabPage PrevPage { get; private set; }
      public XtraTabPage Page { get; private set; }
   }

   /// <summary>
   /// A page of an XtraTabControl. Its bounds and visibility belong to the tab control; a page
   /// whose PageVisible is false has no tab and is never shown.
   /// </summary>
   public class XtraTabPage : Control
   {
      private bool m_PageVisible = true;

      internal XtraTabControl TabControl { get; set; }

      public bool PageVisible
      {
         get { return m_PageVisible; }
         set
         {
            if ( m_PageVisible != value )
            {
               m_PageVisible = value;
               if ( TabControl != null )
               {
                  TabControl.OnPagesChanged();
               }
            }
         }
      }

      protected override void OnTextChanged( EventArgs e )
      {
         base.OnTextChanged( e );
         if ( TabControl != null )
         {
            TabControl.Invalidate();
         }
      }

      protected override void SetBoundsCore( int x, int y, int width, int height, BoundsSpecified specified )
      {
         // The designers give hidden pages heights of 0 or -1; a page is never smaller than empty.
         base.SetBoundsCore( x, y, Math.Max( 0, width ), Math.Max( 0, height ), specified );
      }

      protected override void OnPaintBackground( PaintEventArgs e )
      {
         Color back = TabControl == null ? Color.Empty : TabControl.AppearancePage.PageClient.BackColor;
         if ( back.IsEmpty )
         {
            base.OnPaintBackground( e );
            return;
         }
         using ( SolidBrush brush = new SolidBrush( back ) )
         {
            e.Graphics.FillRectangle( brush, ClientRectangle );
         }
      }
   }

   public class XtraTabPageCollection : Collection<XtraTabPage>
   {
      internal XtraTabPageCollection( XtraTabControl tabControl )
      {
         TabControl = tabControl;
      }

      public XtraTabControl TabControl { get; private set; }

      public void AddRange( XtraTabPage[] pages )
      {
         foreach ( XtraTabPage page in pages )
         {
            Add( page );
         }
      }

      protected override void InsertItem( int index, XtraTabPage item )
      {
         item.TabControl = TabControl;
         base.InsertItem( index, item );
         TabControl.Controls.Add( item );
         TabControl.OnPagesChanged();
      }
   }

   /// <summary>
   /// The selected page is always one whose PageVisible is set, or null when there is none:
   /// hiding the selected page, or showing a page while none is selected, selects the first
   /// visible page. Every change of selection raises SelectedPageChanged, except between
   /// BeginInit and EndInit, where the selection is only checked at EndInit.
   /// </summary>
   public class XtraTabControl : Control, ISupportInitialize
   {
      private const int TabPadding = 12;

      private XtraTabPageCollection m_TabPages;
      private XtraTabPage m_SelectedTabPage;
      private TabHeaderLocation m_HeaderLocation;
      private bool m_Initializing;
      private AppearanceObject m_Appearance = new AppearanceObject();
      private PageAppearance m_AppearancePage = new PageAppearance();
      private UserLookAndFeel m_LookAndFeel = new UserLookAndFeel();

      public XtraTabControl()
      {
         SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true );
         m_TabPages = new XtraTabPageCollection( this );
      }

      public event TabPageChangedEventHandler SelectedPageChanged;

      public XtraTabPageCollection TabPages
      {
         get { return m_TabPages; }
      }

      public AppearanceObject Appearance
      {
         get { return m_Appearance; }
      }

      public PageAppearance AppearancePage
      {
         get { return m_AppearancePage; }
      }

      /// <summary>
      /// Nothing in this stub reads the look and feel, so a skin set on it changes nothing, unlike
      /// DevExpress, where it decides how the tabs are painted.
      /// </summary>
      public UserLookAndFeel LookAndFeel
      {
         get { return m_LookAndFeel; }
      }

      /// <summary>
      /// BorderStyle, BorderStylePage and PaintStyleName are only stored here and never read by
      /// OnPaint, unlike DevExpress, where they change the borders and the paint style of the
      /// control.
      /// </summary>
      public BorderStyles BorderStyle { get; set; }
      public BorderStyles BorderStylePage { get; set; }
      public string PaintStyleName { get; set; }

      public TabHeaderLocation HeaderLocation
      {
         get { return m_HeaderLocation; }
         set
         {
            m_HeaderLocation = value;
            LayoutPages();
            Invalidate();
         }
      }

      public XtraTabPage SelectedTabPage
      {
         get { return m_SelectedTabPage; }
         set
         {
            if ( value == m_SelectedTabPage )
            {
               return;
            }
            XtraTabPage prevPage = m_SelectedTabPage;
            m_SelectedTabPage = value;
            LayoutPages();
            Invalidate();
            if ( !m_Initializing && SelectedPageChanged != null )
            {
               SelectedPageChanged( this, new TabPageChangedEventArgs( prevPage, value ) );
            }
         }
      }

      public void BeginInit()
      {
         m_Initializing = true;
      }

      public void EndInit()
      {
         m_Initializing = false;
         OnPagesChanged();
      }

      internal void OnPagesChanged()
      {
         if ( !m_Initializing )
         {
            if ( m_SelectedTabPage == null || !m_SelectedTabPage.PageVisible || !m_TabPages.Contains( m_SelectedTabPage ) )
            {
               SelectedTabPage = FirstVisiblePage();
            }
         }
         LayoutPages();
         Invalidate();
      }

      private XtraTabPage FirstVisiblePage()
      {
         foreach ( XtraTabPage page in m_TabPages )
         {
            if ( page.PageVisible )
            {
               return page;
            }
         }
         return null;
      }

      private AppearanceObject HeaderAppearance( bool active )
      {
         AppearanceObject defaults = new AppearanceObject();
         defaults.BackColor = SystemColors.Control;
         defaults.ForeColor = SystemColors.ControlText;
         defaults.Font = Font;
         defaults.TextOptions.HAlignment = HorzAlignment.Center;
         if ( active )
         {
            return AppearanceObject.Combine( m_AppearancePage.HeaderActive, m_AppearancePage.Header, m_Appearance, defaults );
         }
         return AppearanceObject.Combine( m_AppearancePage.Header, m_Appearance, defaults );
      }

      private Rectangle HeaderBounds()
      {
         Rectangle client = ClientRectangle;
         int height = Math.Min( client.Height, HeaderAppearance( false ).Font.Height + 4 );
         if ( m_HeaderLocation == TabHeaderLocation.Bottom )
         {
            return new Rectangle( client.Left, client.Bottom - height, client.Width, height );
         }
         return new Rectangle( client.Left, client.Top, client.Width, height );
      }

      private Rectangle PageBounds()
      {
         Rectangle client = ClientRectangle;
         Rectangle header = HeaderBounds();
         if ( m_HeaderLocation == TabHeaderLocation.Bottom )
         {
            return new Rectangle( client.Left, client.Top, client.Width, header.Top - client.Top );
         }
         return new Rectangle( client.Left, header.Bottom, client.Width, client.Bottom - header.Bottom );
      }

      /// <summary>
      /// The tab of each visible page, left to right, each as wide as its text plus padding.
      /// </summary>
      private List<KeyValuePair<XtraTabPage, Rectangle>> CalcTabs()
      {
         List<KeyValuePair<XtraTabPage, Rectangle>> tabs = new List<KeyValuePair<XtraTabPage, Rectangle>>();
         Rectangle header = HeaderBounds();
         int x = header.Left;
         foreach ( XtraTabPage page in m_TabPages )
         {
            if ( !page.PageVisible )
            {
               continue;
            }
            Font font = HeaderAppearance( page == m_SelectedTabPage ).Font;
            int width = TextRenderer.MeasureText( page.Text, font ).Width + TabPadding;
            tabs.Add( new KeyValuePair<XtraTabPage, Rectangle>( page, new Rectangle( x, header.Top, width, header.Height ) ) );
            x += width;
         }
         return tabs;
      }

      private void LayoutPages()
      {
         Rectangle bounds = PageBounds();
         foreach ( XtraTabPage page in m_TabPages )
         {
            page.Bounds = bounds;
            page.Visible = page == m_SelectedTabPage && page.PageVisible;
         }
      }

      protected override void OnSizeChanged( EventArgs e )
      {
         LayoutPages();
         base.OnSizeChanged( e );
      }

      protected override void OnPaint( PaintEventArgs e )
      {
         GraphicsCache cache = new GraphicsCache( e.Graphics );
         AppearanceObject strip = HeaderAppearance( false );
         strip.FillRectangle( cache, ClientRectangle );
         foreach ( KeyValuePair<XtraTabPage, Rectangle> tab in CalcTabs() )
         {
            AppearanceObject appearance = HeaderAppearance( tab.Key == m_SelectedTabPage );
            Rectangle r = tab.Value;
            appearance.FillRectangle( cache, r );
            if ( !appearance.BorderColor.IsEmpty )
            {
               using ( Pen pen = new Pen( appearance.BorderColor ) )
               {
                  e.Graphics.DrawRectangle( pen, r.X, r.Y, r.Width - 1, r.Height - 1 );
               }
            }
            appearance.DrawString( cache, tab.Key.Text, r );
         }
         base.OnPaint( e );
      }

      protected override void OnMouseDown( MouseEventArgs e )
      {
         base.OnMouseDown( e );
         if ( e.Button != MouseButtons.Left )
         {
            return;
         }
         foreach ( KeyValuePair<XtraTabPage, Rectangle> tab in CalcTabs() )
         {
            if ( tab.Value.Contains( e.Location ) )
            {
               SelectedTabPage = tab.Key;
               return;
            }
         }
      }
   }
}
