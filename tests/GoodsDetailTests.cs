/*
 * Tests the goods detail window and the panels it is built from. The constructor opens the main
 * window through QuoteListTests and waits for the broker list, and Dispose closes the windows
 * again; xUnit runs both around each test. Most tests open the window from the HK quote list the
 * way a user would, then read private TextTableView fields by reflection. They compare the cells
 * with values that PriceSources formats from the same QuoteGoods, so no live price is hardcoded.
 * The other tests build panels on their own with hand-made goods, or add rows to the shared goods
 * cache and remove them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zalrilia.Apis;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.CommonControl.Quote;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.CommResponse;
using Zalrilia.Apis.QuoteList;

namespace Zalrilia.Tests
{
   /// <summary>
   /// The goods detail window opened from the main window's HK quote list (stand-in server, demo).
   /// </summary>
   [Collection( "LinkerManager" )]
   public class GoodsDetailTests : IDisposable
   {
      /// <summary>
      /// The main window opened for the current test; each test gets a new instance, so this never
      /// carries over between tests.
      /// </summary>
      private readonly MainForm m_Main;

      public GoodsDetailTests()
      {
         m_Main = QuoteListTests.ShowMainWindow();
         // The broker tests expect code 1011 to have an abbreviation, so waiting here keeps them
         // from running before the broker list has loaded.
         Assert.True( QuoteListTests.WaitFor( delegate { return BrokerManager.Brokers.Contains( "1011" ); } ) );
      }

      public void Dispose()
      {
         QuoteListTests.CloseWindows( m_Main );
      }

      [Fact]
      public void OpeningAHKGoodsFillsTheCardFromItsGoods()
      {
         GoodsDetailForm form = OpenFromList( "00700" );
         QuoteGoods goods = form.Goods;
         TextTableView card = Table( form.hkPriceCard, "textTableView1" );
         Assert.Equal( "腾讯控股(00700)", card.Text );
         // The card can stay empty until the first quote arrives, so this waits for a price and
         // then checks the cell against the formatted Last of that same goods.
         Assert.True( QuoteListTests.WaitFor( delegate { return goods.Last != 0 && card.Rows[0].Cells[1].Text == PriceSources.PriceFormat( goods.Last, goods ); } ) );
         Assert.Equal( "385.600", card.Rows[4].Cells[1].Text );
         // EPS of the financial list
         Assert.Equal( "11.39", Table( form.financePanel, "textTableView1" ).Rows[2].Cells[1].Text );
      }

      [Fact]
      public void APushedTickUpdatesTheBoardAndTheTimeAndSales()
      {
         GoodsDetailForm form = OpenFromList( "00700" );
         QuoteGoods goods = form.Goods;
         // First waits for a quote (Time set), then records the volume and waits for it to grow,
         // which proves a tick was pushed after the window opened.
         Assert.True( QuoteListTests.WaitFor( delegate { return goods.Time != DateTime.MinValue; } ) );
         long volume = goods.TotalVolume;
         Assert.True( QuoteListTests.WaitFor( delegate { return goods.TotalVolume > volume; } ) );
         TextTableView board = Table( form.hkPriceBoard, "textTableView1" );
         // Board rows 2 to 6 hold the five book levels, with bids in column 0 and asks in column
         // 1, each shown as volume and order count.
         for ( int level = 0; level < 5; level++ )
         {
            Assert.Equal( Level( goods, goods.BidList[level] ), board.Rows[2 + level].Cells[0].Text );
            Assert.Equal( Level( goods, goods.AskList[level] ), board.Rows[2 + level].Cells[1].Text );
         }
         // The last row of the time and sales view is the newest trade, so it must match the
         // goods' Last and Volume.
         GoodsChangeDetail last = form.changeView.DataSource[form.changeView.DataSource.Count - 1];
         Assert.Equal( goods.Last, last.Price );
         Assert.Equal( goods.Volume, last.Volume );
      }

      [Fact]
      public void TheBrokerQueueShowsTheRanksTheServerSent()
      {
         GoodsDetailForm form = OpenFromList( "00700" );
         QuoteGoods goods = form.Goods;
         Assert.True( QuoteListTests.WaitFor( delegate { return goods.BidBroker != null; } ) );
         // Bid tiers use '-' keys and are shown in textTableView1; ask tiers use '+' keys and are
         // shown in textTableView3. Shown skips hidden rows, so only the ranks in use are
         // compared.
         Assert.Equal( Ranks( goods.BidBroker, '-' ), Shown( Table( form.brokerOrder, "textTableView1" ) ) );
         Assert.Equal( Ranks( goods.AskBroker, '+' ), Shown( Table( form.brokerOrder, "textTableView3" ) ) );
      }

      [Fact]
      public void TheBrokerReplyGivesEachTierItsKey()
      {
         // 't', exchange 81 ('Q'), code 12; bid: 2 tiers (1011; 9); ask: 1 tier (1027)
         byte[] reply = System.Text.Encoding.ASCII.GetBytes( "tQ12\0\u0002\u00011011\0\u00019\0\u0001\u00011027\0" );
         string id;
         BrokerOrderRank bid;
         BrokerOrderRank ask;
         GoodsDetailForm.ReadBrokers( reply, out id, out bid, out ask );
         Assert.Equal( "81 12", id );
         // Tier 0 has the key "" and adds no separator row, while tier 1 adds "-1s|rank" before
         // its brokers; broker 9 has no abbreviation, so its row ends in "|".
         Assert.Equal( new string[] { "1011|甲银证券", "-1s|rank", "9|" }, Ranks( bid, '-' ).ToArray() );
         Assert.Equal( new string[] { "1027|乙证券" }, Ranks( ask, '+' ).ToArray() );
      }

      [Fact]
      public void ARelatedGoodsClickedIsShownWithItsWarrantData()
      {
         GoodsDetailForm form = OpenFromList( "00700" );
         Assert.True( QuoteListTests.WaitFor( delegate { return form.Goods.BidBroker != null; } ) );
         // Clicking a related goods button switches the open form to that goods instead of opening
         // another window.
         FindButton( form.relevance, "13579" ).PerformClick();
         Assert.Equal( "13579", form.Goods.GoodsCode );
         Assert.Equal( "腾讯甲银购A(13579)", Table( form.hkPriceCard, "textTableView1" ).Text );
         // its exercise price from the warrant data; a warrant has no broker queue (nor the stock's)
         Assert.True( QuoteListTests.WaitFor( delegate { return Table( form.financePanel, "textTableView1" ).Rows[0].Cells[5].Text == "420.00"; } ) );
         Assert.Empty( Shown( Table( form.brokerOrder, "textTableView1" ) ) );
      }

      [Fact]
      public void TradesAtTwoPricesGiveTheirRowsOfThePriceVolumeTable()
      {
         // a mainland goods the stand-in server does not trade: only these trades reach it
         QuoteGoods goods = new QuoteGoods( "17", "999999", QuoteCategory.Stock );
         GoodsDetailForm form = GoodsDetailForm.Open( m_Main, goods );
         // Worked case: 300 + 100 trade at 10.01 and 100 at 10.02, so 500 in total. That gives
         // 10.01 → 400 (80%) and 10.02 → 100 (20%), listed with the higher price first.
         foreach ( decimal[] trade in new decimal[][] { new[] { 10.01m, 300 }, new[] { 10.02m, 100 }, new[] { 10.01m, 100 } } )
         {
            TikQuote tik = new TikQuote( new Goods( "17", "999999" ) );
            tik.Add( Zalrilia.Quote.QuoteTikPart.Last, trade[0] );
            tik.Add( Zalrilia.Quote.QuoteTikPart.Volume, (int)trade[1] );
            QuoteFeed.Apply( tik );
         }
         // The price-volume view sits in a private tab control inside PricePanel, so both fields
         // are reached by reflection.
         object tabs = typeof( PricePanel ).GetField( "priceDetailTableControl1", BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( form.pricePanel );
         FlowListView view = (FlowListView)tabs.GetType().GetField( "m_PriceVolumeView", BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( tabs );
         Assert.Equal( new string[] { "10.02 100 20.00", "10.01 400 80.00" },
            view.DataSource.Cast<Zalrilia.Apis.Data.Analyze.PriceVolumeRate>().Select( r => r.Price + " " + r.Volume + " " + r.Rate.ToString( "f2" ) ) );
      }

      [Fact]
      public void ThePEIsThePriceOverTheYearEps()
      {
         GoodsDetailForm form = OpenFromList( "00700" );
         QuoteGoods goods = form.Goods;
         TextTableView card = Table( form.hkPriceCard, "textTableView1" );
         // 市盈率: the last price over the YearEps (20.49) of the financial list
         Assert.True( QuoteListTests.WaitFor( delegate { return goods.Last != 0 && card.Rows[18].Cells[1].Text == PriceSources.PriceRateFormat( goods.Last / 20.49m, goods, false ); } ) );
      }

      [Fact]
      public void ATickFromAnotherThreadChangesTheControlsOnTheUIThreadOnly()
      {
         QuoteGoods goods = new QuoteGoods( "81", "00700", QuoteCategory.Stock );
         goods.Name = "腾讯控股";
         goods.Time = DateTime.Now;
         goods.Preclose = 378m;
         goods.Last = 380m;
         goods.Bid = 379.8m;
         BrokerOrderRank bid;
         BrokerOrderRank ask;
         string id;
         // One broker per side; the bid rank goes to the goods now, and the ask rank is kept for a
         // later swap.
         GoodsDetailForm.ReadBrokers( System.Text.Encoding.ASCII.GetBytes( "tQ700\0\u0001\u00011011\0\u0001\u00011027\0" ), out id, out bid, out ask );
         goods.BidBroker = bid;
         HKPriceCard card = new HKPriceCard();
         HKPriceBoard board = new HKPriceBoard();
         PriceCard priceCard = new PriceCard();
         PriceBrokerOrder brokers = new PriceBrokerOrder();
         PriceChangeView changes = new PriceChangeView();
         using ( Form form = new Form() )
         {
            form.Controls.AddRange( new Control[] { card, board, priceCard, brokers, changes } );
            form.Show();
            card.Goods = goods;
            board.Goods = goods;
            priceCard.Goods = goods;
            brokers.Goods = goods;
            changes.Goods = goods;
            changes.DataSource = new List<GoodsChangeDetail> { new GoodsChangeDetail(), new GoodsChangeDetail() };
            // The tick is built first, and then Last and Bid change, so each panel's next update
            // must show values that differ from what it shows now.
            UpdateTikQuoteEventArgs tick = new UpdateTikQuoteEventArgs( goods, null, new GoodsChangeDetail() );
            goods.Last = 381m;
            goods.Bid = 380.2m;
            AssertShownOnTheUIThread( delegate { card.UpdatePriceCardTik( tick ); }, delegate { return Table( card, "textTableView1" ).Rows[0].Cells[1].Text; } );
            AssertShownOnTheUIThread( delegate { board.UpdateTik( tick ); }, delegate { return Table( board, "textTableView1" ).Rows[0].Cells[0].Text; } );
            AssertShownOnTheUIThread( delegate { priceCard.UpdateTik( tick ); }, delegate { return Table( priceCard, "textTableView1" ).Rows[12].Cells[1].Text; } );
            // Replacing BidBroker with the ask rank changes the first broker row, so the broker
            // panel also has something new to show.
            goods.BidBroker = ask;
            AssertShownOnTheUIThread( delegate { brokers.UpdateTik( tick ); }, delegate { return Table( brokers, "textTableView1" ).Rows[0].Cells[0].Text; } );
            // The change view has two rows, so an update is expected to move SelectedIndex.
            AssertShownOnTheUIThread( delegate { changes.UpdateTik( tick ); }, delegate { return changes.SelectedIndex.ToString(); } );
         }
      }

      [Fact]
      public void TheBoardShowsTheBookShareOfEachGoodsEvenWithOneSideEmpty()
      {
         QuoteGoods first = new QuoteGoods( "81", "00700", QuoteCategory.Stock );
         first.Time = DateTime.Now;
         first.BidVolume = 300;
         first.AskVolume = 100;
         QuoteGoods second = new QuoteGoods( "81", "00005", QuoteCategory.Stock );
         second.Time = DateTime.Now;
         second.BidVolume = 200;
         HKPriceBoard board = new HKPriceBoard();
         TextTableView table = Table( board, "textTableView1" );
         board.Goods = first;
         // 300 bid against 100 ask gives a bid share of 300 / 400 = 75%. For the second goods the
         // ask is 0, which gives 100% and 0% with no division by zero.
         Assert.Equal( PriceSources.PriceRateFormat( 75.0m, first, true ), table.Rows[1].Cells[0].Text );
         board.Goods = second;
         Assert.Equal( PriceSources.PriceRateFormat( 100.0m, second, true ), table.Rows[1].Cells[0].Text );
         Assert.Equal( PriceSources.PriceRateFormat( 0.0m, second, true ), table.Rows[1].Cells[1].Text );
      }

      [Fact]
      public void TheValuesOfAGoodsOfAnotherCategoryKeepNoFiguresOfTheLast()
      {
         QuoteGoods gem = new QuoteGoods( "81", "08001", QuoteCategory.GP2 );
         gem.Time = DateTime.Now;
         gem.Preclose = 10m;
         gem.FreeCashFlow = 1234m;
         gem.LastDps = 0.5m;
         gem.MinimumFluctuation = 0.01m;
         PriceGoodsValue values = new PriceGoodsValue();
         TextTableView table = Table( values, "textTableView1" );
         values.Goods = gem;
         // Row 8 is filled for the GP2 goods, so the check below that it is empty shows a real
         // reset.
         Assert.NotEqual( string.Empty, table.Rows[8].Cells[1].Text );
         values.Goods = new QuoteGoods( "17", "600000", QuoteCategory.Stock );
         // After switching to a goods of another category, these rows must be empty rather than
         // keep the GP2 goods' figures.
         foreach ( int row in new int[] { 1, 8, 9, 11, 12, 13, 14, 17 } )
         {
            Assert.Equal( string.Empty, table.Rows[row].Cells[1].Text );
         }
      }

      [Fact]
      public void ClearedRelatedGoodsAreShownAgainForTheSameGoods()
      {
         QuoteGoods goods = QuoteCategoryManager.FindGoods( "81", "00700" );
         HKRelevanceGoods related = new HKRelevanceGoods();
         using ( Form form = new Form() )
         {
            form.ClientSize = new System.Drawing.Size( 500, 200 );
            related.Dock = DockStyle.Fill;
            form.Controls.Add( related );
            form.Show();
            related.Goods = goods;
            Assert.NotNull( FindButton( related, "13579" ) );
            // Clearing the goods must also remove the buttons, and setting the same goods again
            // must rebuild them rather than treat it as unchanged.
            related.Goods = null;
            Assert.Null( related.Goods );
            Assert.Null( FindButton( related, "13579" ) );
            related.Goods = goods;
            Assert.NotNull( FindButton( related, "13579" ) );
         }
      }

      [Fact]
      public void TheRelatedGoodsMenuOfFuturesFindsTheirStocksAndOtherExchanges()
      {
         // The goods cache is shared by all tests, so every added row is recorded and removed in
         // the finally block.
         DataTable table = Caches.MemoryData[MemoryCacheType.Goods];
         List<DataRow> added = new List<DataRow>();
         try
         {
            // a stock and a commodity futures of the futures codes 5 and 7; sort 32 and 33 goods
            // on another exchange
            foreach ( object[] row in new object[][] { new object[] { "75", "S1", 1, 5, "05" }, new object[] { "75", "F1", 21, 7, "" }, new object[] { "76", "G1", 32, 0, "" }, new object[] { "76", "H1", 33, 0, "" } } )
            {
               DataRow goods = table.NewRow();
               goods["Exchange"] = row[0];
               goods["SecCode"] = row[1];
               goods["Sort"] = row[2];
               goods["Sort2"] = row[3];
               goods["RelateCode"] = row[4];
               table.Rows.Add( goods );
               added.Add( goods );
            }
            QuoteGoods futures = new QuoteGoods( "75", "X1", QuoteCategory.Futures );
            futures.Sort = (GoodsType)33;
            futures.Sort2 = 5;
            futures.RelevanceCode = "05,07";
            // With Sort2 5 and RelevanceCode "05,07", the commodity futures expression has to pick
            // F1 (Sort 21, Sort2 7) and none of the other added rows.
            RelevanceExpress commodity = QuoteRelevanceExpress.GetRelevanceExpress( futures ).Single( e => e.Name == "关联商品期货" );
            Assert.Equal( new string[] { "F1" }, Caches.Select( MemoryCacheType.Goods, commodity.Expression ).Select( r => (string)r["SecCode"] ) );
            // The related stocks expression must reach S1, whose RelateCode is "05".
            Assert.Contains( QuoteRelevanceExpress.GetRelevanceExpress( futures ), e => e.Name == "关联证券" && Caches.Select( MemoryCacheType.Goods, e.Expression ).Any( r => (string)r["SecCode"] == "S1" ) );
            futures.Sort = (GoodsType)32;
            // For sort 32 the expression looks for the same sort on every other exchange.
            Assert.Contains( QuoteRelevanceExpress.GetRelevanceExpress( futures ), e => e.Expression == "Sort='32' And Exchange<>'75'" );
         }
         finally
         {
            added.ForEach( table.Rows.Remove );
         }
      }

      private GoodsDetailForm OpenFromList( string code )
      {
         // Opens the HK plate list, shows it in the main window, and then scans row handles from 0
         // until the wanted code is found.
         QuoteGrid grid = QuoteListManager.OpenQuoteListByPlateName( "港股" ).quoteGrid1.Grid;
         m_Main.ShowQuoteList( (QuoteListForm)grid.FindForm() );
         int handle = 0;
         while ( ( (QuoteGoods)grid.GetRow( handle ) ).GoodsCode != code )
         {
            handle++;
         }
         grid.FocusedRowHandle = handle;
         // Calls the grid's private KeyPress handler with Enter on the focused row, which opens
         // the detail window as a key press would.
         typeof( QuoteGrid ).GetMethod( "gridView1_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( grid, new object[] { null, new KeyPressEventArgs( '\r' ) } );
         // Single fails if no detail window, or more than one, is open for the code.
         return Application.OpenForms.OfType<GoodsDetailForm>().Single( f => f.Goods.GoodsCode == code );
      }

      /// <summary>
      /// Runs the tick on another thread: what the control shows changes only once this (its UI)
      /// thread takes its messages again.
      /// </summary>
      private static void AssertShownOnTheUIThread( ThreadStart tick, Func<string> shown )
      {
         string before = shown();
         Thread worker = new Thread( tick );
         worker.IsBackground = true;
         worker.Start();
         // A worker in WaitSleepJoin is blocked, here waiting for this thread; the test fails if
         // it neither blocks nor ends within 5000 ms.
         Assert.True( SpinWait.SpinUntil( delegate { return !worker.IsAlive || ( worker.ThreadState & ThreadState.WaitSleepJoin ) != 0; }, 5000 ) );
         // While this thread sleeps it handles no messages, so the control must still show the old
         // text.
         Thread.Sleep( 200 );
         Assert.Equal( before, shown() );
         // The worker can end only once the update has run on this thread, so after it ends the
         // shown text must have changed.
         Assert.True( QuoteListTests.WaitFor( delegate { return !worker.IsAlive; } ) );
         Assert.NotEqual( before, shown() );
      }

      private static string Level( QuoteGoods goods, Zalrilia.Apis.Quote.PriceLevel level )
      {
         // Volume formatted for the goods, a space, and the order count padded to three
         // characters; for example, 7 orders gives "  7".
         return PriceSources.VolumeFormat( level.Volume, goods ) + " " + level.Order.ToString().PadLeft( 3 );
      }

      /// <summary>Per tier its separator ("-ns|rank") and brokers ("code|abbreviation").</summary>
      private static List<string> Ranks( BrokerOrderRank rank, char sign )
      {
         List<string> rows = new List<string>();
         for ( int i = 0; i < rank.RankCount; i++ )
         {
            // Tier 0 uses the key ""; tier i uses sign + i + "s", so for bids tier 2 is "-2s".
            string key = i == 0 ? "" : sign + i.ToString() + "s";
            if ( i > 0 )
            {
               rows.Add( key + "|rank" );
            }
            foreach ( Broker broker in rank[key] )
            {
               rows.Add( broker.Code + "|" + broker.Abbreviation );
            }
         }
         return rows;
      }

      private static List<string> Shown( TextTableView table )
      {
         List<string> rows = new List<string>();
         foreach ( TextTableViewRow row in table.Rows )
         {
            // Rows with zero height are hidden, so only rows that are actually displayed are
            // returned.
            if ( row.Height > 0 )
            {
               rows.Add( row.Cells[0].Text + "|" + row.Cells[1].Text );
            }
         }
         return rows;
      }

      private static TextTableView Table( Control control, string field )
      {
         // GetField returns null for an unknown name, so a renamed field makes this throw rather
         // than return an empty table.
         return (TextTableView)control.GetType().GetField( field, BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( control );
      }

      private static Button FindButton( Control parent, string text )
      {
         Button found = null;
         foreach ( Control control in parent.Controls )
         {
            // A depth-first search: once a button is found it is kept, so the first match in
            // control order wins.
            found = found ?? ( control is Button && control.Text == text ? (Button)control : FindButton( control, text ) );
         }
         return found;
      }
   }
}
