using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTab;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Users;
using Zalrilia.Apis.CommonControl.Tools;

namespace Zalrilia.Apis.CommonControl.Quote
{
   /// <summary>
   /// 报价列表: a strip of plate tabs (tabMenu) above a QuoteGrid. The tabs are built when the
   /// control is created, in this order: "自选" (the default custom plate "ZXG"), "自定" +
   /// PopupString (a menu of the user's other custom plates), the nominal exchange
   /// (QuoteCategoryManager.NominalExchangeAbbr, when HasNominalQuote) and one tab per
   /// CategoryMenuManager entry (strModeName). Selecting a tab shows that plate's goods in the
   /// grid and sets Text to the plate's title; the "自定" tab instead shows its menu when clicked.
   /// The grid's columns are the PriceSources layout of the goods' category (the default layout
   /// when the goods are of several categories) and its cells are drawn by PriceSources; the host
   /// passes the quote updates of the shown goods to UpdateTik / UpdateLastTik.
   /// </summary>
   public class QuoteList : UserControl
   {
      /// <summary>
      /// 弹出标记: appended to the text of a tab that opens a menu ("自定" + PopupString).
      /// </summary>
      public static readonly string PopupString = "▼";

      /// <summary>
      /// 板块标签
      /// </summary>
      public XtraTabControl tabMenu;

      private System.ComponentModel.IContainer components = null;
      private QuoteGrid quoteGrid;
      private XtraTabPage m_SelfTab;
      private XtraTabPage m_CustomTab;
      private XtraTabPage m_NominalTab;
      private ContextMenuStrip m_CustomMenu;

      public QuoteList()
      {
         InitializeComponent();
         InitTabs();
         // Subscribed after the tabs exist, so the first tab the tab control selects on its own
         // loads nothing: the grid stays empty until a plate is shown.
         this.tabMenu.SelectedPageChanged += new TabPageChangedEventHandler( this.tabMenu_SelectedPageChanged );
         this.tabMenu.MouseUp += new MouseEventHandler( this.tabMenu_MouseUp );
      }

      /// <summary>
      /// 报价网格
      /// </summary>
      public QuoteGrid Grid
      {
         get { return quoteGrid; }
      }

      /// <summary>
      /// Shows the rows in the grid and sets Text to the title.
      /// </summary>
      public void ShowGoods( DataRow[] rows, string title )
      {
         QuoteCategory category = CommonCategory( rows );
         if ( QuoteCategoryManager.CurrentSource.Find( category ) == null )
         {
            category = QuoteCategory.Null;
         }
         PriceSources.CreateField( quoteGrid.Columns, category );
         quoteGrid.GoodsRows = rows;
         Text = title;
      }

      /// <summary>
      /// The category shared by the goods of the rows (that of the first goods of each goods
      /// type), or Null when they differ or there are none.
      /// </summary>
      private static QuoteCategory CommonCategory( DataRow[] rows )
      {
         Dictionary<string, QuoteCategory> categories = new Dictionary<string, QuoteCategory>();
         foreach ( DataRow row in rows )
         {
            string sort = row["Sort"] + string.Empty;
            if ( !categories.ContainsKey( sort ) )
            {
               QuoteGoods goods = QuoteCategoryManager.FindGoods( row["Exchange"] + string.Empty, row["SecCode"] + string.Empty );
               categories.Add( sort, goods == null ? QuoteCategory.Null : goods.Category );
            }
         }
         QuoteCategory category = QuoteCategory.Null;
         foreach ( QuoteCategory item in categories.Values )
         {
            if ( category != QuoteCategory.Null && item != category )
            {
               return QuoteCategory.Null;
            }
            category = item;
         }
         return category;
      }

      /// <summary>
      /// 更新行情: repaints the row of the updated goods when it is on the grid's page.
      /// </summary>
      public void UpdateTik( UpdateTikQuoteEventArgs tik )
      {
         if ( quoteGrid.VisibleGoods == null )
         {
            return;
         }
         int index = quoteGrid.VisibleGoods.IndexOf( tik.Goods );
         if ( index > -1 )
         {
            quoteGrid.RefreshRow( quoteGrid.GetRowHandle( index ) );
         }
      }

      /// <summary>
      /// 更新成交行情: repaints the rows of the goods on the grid's page.
      /// </summary>
      public void UpdateLastTik( UpdateLastTikEventArgs lastTik )
      {
         if ( quoteGrid.VisibleGoods == null )
         {
            return;
         }
         foreach ( LastTikQuote tik in lastTik.QuoteTiks )
         {
            int index = quoteGrid.VisibleGoods.IndexOf( tik.Goods.Id );
            if ( index > -1 )
            {
               quoteGrid.RefreshRow( quoteGrid.GetRowHandle( index ) );
            }
         }
      }

      private void quoteGrid_CustomDrawCell( object sender, CustomDrawCellEventArgs e )
      {
         QuoteGoods goods = e.View.GetRow( e.DrawArgs.RowHandle ) as QuoteGoods;
         if ( goods != null )
         {
            PriceSources.CustomDrawCell( goods.Category, goods, e );
         }
      }

      private void InitTabs()
      {
         m_SelfTab = AddTab( "自选" );
         m_CustomTab = AddTab( "自定" + PopupString );
         if ( QuoteCategoryManager.HasNominalQuote )
         {
            m_NominalTab = AddTab( QuoteCategoryManager.NominalExchangeAbbr );
         }
         if ( CategoryMenuManager.lstCategoryMenuData != null )
         {
            foreach ( CategoryMenuData item in CategoryMenuManager.lstCategoryMenuData )
            {
               AddTab( item.strModeName ).Tag = item;
            }
         }
      }

      private XtraTabPage AddTab( string text )
      {
         XtraTabPage page = new XtraTabPage();
         page.Text = text;
         tabMenu.TabPages.Add( page );
         return page;
      }

      /// <summary>
      /// Shows the goods of the selected tab; the goods filter of the tab goes to Grid.Filter
      /// (none for custom plates). The "自定" tab loads nothing here: its plate is chosen from its
      /// menu, or was already shown by whoever selected it.
      /// </summary>
      private void tabMenu_SelectedPageChanged( object sender, TabPageChangedEventArgs e )
      {
         XtraTabPage page = e.Page;
         if ( page == null || page == m_CustomTab )
         {
            return;
         }
         if ( page == m_SelfTab )
         {
            quoteGrid.Filter = null;
            ShowGoods( QuoteCategoryManager.SelectDefaultCustomPlateGoods(), page.Text );
         }
         else if ( page == m_NominalTab )
         {
            quoteGrid.Filter = QuoteCategoryManager.NominalQuoteFilterExpression;
            ShowGoods( QuoteCategoryManager.ForeachGoodRow( QuoteCategoryManager.NominalExchangeCode ), page.Text );
         }
         else
         {
            CategoryMenuData category = (CategoryMenuData)page.Tag;
            quoteGrid.Filter = category.strSortFiler;
            ShowGoods( QuoteCategoryManager.SelectGoodsRow( category.strSortFiler, true ), page.Text );
         }
      }

      /// <summary>
      /// A click on the tab strip that leaves the "自定" tab selected opens the menu of the
      /// user's custom plates (all but the default "ZXG", which is the "自选" tab) below it.
      /// </summary>
      private void tabMenu_MouseUp( object sender, MouseEventArgs e )
      {
         if ( e.Button != MouseButtons.Left || tabMenu.SelectedTabPage != m_CustomTab )
         {
            return;
         }
         m_CustomMenu.Items.Clear();
         if ( UserManager.CustomPlate != null )
         {
            foreach ( Plate plate in UserManager.CustomPlate )
            {
               if ( plate.Code != QuoteCategoryManager.DefaultCustomPlateCode )
               {
                  ToolStripItem item = m_CustomMenu.Items.Add( plate.Name );
                  item.Tag = plate;
               }
            }
         }
         m_CustomMenu.Show( tabMenu, e.X, tabMenu.Height );
      }

      private void customMenu_ItemClicked( object sender, ToolStripItemClickedEventArgs e )
      {
         Plate plate = (Plate)e.ClickedItem.Tag;
         quoteGrid.Filter = null;
         ShowGoods( QuoteCategoryManager.SelectCustomPlateGoods( plate.Code ), plate.Name );
      }

      protected override void Dispose( bool disposing )
      {
         if ( disposing && (components != null) )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.tabMenu = new XtraTabControl();
         this.quoteGrid = new QuoteGrid();
         this.m_CustomMenu = new ContextMenuStrip( this.components );
         this.SuspendLayout();
         // 
         // tabMenu
         // 
         // Only the tab strip shows: the pages get no height, the grid below shows the goods.
         this.tabMenu.Dock = DockStyle.Top;
         this.tabMenu.Name = "tabMenu";
         this.tabMenu.Height = this.tabMenu.Font.Height + 4;
         this.tabMenu.TabIndex = 0;
         // 
         // quoteGrid
         // 
         this.quoteGrid.Dock = DockStyle.Fill;
         this.quoteGrid.Name = "quoteGrid";
         this.quoteGrid.TabIndex = 1;
         this.quoteGrid.CustomDrawCell += new EventHandler<CustomDrawCellEventArgs>( this.quoteGrid_CustomDrawCell );
         // 
         // m_CustomMenu
         // 
         this.m_CustomMenu.ItemClicked += new ToolStripItemClickedEventHandler( this.customMenu_ItemClicked );
         // 
         // QuoteList
         // 
         this.Controls.Add( this.quoteGrid );
         this.Controls.Add( this.tabMenu );
         this.Name = "QuoteList";
         this.Size = new System.Drawing.Size( 600, 400 );
         this.ResumeLayout( false );
      }
   }
}
