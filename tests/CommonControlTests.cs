using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.CommonControl.Quote;
using Zalrilia.Apis.Data;

namespace Zalrilia.Tests
{
   // Caches and QuoteCategoryManager are static and the main window's goods data (QuoteListTests)
   // fills them too: not at the same time.
   [Collection( "LinkerManager" )]
   public class CommonControlTests
   {
      // The goods and financial tables as the cache loader keeps them: 002's columns, keyed on
      // (Exchange, SecCode) / (ExchangeCode, GoodsCode) so that Caches.Find works.
      private static void LoadCaches()
      {
         DataTable goods = new DataTable();
         goods.Columns.AddRange( Caches.InitGoodsColumn() );
         goods.PrimaryKey = new DataColumn[] { goods.Columns["Exchange"], goods.Columns["SecCode"] };
         goods.Rows.Add( "18", "600000", "SPDB" );
         for ( int i = 1; i <= 10; i++ )
         {
            DataRow row = goods.Rows.Add( "81", i.ToString( "00000" ), "Name" + i );
            row["Sort"] = (int)GoodsType.HKStock;
            row["LotSize"] = 100 * i;
            row["MiniFluct"] = 0.05;
            row["DecimalPlace"] = 3;
            row["ListingDate"] = 36524;
         }
         Caches.Add( MemoryCacheType.Goods, goods );

         DataTable financial = new DataTable();
         financial.Columns.AddRange( Caches.InitFinancialColumn() );
         financial.PrimaryKey = new DataColumn[] { financial.Columns["ExchangeCode"], financial.Columns["GoodsCode"] };
         DataRow fin = financial.Rows.Add( "81", "00005", 1.5 );
         fin["FinancialState"] = (int)FinancialState.Annual;
         Caches.Add( MemoryCacheType.StockAddition, financial );

         // The category heads name the sort codes of each category (HK stock 11 -> Stock).
         if ( QuoteCategoryManager.Default.Find( QuoteCategory.Stock ) == null )
         {
            QuoteCategoryManager.Default.Add( new QuoteCategoryHead( QuoteCategory.Stock, "11", "1" ), new System.Collections.ObjectModel.Collection<QuoteCategoryDetail>() );
         }
      }

      [Fact]
      public void GoodsCacheSelectsByFilterAndSortAndFindsByExchangeAndCode()
      {
         LoadCaches();

         // The filter in the form LinkerManager builds FirstOpenExpression in.
         DataRow[] rows = Caches.Select( MemoryCacheType.Goods, "(Exchange='81' And Sort='11') ", "SecCode desc" );
         Assert.Equal( 10, rows.Length );
         Assert.Equal( "00010", rows[0]["SecCode"] );
         Assert.Equal( "00001", rows[9]["SecCode"] );

         Assert.Equal( "Name5", Caches.Find( MemoryCacheType.Goods, "81", "00005" )["Name"] );
         Assert.Equal( "SPDB", Caches.Find( MemoryCacheType.Goods, "18", "600000" )["Name"] );
         Assert.Null( Caches.Find( MemoryCacheType.Goods, "18", "00005" ) );
      }

      [Fact]
      public void FindGoodsBuildsTheGoodsFromItsCacheRowsWithCategoryAndFinancialData()
      {
         LoadCaches();

         QuoteGoods goods = QuoteCategoryManager.FindGoods( "81", "00005" );
         Assert.Equal( QuoteCategory.Stock, goods.Category );
         Assert.Equal( "Name5", goods.Name );
         Assert.Equal( 500, goods.LotSize );
         Assert.Equal( 0.05m, goods.MinimumFluctuation );
         Assert.Equal( 3, goods.DecimalPlaces );
         Assert.Equal( new DateTime( 2000, 1, 1 ), goods.ListingDate );
         Assert.Equal( 1.5m, goods.Eps );
         Assert.Equal( FinancialState.Annual, goods.FinancialState );
         Assert.Null( QuoteCategoryManager.FindGoods( "81", "09999" ) );
      }

      [Fact]
      public void QuoteServersAreAllowedOnlyWhenAnHqEntryNamesTheirTypeInItsThirdField()
      {
         // exchange_sort_servertype_firstopen_x, as the logon reply's Hq field.
         PremissionHelper.QuotePremission = "81_11_1_1_0,17_5_2_0_0,81_7_x_0_0";

         Assert.True( PremissionHelper.ValidateServerType( new ServerInfo( ServerType.HKQuote, "127.0.0.1", 9000, ServerLevel.Basal ) ) );
         Assert.True( PremissionHelper.ValidateServerType( new ServerInfo( ServerType.DomesticQuote, "127.0.0.1", 9001, ServerLevel.Basal ) ) );
         Assert.False( PremissionHelper.ValidateServerType( new ServerInfo( ServerType.DelayHKQuote, "127.0.0.1", 9002, ServerLevel.Basal ) ) );
         Assert.False( PremissionHelper.ValidateServerType( new ServerInfo( ServerType.DomesticStock, "127.0.0.1", 9003, ServerLevel.Basal ) ) );
      }

      [Fact]
      public void HKTickSizeFollowsThePriceBands()
      {
         Assert.Equal( "0.001", HKPriceCard.GetMinQPrice( 0.2 ) );
         Assert.Equal( "0.010", HKPriceCard.GetMinQPrice( 9.99 ) );
         Assert.Equal( "0.020", HKPriceCard.GetMinQPrice( 10 ) );
         Assert.Equal( "0.200", HKPriceCard.GetMinQPrice( 388.4 ) );
         Assert.Equal( "5.000", HKPriceCard.GetMinQPrice( 5000 ) );
         Assert.Equal( "0", HKPriceCard.GetMinQPrice( 9995 ) );
      }

      [Fact]
      public void QuoteGridPagesThroughMoreGoodsThanAPageHolds()
      {
         LoadCaches();
         using ( Form form = new Form() )
         {
            QuoteGrid grid = new QuoteGrid();
            grid.Dock = DockStyle.Fill;
            form.ClientSize = new Size( 400, 100 );
            form.Controls.Add( grid );
            form.Show();
            Application.DoEvents();
            int n = grid.VisibleRowCount;
            Assert.InRange( n, 1, 5 );

            // Exactly two pages of goods.
            DataRow[] all = Caches.Select( MemoryCacheType.Goods, "Exchange='81'", "SecCode asc" );
            DataRow[] rows = new DataRow[2 * n];
            Array.Copy( all, rows, rows.Length );
            grid.GoodsRows = rows;
            AssertPage( grid, rows, 0, n );

            grid.MoveNextPage();
            AssertPage( grid, rows, n, n );
            // Paging on from the last page wraps round to the first.
            grid.MoveNextPage();
            AssertPage( grid, rows, 0, n );

            grid.MoveLast();
            AssertPage( grid, rows, n, n );
            Assert.Equal( n - 1, grid.FocusedRowHandle );

            grid.MoveFirst();
            AssertPage( grid, rows, 0, n );
            Assert.Equal( 0, grid.FocusedRowHandle );
         }
      }

      private static void AssertPage( QuoteGrid grid, DataRow[] rows, int top, int count )
      {
         Assert.Equal( top, grid.TopRowIndex );
         Assert.Equal( count, grid.VisibleGoods.Count );
         Assert.Equal( (string)rows[top]["SecCode"], grid.VisibleGoods[0].GoodsCode );
      }
   }
}
