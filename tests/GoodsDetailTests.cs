using System;
using System.Collections.Generic;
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
      private readonly MainForm m_Main;

      public GoodsDetailTests()
      {
         m_Main = QuoteListTests.ShowMainWindow();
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
         Assert.True( QuoteListTests.WaitFor( delegate { return goods.Time != DateTime.MinValue; } ) );
         long volume = goods.TotalVolume;
         Assert.True( QuoteListTests.WaitFor( delegate { return goods.TotalVolume > volume; } ) );
         TextTableView board = Table( form.hkPriceBoard, "textTableView1" );
         for ( int level = 0; level < 5; level++ )
         {
            Assert.Equal( Level( goods, goods.BidList[level] ), board.Rows[2 + level].Cells[0].Text );
            Assert.Equal( Level( goods, goods.AskList[level] ), board.Rows[2 + level].Cells[1].Text );
         }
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
         Assert.Equal( new string[] { "1011|甲银证券", "-1s|rank", "9|" }, Ranks( bid, '-' ).ToArray() );
         Assert.Equal( new string[] { "1027|乙证券" }, Ranks( ask, '+' ).ToArray() );
      }

      [Fact]
      public void ARelatedGoodsClickedIsShownWithItsWarrantData()
      {
         GoodsDetailForm form = OpenFromList( "00700" );
         Assert.True( QuoteListTests.WaitFor( delegate { return form.Goods.BidBroker != null; } ) );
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
         foreach ( decimal[] trade in new decimal[][] { new[] { 10.01m, 300 }, new[] { 10.02m, 100 }, new[] { 10.01m, 100 } } )
         {
            TikQuote tik = new TikQuote( new Goods( "17", "999999" ) );
            tik.Add( Zalrilia.Quote.QuoteTikPart.Last, trade[0] );
            tik.Add( Zalrilia.Quote.QuoteTikPart.Volume, (int)trade[1] );
            QuoteFeed.Apply( tik );
         }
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

      private GoodsDetailForm OpenFromList( string code )
      {
         QuoteGrid grid = QuoteListManager.OpenQuoteListByPlateName( "港股" ).quoteGrid1.Grid;
         m_Main.ShowQuoteList( (QuoteListForm)grid.FindForm() );
         int handle = 0;
         while ( ( (QuoteGoods)grid.GetRow( handle ) ).GoodsCode != code )
         {
            handle++;
         }
         grid.FocusedRowHandle = handle;
         typeof( QuoteGrid ).GetMethod( "gridView1_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( grid, new object[] { null, new KeyPressEventArgs( '\r' ) } );
         return Application.OpenForms.OfType<GoodsDetailForm>().Single( f => f.Goods.GoodsCode == code );
      }

      private static string Level( QuoteGoods goods, Zalrilia.Apis.Quote.PriceLevel level )
      {
         return PriceSources.VolumeFormat( level.Volume, goods ) + " " + level.Order.ToString().PadLeft( 3 );
      }

      /// <summary>Per tier its separator ("-ns|rank") and brokers ("code|abbreviation").</summary>
      private static List<string> Ranks( BrokerOrderRank rank, char sign )
      {
         List<string> rows = new List<string>();
         for ( int i = 0; i < rank.RankCount; i++ )
         {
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
            if ( row.Height > 0 )
            {
               rows.Add( row.Cells[0].Text + "|" + row.Cells[1].Text );
            }
         }
         return rows;
      }

      private static TextTableView Table( Control control, string field )
      {
         return (TextTableView)control.GetType().GetField( field, BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( control );
      }

      private static Button FindButton( Control parent, string text )
      {
         Button found = null;
         foreach ( Control control in parent.Controls )
         {
            found = found ?? ( control is Button && control.Text == text ? (Button)control : FindButton( control, text ) );
         }
         return found;
      }
   }
}
