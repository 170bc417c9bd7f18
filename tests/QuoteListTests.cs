/*
 * Drives the main window's quote lists against a local quote server and its goods.xml.
 * ShowMainWindow clears the category heads, loads the configuration, logs in as demo, and shows
 * MainForm. It returns once the custom plates are in and the HK quote link reports connected;
 * CloseWindows then closes every other form, then the main one, and stops the server. Tests open a
 * list through the menu item whose Tag names the action, take the QuoteGrid of the QuoteListForm
 * that appears, and wait with WaitFor. WaitFor pumps the message loop so that link events and grid
 * updates reach the UI thread. Expected orders are worked out from goods.xml in the output folder,
 * and the static helpers are internal so other window tests can start and end the same way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;
using Zalrilia.Apis;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.Communication;
using Zalrilia.Apis.CommonControl.Quote;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.CommResponse;
using Zalrilia.Apis.QuoteList;
using Zalrilia.Apis.Users;

namespace Zalrilia.Tests
{
   /// <summary>
   /// The goods data and the quote list of the main window (MainForm.Quote, QuoteFeed) against the
   /// stand-in server and its goods.xml: logged in as demo, the main window shown.
   /// </summary>
   [Collection( "LinkerManager" )]
   public class QuoteListTests : IDisposable
   {
      /// <summary>
      /// xunit makes a new instance for each test, so every test gets a freshly logged-in, shown
      /// main window.
      /// </summary>
      private readonly MainForm m_Main;

      public QuoteListTests()
      {
         m_Main = ShowMainWindow();
      }

      public void Dispose()
      {
         CloseWindows( m_Main );
      }

      /// <summary>
      /// Logs in as demo against the stand-in server and shows the main window once its goods
      /// lists are in; the other window tests start the same way.
      /// </summary>
      internal static MainForm ShowMainWindow()
      {
         // the category heads of the shipped PriceSources.config, not those another test made
         QuoteCategoryManager.Default.Clear();
         // Both are static and live across tests in the process, so they are emptied before the
         // configuration fills them again.
         QuoteCategoryManager.CurrentSource.Clear();
         // Loaded before login and handed to MainForm as its menu configuration.
         UserCustomConfig menu = Program.LoadConfig();
         Assert.Equal( LogOnState.Success, SessionTests.Login( SessionTests.StartServer(), "demo", "demo123" ) );
         // the plates are the last list asked for
         QuoteCategoryManager.CustomPlate = null;
         // CustomPlate was set to null just before, so seeing it non-null below proves this
         // session's plate list arrived.
         MainForm main = new MainForm( "demo", menu );
         main.Show();
         // Waits up to 20 seconds; on failure the status text is the assertion message.
         Assert.True( WaitFor( delegate { return QuoteCategoryManager.CustomPlate != null && main.LinkStatusText.Contains( "港股行情:已连接" ); } ), main.LinkStatusText );
         return main;
      }

      /// <summary>Closes the windows the test opened, then the main window, and stops the server.</summary>
      internal static void CloseWindows( MainForm main )
      {
         // Copied first, because closing a form removes it from Application.OpenForms while the
         // loop would still be walking it.
         foreach ( Form form in new List<Form>( OpenForms() ) )
         {
            if ( form != main )
            {
               form.Close();
            }
         }
         // The main window closes last, after the windows it opened, and then the server stops.
         main.Close();
         QuoteServer.QuoteServerHost.Stop();
      }

      [Fact]
      public void TheListsLandWhereTheirReadersLook()
      {
         QuoteGoods goods = QuoteCategoryManager.FindGoods( "81", "00700" );
         Assert.Equal( "腾讯控股", goods.Name );
         Assert.Equal( 100, goods.LotSize );
         // the category from PriceSources.config's Sorts, and with it the financial data
         Assert.Equal( QuoteCategory.Stock, goods.Category );
         Assert.Equal( 11.39m, goods.Eps );
         QuoteGoods warrant = QuoteCategoryManager.FindGoods( "81", "13579" );
         Assert.Equal( QuoteCategory.Warrants, warrant.Category );
         Assert.Equal( WarrantsDirection.Call, warrant.Direction );
         Assert.Equal( QuoteCategory.Cbbc, QuoteCategoryManager.FindGoods( "81", "61221" ).Category );
         // Goods filtered by index code; for HSTECH the rows come back as 00700 then 09988.
         Assert.Equal( new string[] { "00700", "09988" }, Codes( QuoteCategoryManager.SelectGoodsRow( "IndexCode='HSTECH'", true ) ) );
         // Exactly one KeyGhost row of type 8 must exist for that exchange and code, and its spell
         // letters are TXKG.
         Assert.Equal( "TXKG", Assert.Single( Caches.Select( MemoryCacheType.KeyGhost, "Value='81' And Value2='00700' And Type=8" ) )["Spell"] );
         Assert.Equal( "自选股", UserManager.CustomPlate["ZXG"].Name );
         Assert.Equal( 4, QuoteCategoryManager.StaticIndex.Count );
         Assert.Equal( "香港交易所", ExchangeManager.Exchanges["81"].Name );
         // Group configs are keyed by exchange and group separated by one space, so "81 18" is
         // group 18 of exchange 81.
         Assert.Equal( QuoteCategory.Cbbc, GroupConfigManager.Configs["81 18"].QuoteCategory );
      }

      [Fact]
      public void TheMenuOpensTheQuoteListOfAPlate()
      {
         QuoteGrid grid = OpenList( "CustomPlateList" );
         // The plate keeps its own order and mixes exchanges, including the index HSI.
         Assert.Equal( new string[] { "00700", "00005", "00388", "02318", "13579", "60111", "HSI", "600519", "000858", "300750" }, Codes( grid.GoodsRows ) );
         grid = OpenList( "HKStockList" );
         // The HK list shows every exchange-81 goods of goods.xml; only the count of HKByPreclose
         // is used here, since the list is not sorted by previous close and starts at 00001.
         Assert.Equal( HKByPreclose().Count, grid.RowCount );
         Assert.Equal( "00001", ( (QuoteGoods)grid.GetRow( 0 ) ).GoodsCode );
      }

      [Fact]
      public void APushedTickChangesARow()
      {
         QuoteGrid grid = OpenList( "HKStockList" );
         QuoteGoods first = (QuoteGoods)grid.GetRow( 0 );
         // A non-MinValue time shows the first pushed tick has reached the row's goods.
         Assert.True( WaitFor( delegate { return first.Time != DateTime.MinValue; } ) );
         // the previous close of the static quote list
         Assert.Equal( 47.50m, first.Preclose );
         // Volumes are taken once; a goods counts as traded once its volume rises above this
         // snapshot, and the last such goods found in a pass is kept.
         Dictionary<QuoteGoods, long> volumes = new Dictionary<QuoteGoods, long>();
         foreach ( QuoteGoods goods in grid.VisibleGoods )
         {
            volumes.Add( goods, goods.TotalVolume );
         }
         QuoteGoods traded = null;
         Assert.True( WaitFor( delegate
         {
            foreach ( QuoteGoods goods in grid.VisibleGoods )
            {
               traded = volumes.ContainsKey( goods ) && goods.TotalVolume > volumes[goods] ? goods : traded;
            }
            return traded != null;
         } ) );
         // The index in VisibleGoods, turned into a row handle, gives back the same object, so the
         // grid shows the goods instance the push updates.
         Assert.Same( traded, grid.GetRow( grid.GetRowHandle( grid.VisibleGoods.IndexOf( traded ) ) ) );
         // Change is derived as Last minus Preclose; with Preclose 47.50 and Last 48.00 it must
         // read 0.50.
         Assert.Equal( traded.Last - traded.Preclose, traded.Change );
      }

      [Fact]
      public void TheShownGoodsAreSubscribedAgainAfterEachReconnect()
      {
         OpenList( "HKStockList" );
         // Kept so the server restarts on the same port the link reconnects to.
         int port = QuoteServer.QuoteServerHost.Port;
         // a reconnect resends the link's last datagram: the subscription the first time, the
         // permission request the second
         for ( int i = 0; i < 2; i++ )
         {
            QuoteServer.QuoteServerHost.Stop();
            Assert.True( WaitFor( delegate { return m_Main.LinkStatusText.Contains( "港股行情:已断开" ); } ), m_Main.LinkStatusText );
            QuoteServer.QuoteServerHost.Start( port );
            // CheckAndRepairLink is called on every poll so the reconnect happens within the wait.
            Assert.True( WaitFor( delegate { TcpLink.CheckAndRepairLink(); return m_Main.LinkStatusText.Contains( "港股行情:已连接" ); } ), m_Main.LinkStatusText );
         }
         // Any GoodsUpdated after the second reconnect shows the shown goods were subscribed
         // again.
         int ticks = 0;
         EventHandler<GoodsUpdatedEventArgs> counter = delegate { ticks++; };
         QuoteFeed.GoodsUpdated += counter;
         Assert.True( WaitFor( delegate { return ticks > 0; } ) );
         // The event is static, so the handler must be removed or it would outlive the test.
         QuoteFeed.GoodsUpdated -= counter;
      }

      [Fact]
      public void AHeaderClickOnMoreThanAPageSortsByTheServersRanking()
      {
         QuoteGrid grid = OpenList( "HKStockList" );
         // More rows than visible ones makes this a list of several pages, which sorts by the
         // server's ranking instead of locally.
         Assert.True( grid.RowCount > grid.VisibleGoods.Count );
         ClickHeader( grid, "Preclose" );
         List<string> expected = HKByPreclose();
         // The reply is awaited by its first code, and then the whole order is compared against
         // goods.xml sorted by previous close.
         Assert.True( WaitFor( delegate { return Codes( grid.GoodsRows )[0] == expected[0]; } ) );
         Assert.Equal( expected.ToArray(), Codes( grid.GoodsRows ) );
      }

      [Fact]
      public void ASecondHeaderClickWithinFiveSecondsReversesAOnePageList()
      {
         QuoteGrid grid = OpenList( "CustomPlateList" );
         // The whole list fits on one page, so the header click sorts locally; the first click
         // puts HSI, the largest previous close, first.
         Assert.True( grid.RowCount <= grid.VisibleGoods.Count );
         ClickHeader( grid, "Preclose" );
         List<object> shown = Shown( grid );
         Assert.Equal( "HSI", ( (QuoteGoods)shown[0] ).GoodsCode );
         // The second click on the same header within five seconds must give exactly the reversed
         // order.
         ClickHeader( grid, "Preclose" );
         shown.Reverse();
         Assert.Equal( shown, Shown( grid ) );
      }

      [Fact]
      public void AGridLowerThanTwoRowsStillShowsAndPagesItsGoods()
      {
         DataRow[] rows = QuoteCategoryManager.SelectGoodsRow( "Exchange='81'", true );
         using ( Form form = new Form() )
         {
            QuoteGrid grid = new QuoteGrid();
            // 30 pixels is lower than two rows, so only one goods fits.
            grid.Height = 30;
            form.Controls.Add( grid );
            form.Show();
            // Lets the form lay out the grid before the rows are set, so the visible count
            // reflects the real height.
            Application.DoEvents();
            grid.GoodsRows = rows;
            Assert.Equal( 1, grid.VisibleGoods.Count );
            grid.MoveLast();
            // MoveLast on a one-row page puts the top row at the last index: with 200 rows,
            // TopRowIndex is 199.
            Assert.Equal( rows.Length - 1, grid.TopRowIndex );
            Assert.Equal( (string)rows[rows.Length - 1]["SecCode"], grid.VisibleGoods[0].GoodsCode );
         }
      }

      [Fact]
      public void TheGridCornerShowsTheColumnIndicatorText()
      {
         using ( Form form = new Form() )
         {
            QuoteGrid grid = new QuoteGrid();
            grid.Dock = DockStyle.Fill;
            form.Controls.Add( grid );
            form.Show();
            grid.GoodsRows = QuoteCategoryManager.SelectGoodsRow( "Exchange='81'", true );
            // Different corner pixels for "1" and "8" show the indicator text is drawn there.
            Assert.NotEqual( Corner( grid, "1" ), Corner( grid, "8" ) );
         }
      }

      /// <summary>The pixels of the grid's corner above the row numbers, drawn with that text.</summary>
      private static List<int> Corner( QuoteGrid grid, string text )
      {
         grid.ColumnIndicatorText = text;
         // The QuoteGrid's first child is taken as the DevExpress GridControl.
         GridControl control = (GridControl)grid.Controls[0];
         GridView view = (GridView)control.MainView;
         List<int> pixels = new List<int>();
         using ( System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap( control.Width, control.Height ) )
         {
            // The whole control is drawn, and only the corner is read: x below IndicatorWidth and
            // y below ColumnPanelRowHeight.
            control.DrawToBitmap( bitmap, new System.Drawing.Rectangle( 0, 0, control.Width, control.Height ) );
            for ( int x = 0; x < view.IndicatorWidth; x++ )
            {
               for ( int y = 0; y < view.ColumnPanelRowHeight; y++ )
               {
                  pixels.Add( bitmap.GetPixel( x, y ).ToArgb() );
               }
            }
         }
         return pixels;
      }

      private static void ClickHeader( QuoteGrid grid, string fieldName )
      {
         GridControl control = (GridControl)grid.Controls[0];
         // Header bounds come from the view info of the drawn view, so the grid must already be
         // shown.
         foreach ( GridColumnInfoArgs header in ( (GridView)control.MainView ).GetViewInfo().ColumnsInfo )
         {
            if ( header.Column != null && header.Column.FieldName == fieldName )
            {
               MouseEventArgs click = new MouseEventArgs( MouseButtons.Left, 1, header.Bounds.X + 5, header.Bounds.Y + 5, 0 );
               // OnMouseClick is protected, so it is called by reflection with a point 5 pixels
               // inside the header, with no real mouse input.
               typeof( Control ).GetMethod( "OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( control, new object[] { click } );
            }
         }
      }

      /// <summary>The goods in the order the grid shows them.</summary>
      private static List<object> Shown( QuoteGrid grid )
      {
         List<object> rows = new List<object>();
         for ( int i = 0; i < grid.VisibleGoods.Count; i++ )
         {
            // The loop index is used as the row handle, so rows come back in display order.
            rows.Add( grid.GetRow( i ) );
         }
         return rows;
      }

      /// <summary>The HK goods of the server's goods.xml, the largest previous close first.</summary>
      private static List<string> HKByPreclose()
      {
         XmlDocument data = new XmlDocument();
         data.Load( Path.Combine( Application.StartupPath, @"QuoteServer\goods.xml" ) );
         List<XmlElement> goods = new List<XmlElement>();
         foreach ( XmlElement element in data.SelectNodes( "GoodsData/Goods/Goods[@Exchange='81']" ) )
         {
            goods.Add( element );
         }
         // Compares b with a, so the largest ClosePrLast comes first; decimal.Parse uses the
         // current culture.
         goods.Sort( delegate( XmlElement a, XmlElement b ) { return decimal.Parse( b.GetAttribute( "ClosePrLast" ) ).CompareTo( decimal.Parse( a.GetAttribute( "ClosePrLast" ) ) ); } );
         return goods.ConvertAll( delegate( XmlElement e ) { return e.GetAttribute( "SecCode" ); } );
      }

      /// <summary>Clicks the main window's menu item of the action; returns the quote list's grid.</summary>
      private QuoteGrid OpenList( string action )
      {
         // The item is found by Tag anywhere in the menu tree; if several quote lists are open,
         // the first one in OpenForms is returned.
         Assert.True( PerformClick( m_Main.MainMenuStrip.Items, action ) );
         foreach ( Form form in OpenForms() )
         {
            if ( form is QuoteListForm )
            {
               return ( (QuoteListForm)form ).quoteGrid1.Grid;
            }
         }
         throw new InvalidOperationException( "no quote list" );
      }

      private static bool PerformClick( ToolStripItemCollection items, string action )
      {
         foreach ( ToolStripItem item in items )
         {
            ToolStripMenuItem menu = item as ToolStripMenuItem;
            // Equals on the action string is false when Tag is null or not that string, so
            // untagged items are skipped.
            if ( action.Equals( item.Tag ) )
            {
               item.PerformClick();
               return true;
            }
            if ( menu != null && PerformClick( menu.DropDownItems, action ) )
            {
               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// Turns the non-generic FormCollection into an enumerable of Form.
      /// </summary>
      private static IEnumerable<Form> OpenForms()
      {
         foreach ( Form form in Application.OpenForms )
         {
            yield return form;
         }
      }

      private static string[] Codes( DataRow[] rows )
      {
         return Array.ConvertAll( rows, delegate( DataRow row ) { return (string)row["SecCode"]; } );
      }

      internal static bool WaitFor( Func<bool> condition )
      {
         // Up to 20 seconds, pumping messages every 20 ms; the condition is checked once more at
         // the end, so the result reflects the last state.
         DateTime end = DateTime.Now.AddSeconds( 20 );
         while ( !condition() && DateTime.Now < end )
         {
            Application.DoEvents();
            Thread.Sleep( 20 );
         }
         return condition();
      }
   }
}
