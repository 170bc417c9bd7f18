using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Zalrilia.Apis.CommBiz;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.CommonControl.Quote;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.QuoteList;

namespace Zalrilia.Apis
{
   /// <summary>
   /// 图表窗口: a QuoteChart view of one goods on the chart engine (QuoteChartManager).
   /// <list type="bullet">
   /// <item>The program's chart traffic is joined once, with the first chart window: the engine's
   /// history requests (ReqViewHistory) go to LinkerManager.RequestHisQuoteChart and its mine
   /// requests (RequestMine) to LinkerManager.RequestMine; the history replies of the chart cycles
   /// (HisResponse, type '0'..'3') go to QuoteChartManager.ResponseHistoryData; the ticks of the
   /// shown goods (QuoteFeed.GoodsUpdated) to QuoteChartManager.UpdateTick.</item>
   /// <item>The window's goods is a shown goods (QuoteFeed), so its ticks arrive.</item>
   /// <item>The engine draws the view and shows its own right-click menu (the cycle, 历史分时, 放大/缩小,
   /// 自选股, 导出数据); its menu messages come as QuoteChartManager's events, and the window acts on
   /// those of its own goods (放大/缩小: of its own view): 历史分时 (a K-line node: the day's minute
   /// ticks in HistoryMinuteTikForm), 放大/缩小 (the window filling the screen, or back),
   /// 加入自选股/从自选股删除 (the ZXG plate, shown at once by an open quote list showing it), 导出数据
   /// (the view's history as a text file, Export\ beside the program).</item>
   /// </list>
   /// </summary>
   public class ChartForm : Form
   {
      /// <summary>
      /// 导出数据的文件夹 (beside the program)
      /// </summary>
      internal static readonly string ExportFolder = Path.Combine( Application.StartupPath, "Export" );

      private static bool s_Wired;

      private readonly QuoteGoods m_Goods;
      /// <summary>
      /// The window's bounds before 放大 (empty when not zoomed in).
      /// </summary>
      private Rectangle m_NormalBounds;

      internal QuoteChart quoteChart1;
      private StatusStrip statusStrip1;
      internal ToolStripStatusLabel statusLabel;

      /// <summary>
      /// A chart of the goods, first as day bars.
      /// </summary>
      public ChartForm( QuoteGoods goods )
      {
         Wire();
         m_Goods = goods;
         InitializeComponent();
         this.Text = goods.Name + " " + goods.GoodsCode + " - 图表";
         quoteChart1.CycleType = CycleType.Day;
         quoteChart1.Goods = goods;

         QuoteChartManager.OpenHistoryMinuteTik += new EventHandler<WareInfoArgs>( QuoteChartManager_OpenHistoryMinuteTik );
         QuoteChartManager.ViewZoomIn += new EventHandler<WareInfoArgs>( QuoteChartManager_ViewZoomIn );
         QuoteChartManager.ViewZoomOut += new EventHandler<WareInfoArgs>( QuoteChartManager_ViewZoomOut );
         QuoteChartManager.AddToBoardClicked += new EventHandler<WareInfoArgs>( QuoteChartManager_AddToBoardClicked );
         QuoteChartManager.DelFromBoardClicked += new EventHandler<WareInfoArgs>( QuoteChartManager_DelFromBoardClicked );
         QuoteChartManager.OpenExportData += new EventHandler<ExportDataArgs>( QuoteChartManager_OpenExportData );
         QuoteFeed.SetVisibleGoods( this, new QuoteGoods[] { goods } );
         this.FormClosed += delegate
         {
            QuoteChartManager.OpenHistoryMinuteTik -= new EventHandler<WareInfoArgs>( QuoteChartManager_OpenHistoryMinuteTik );
            QuoteChartManager.ViewZoomIn -= new EventHandler<WareInfoArgs>( QuoteChartManager_ViewZoomIn );
            QuoteChartManager.ViewZoomOut -= new EventHandler<WareInfoArgs>( QuoteChartManager_ViewZoomOut );
            QuoteChartManager.AddToBoardClicked -= new EventHandler<WareInfoArgs>( QuoteChartManager_AddToBoardClicked );
            QuoteChartManager.DelFromBoardClicked -= new EventHandler<WareInfoArgs>( QuoteChartManager_DelFromBoardClicked );
            QuoteChartManager.OpenExportData -= new EventHandler<ExportDataArgs>( QuoteChartManager_OpenExportData );
            QuoteFeed.SetVisibleGoods( this, null );
         };
      }

      /// <summary>
      /// Shows the chart window of the goods (the one open already, or a new one).
      /// </summary>
      public static ChartForm Open( QuoteGoods goods )
      {
         ChartForm chart = null;
         foreach ( Form form in Application.OpenForms )
         {
            if ( form is ChartForm && ( (ChartForm)form ).m_Goods.Equals( goods ) )
            {
               chart = (ChartForm)form;
            }
         }
         if ( chart == null )
         {
            chart = new ChartForm( goods );
         }
         chart.Show();
         chart.Activate();
         return chart;
      }

      /// <summary>
      /// 行情列表的图表: F5 or the right-click menu opens the chart of the focused goods.
      /// </summary>
      internal static void Attach( QuoteListForm form )
      {
         QuoteGrid grid = form.quoteGrid1.Grid;
         ContextMenuStrip menu = new ContextMenuStrip();
         ToolStripItem chartItem = menu.Items.Add( "图表 (F5)" );
         chartItem.Click += delegate { OpenFocused( grid ); };
         grid.MouseClick += delegate( object sender, MouseEventArgs e )
         {
            QuoteGoods goods = grid.GetRow( grid.FocusedRowHandle ) as QuoteGoods;
            if ( e.Button == MouseButtons.Right && goods != null )
            {
               chartItem.Text = "图表: " + goods.Name + " (F5)";
               menu.Show( grid, e.Location );
            }
         };
         form.KeyPreview = true;
         form.KeyDown += delegate( object sender, KeyEventArgs e )
         {
            if ( e.KeyCode == Keys.F5 )
            {
               e.Handled = true;
               OpenFocused( grid );
            }
         };
         form.Disposed += delegate { menu.Dispose(); };
      }

      private static void OpenFocused( QuoteGrid grid )
      {
         QuoteGoods goods = grid.GetRow( grid.FocusedRowHandle ) as QuoteGoods;
         if ( goods != null )
         {
            Open( goods );
         }
      }

      #region 图表与通讯

      /// <summary>
      /// Joins the chart engine's requests and the replies and ticks for it, once.
      /// </summary>
      private static void Wire()
      {
         if ( s_Wired )
         {
            return;
         }
         s_Wired = true;
         QuoteChartManager.ReqViewHistory += delegate( object sender, ReqViewHisArgs e ) { LinkerManager.RequestHisQuoteChart( e ); };
         QuoteChartManager.RequestMine += delegate( object sender, ReqViewHisArgs e ) { LinkerManager.RequestMine( e ); };
         LinkerManager.HisResponse += new EventHandler<ResponseEventArgs>( LinkerManager_HisResponse );
         QuoteFeed.GoodsUpdated += delegate( object sender, GoodsUpdatedEventArgs e ) { QuoteChartManager.UpdateTick( e ); };
      }

      /// <summary>
      /// 历史行情应答 (network thread): those of a chart cycle (the reply's type is the cycle's
      /// digit) go to the chart.
      /// </summary>
      private static void LinkerManager_HisResponse( object sender, ResponseEventArgs e )
      {
         if ( Enum.IsDefined( typeof( CycleType ), e.FunCode - '0' ) )
         {
            QuoteChartManager.ResponseHistoryData( (byte[])e.Data );
         }
      }

      #endregion

      #region 菜单

      /// <summary>
      /// Whether a chart message is of this window's goods (the engine raises them for every view).
      /// </summary>
      private bool IsOwn( WareInfoArgs e )
      {
         return m_Goods.Equals( new Goods( e.ExchangeCode, e.WareCode ) );
      }

      /// <summary>
      /// 自选股 (the default custom plate), null without one.
      /// </summary>
      private static Plate CustomPlate()
      {
         PlateCollection plates = QuoteCategoryManager.CustomPlate;
         return plates != null && plates.Contains( QuoteCategoryManager.DefaultCustomPlateCode ) ? plates[QuoteCategoryManager.DefaultCustomPlateCode] : null;
      }

      private void QuoteChartManager_OpenHistoryMinuteTik( object sender, WareInfoArgs e )
      {
         if ( !IsOwn( e ) )
         {
            return;
         }
         DateTime time = DateTime.ParseExact( e.Param, "yyyyMMddHHmmss", CultureInfo.InvariantCulture );
         HistoryMinuteTikForm form = QuoteChartManager.Open( QuoteCategoryManager.FindGoods( e.ExchangeCode, e.WareCode ), time );
         form.Show();
         form.Activate();
      }

      /// <summary>
      /// 放大: the window fills the screen's working area (as maximized, also where no window
      /// manager maximizes).
      /// </summary>
      private void QuoteChartManager_ViewZoomIn( object sender, WareInfoArgs e )
      {
         if ( OwnView( sender ) && m_NormalBounds.IsEmpty )
         {
            m_NormalBounds = Bounds;
            Bounds = Screen.FromControl( this ).WorkingArea;
         }
      }

      /// <summary>
      /// 缩小: the window's size and place before 放大.
      /// </summary>
      private void QuoteChartManager_ViewZoomOut( object sender, WareInfoArgs e )
      {
         if ( OwnView( sender ) && !m_NormalBounds.IsEmpty )
         {
            Bounds = m_NormalBounds;
            m_NormalBounds = Rectangle.Empty;
         }
      }

      /// <summary>
      /// Whether the view handle a zoom message carries (its sender) is this window's view.
      /// </summary>
      private bool OwnView( object sender )
      {
         return quoteChart1.ViewHanlde.ToString() == sender as string;
      }

      private void QuoteChartManager_AddToBoardClicked( object sender, WareInfoArgs e )
      {
         Plate plate = CustomPlate();
         if ( IsOwn( e ) && plate != null && !plate.GoodsList.Contains( m_Goods ) )
         {
            plate.GoodsList.Add( new Goods( e.ExchangeCode, e.WareCode ) );
            statusLabel.Text = "已加入" + plate.Name;
            ShowPlate( plate );
         }
      }

      private void QuoteChartManager_DelFromBoardClicked( object sender, WareInfoArgs e )
      {
         Plate plate = CustomPlate();
         if ( IsOwn( e ) && plate != null && plate.GoodsList.Remove( m_Goods ) )
         {
            statusLabel.Text = "已从" + plate.Name + "删除";
            ShowPlate( plate );
         }
      }

      /// <summary>
      /// An open quote list showing 自选股 (under the plate's name, or its first tab 自选) shows it again.
      /// </summary>
      private static void ShowPlate( Plate plate )
      {
         foreach ( Form form in Application.OpenForms )
         {
            Zalrilia.Apis.CommonControl.Quote.QuoteList list = form is QuoteListForm ? ( (QuoteListForm)form ).quoteGrid1 : null;
            if ( list != null && ( list.Text == plate.Name || list.tabMenu.SelectedTabPage == list.tabMenu.TabPages[0] ) )
            {
               list.ShowGoods( QuoteCategoryManager.SelectDefaultCustomPlateGoods(), list.Text );
            }
         }
      }

      /// <summary>
      /// 导出数据: the bars as tab-separated text (a title line, a header line, a line per bar,
      /// oldest first) to Export\exchange_code_cycle.txt.
      /// </summary>
      private void QuoteChartManager_OpenExportData( object sender, ExportDataArgs e )
      {
         if ( !m_Goods.Equals( e.QuoteGood ) )
         {
            return;
         }
         Directory.CreateDirectory( ExportFolder );
         string fileName = Path.Combine( ExportFolder, e.QuoteGood.ExchangeCode + "_" + e.QuoteGood.GoodsCode + "_" + (int)e.Cyc + ".txt" );
         File.WriteAllText( fileName, ExportText( e ), Encoding.UTF8 );
         statusLabel.Text = "已导出 " + fileName;
      }

      /// <summary>
      /// The bars of the history reply (10-byte header, 36-byte bars: int32 time in seconds since
      /// 1970-01-01 08:00, float32 open, high, low, close, double volume, double amount) as text.
      /// </summary>
      private static string ExportText( ExportDataArgs e )
      {
         string[] cycles = { "分笔", "分时", "分钟K线", "日线" };
         string price = "F" + e.QuoteGood.DecimalPlaces.ToString( CultureInfo.InvariantCulture );
         string time = e.Cyc == CycleType.Day ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm";
         StringBuilder text = new StringBuilder();
         text.AppendLine( e.QuoteGood.Name + "\t" + e.QuoteGood.ExchangeCode + " " + e.QuoteGood.GoodsCode + "\t" + cycles[(int)e.Cyc] );
         text.AppendLine( "时间\t开盘\t最高\t最低\t收盘\t成交量\t成交额" );
         byte[] data = e.ArryDate;
         for ( int offset = 10; offset + 36 <= data.Length; offset += 36 )
         {
            text.AppendLine( new DateTime( 1970, 1, 1, 8, 0, 0 ).AddSeconds( BitConverter.ToInt32( data, offset ) ).ToString( time, CultureInfo.InvariantCulture )
               + "\t" + BitConverter.ToSingle( data, offset + 4 ).ToString( price, CultureInfo.InvariantCulture )
               + "\t" + BitConverter.ToSingle( data, offset + 8 ).ToString( price, CultureInfo.InvariantCulture )
               + "\t" + BitConverter.ToSingle( data, offset + 12 ).ToString( price, CultureInfo.InvariantCulture )
               + "\t" + BitConverter.ToSingle( data, offset + 16 ).ToString( price, CultureInfo.InvariantCulture )
               + "\t" + BitConverter.ToDouble( data, offset + 20 ).ToString( "0", CultureInfo.InvariantCulture )
               + "\t" + BitConverter.ToDouble( data, offset + 28 ).ToString( "0.00", CultureInfo.InvariantCulture ) );
         }
         return text.ToString();
      }

      #endregion

      private void InitializeComponent()
      {
         this.quoteChart1 = new QuoteChart();
         this.statusStrip1 = new StatusStrip();
         this.statusLabel = new ToolStripStatusLabel();
         this.SuspendLayout();
         // 
         // quoteChart1
         // 
         this.quoteChart1.Dock = DockStyle.Fill;
         this.quoteChart1.BackColor = Color.Black;
         this.quoteChart1.ForeColor = Color.White;
         this.quoteChart1.Name = "quoteChart1";
         // 
         // statusStrip1
         // 
         this.statusStrip1.Items.Add( this.statusLabel );
         this.statusLabel.Spring = true;
         this.statusLabel.TextAlign = ContentAlignment.MiddleLeft;
         this.statusLabel.Text = "右键: 周期、历史分时、缩放、自选股、导出";
         // 
         // ChartForm
         // 
         this.ClientSize = new Size( 560, 240 );
         this.Controls.Add( this.quoteChart1 );
         this.Controls.Add( this.statusStrip1 );
         this.Name = "ChartForm";
         this.StartPosition = FormStartPosition.CenterScreen;
         this.ResumeLayout( false );
         this.PerformLayout();
      }
   }
}
