/*
 * Tests the shared controls of Zalrilia.Apis.CommonControl: the goods and financial caches and
 * FindGoods built on them, quote-right parsing in PremissionHelper, the HK tick-size bands,
 * QuoteGrid paging and column visibility, style equality, category selection, the nominal group
 * config file, the user menu file and the HKWarrant data file. Several tests write to static state
 * such as Caches, QuoteCategoryManager, GroupConfigManager and PremissionHelper. Those that add
 * categories or configs take them out again in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Threading;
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
      // The goods and financial tables as the cache loader keeps them: the columns of Zalrilia.Apis.CommonControl's Caches, keyed on
      // (Exchange, SecCode) / (ExchangeCode, GoodsCode) so that Caches.Find works.
      private static void LoadCaches()
      {
         // The key is (Exchange, SecCode), so a row is found only when both parts match.
         DataTable goods = new DataTable();
         goods.Columns.AddRange( Caches.InitGoodsColumn() );
         goods.PrimaryKey = new DataColumn[] { goods.Columns["Exchange"], goods.Columns["SecCode"] };
         // One Shenzhen row, given no Sort or other fields. It tells the exchanges apart in the
         // filter and in Find.
         goods.Rows.Add( "18", "600000", "SPDB" );
         // Ten HK rows with codes 00001 to 00010. LotSize is 100 times the number, so 00005 has a
         // lot of 500.
         for ( int i = 1; i <= 10; i++ )
         {
            DataRow row = goods.Rows.Add( "81", i.ToString( "00000" ), "Name" + i );
            row["Sort"] = (int)GoodsType.HKStock;
            row["LotSize"] = 100 * i;
            row["MiniFluct"] = 0.05;
            row["DecimalPlace"] = 3;
            // FindGoods is expected to turn this value into the listing date 1 January 2000.
            row["ListingDate"] = 36524;
         }
         Caches.Add( MemoryCacheType.Goods, goods );

         DataTable financial = new DataTable();
         financial.Columns.AddRange( Caches.InitFinancialColumn() );
         financial.PrimaryKey = new DataColumn[] { financial.Columns["ExchangeCode"], financial.Columns["GoodsCode"] };
         // Only 81 00005 has a financial row. Its third value, 1.5, comes back as the goods' Eps.
         DataRow fin = financial.Rows.Add( "81", "00005", 1.5 );
         fin["FinancialState"] = (int)FinancialState.Annual;
         Caches.Add( MemoryCacheType.StockAddition, financial );

         // The category heads name the sort codes of each category (HK stock 11 -> Stock).
         if ( QuoteCategoryManager.Default.Find( QuoteCategory.Stock ) == null )
         {
            // Added only when missing, because QuoteCategoryManager.Default is static and keeps
            // the head from any earlier call.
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
         // Code 00005 exists only under exchange 81, so looking it up under 18 gives null.
         Assert.Null( Caches.Find( MemoryCacheType.Goods, "18", "00005" ) );
      }

      [Fact]
      public void FindGoodsBuildsTheGoodsFromItsCacheRowsWithCategoryAndFinancialData()
      {
         LoadCaches();

         // The category comes from the head that names sort 11 as Stock. Name, lot size, tick,
         // decimals and listing date come from the goods row, and Eps and FinancialState from the
         // financial row.
         QuoteGoods goods = QuoteCategoryManager.FindGoods( "81", "00005" );
         Assert.Equal( QuoteCategory.Stock, goods.Category );
         Assert.Equal( "Name5", goods.Name );
         Assert.Equal( 500, goods.LotSize );
         Assert.Equal( 0.05m, goods.MinimumFluctuation );
         Assert.Equal( 3, goods.DecimalPlaces );
         Assert.Equal( new DateTime( 2000, 1, 1 ), goods.ListingDate );
         Assert.Equal( 1.5m, goods.Eps );
         Assert.Equal( FinancialState.Annual, goods.FinancialState );
         // A code with no cache row gives null rather than an empty goods.
         Assert.Null( QuoteCategoryManager.FindGoods( "81", "09999" ) );
      }

      [Fact]
      public void QuoteServersAreAllowedOnlyWhenAnHqEntryNamesTheirTypeInItsThirdField()
      {
         // exchange_sort_servertype_firstopen_x, as the logon reply's Hq field.
         PremissionHelper.QuotePremission = "81_11_1_1_0,17_5_2_0_0,81_7_x_0_0";

         // The test expects the third fields 1 and 2 to admit HKQuote and DomesticQuote. No field
         // admits DelayHKQuote or DomesticStock, and the "x" entry admits no type.
         Assert.True( PremissionHelper.ValidateServerType( new ServerInfo( ServerType.HKQuote, "127.0.0.1", 9000, ServerLevel.Basal ) ) );
         Assert.True( PremissionHelper.ValidateServerType( new ServerInfo( ServerType.DomesticQuote, "127.0.0.1", 9001, ServerLevel.Basal ) ) );
         Assert.False( PremissionHelper.ValidateServerType( new ServerInfo( ServerType.DelayHKQuote, "127.0.0.1", 9002, ServerLevel.Basal ) ) );
         Assert.False( PremissionHelper.ValidateServerType( new ServerInfo( ServerType.DomesticStock, "127.0.0.1", 9003, ServerLevel.Basal ) ) );
      }

      [Fact]
      public void HKTickSizeFollowsThePriceBands()
      {
         // Each band gives its tick with three decimals. The band changes at 10: 9.99 gives 0.010
         // and 10 gives 0.020. Above the top band, 9995 gives "0".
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
            // Lets the form lay out, so VisibleRowCount reflects the 100-pixel-high client area.
            Application.DoEvents();
            int n = grid.VisibleRowCount;
            // At most 5 rows fit, so the 2 * n rows taken below never exceed the ten HK goods. For
            // example, n = 3 gives 6 rows and pages starting at 0 and 3.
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
            // On the last page the focus is expected to be n - 1, not 2n - 1.
            Assert.Equal( n - 1, grid.FocusedRowHandle );

            grid.MoveFirst();
            AssertPage( grid, rows, 0, n );
            Assert.Equal( 0, grid.FocusedRowHandle );
         }
      }

      [Fact]
      public void StylesWithAndWithoutAFontDifferAndServerPremissionListsEachMarketOnce()
      {
         AppearanceStyle plain = new AppearanceStyle();
         AppearanceStyle withFont = (AppearanceStyle)plain.Clone();
         withFont.Font = SystemFonts.DefaultFont;
         // The style without a font and the one with a font differ when compared from either side,
         // while a clone of the style with a font equals it.
         Assert.False( plain.Equals( withFont ) );
         Assert.False( withFont.Equals( plain ) );
         Assert.True( withFont.Equals( withFont.Clone() ) );

         // Two quote rights on the same market (the first entry's market repeated).
         PremissionHelper.QuotePremission = "81_11_1_1_0,81_11_2_0_0,17_5_2_0_0";
         // ServerPremission keeps the first two fields (exchange and sort) of each entry. A
         // repeated pair is listed once, in order of first appearance.
         Assert.Equal( "81_11,17_5", PremissionHelper.ServerPremission );
      }

      [Fact]
      public void ColumnsOfFieldsHiddenInTheCategoryAreHidden()
      {
         // Two categories that exist only for this test. CurrentSource gets their heads and
         // details, and the finally block removes them again.
         QuoteCategory hidden = (QuoteCategory)97, shown = (QuoteCategory)98;
         QuoteCategoryHead hiddenHead = new QuoteCategoryHead( hidden, string.Empty, "1" );
         QuoteCategoryHead shownHead = new QuoteCategoryHead( shown, string.Empty, "1" );
         QuoteCategoryManager.CurrentSource.Add( hiddenHead, new Collection<QuoteCategoryDetail>( new QuoteCategoryDetail[] {
            new QuoteCategoryDetail( "Name", 75, true ), new QuoteCategoryDetail( "Last", 75, false ) } ) );
         QuoteCategoryManager.CurrentSource.Add( shownHead, new Collection<QuoteCategoryDetail>( new QuoteCategoryDetail[] {
            new QuoteCategoryDetail( "Name", 75, true ), new QuoteCategoryDetail( "Last", 75, true ) } ) );
         try
         {
            using ( QuoteGrid grid = new QuoteGrid() )
            {
               // A new column, then a column kept from a category that shows it.
               PriceSources.CreateField( grid.Columns, hidden );
               Assert.True( grid.Columns.ColumnByFieldName( "Name" ).Visible );
               Assert.False( grid.Columns.ColumnByFieldName( "Last" ).Visible );
               PriceSources.CreateField( grid.Columns, shown );
               Assert.True( grid.Columns.ColumnByFieldName( "Last" ).Visible );
               // Visibility is applied again on every CreateField call. Going back to the hidden
               // category hides the Last column that the shown category had made visible.
               PriceSources.CreateField( grid.Columns, hidden );
               Assert.False( grid.Columns.ColumnByFieldName( "Last" ).Visible );
            }
         }
         finally
         {
            QuoteCategoryManager.CurrentSource.Remove( hiddenHead );
            QuoteCategoryManager.CurrentSource.Remove( shownHead );
         }
      }

      [Fact]
      public void GoodsOfFuturesAndWarrantsTogetherAreOfTheBasicCategory()
      {
         LoadCaches();
         // As PriceSources.config: goods type 21 is a futures (7), 7 a warrant (10).
         List<QuoteCategoryHead> added = new List<QuoteCategoryHead>();
         // Each head is added only if missing and is listed in added, so the finally block removes
         // just the heads this test added.
         if ( QuoteCategoryManager.Default.Find( QuoteCategory.Futures ) == null )
         {
            added.Add( new QuoteCategoryHead( QuoteCategory.Futures, "21", "1" ) );
         }
         if ( QuoteCategoryManager.Default.Find( QuoteCategory.Warrants ) == null )
         {
            added.Add( new QuoteCategoryHead( QuoteCategory.Warrants, "7", "1" ) );
         }
         foreach ( QuoteCategoryHead head in added )
         {
            QuoteCategoryManager.Default.Add( head, new Collection<QuoteCategoryDetail>() );
         }
         try
         {
            Assert.Equal( QuoteCategory.Futures, QuoteCategoryManager.SelectGoods( "Sort='21'" ).QuoteCategory );
            // A filter whose goods fall under two categories gives Basic instead of either one.
            Assert.Equal( QuoteCategory.Basic, QuoteCategoryManager.SelectGoods( "Sort='21' Or Sort='7'" ).QuoteCategory );
         }
         finally
         {
            foreach ( QuoteCategoryHead head in added )
            {
               QuoteCategoryManager.Default.Remove( head );
            }
         }
      }

      [Fact]
      public void GoodsGroupFileSetsTheCyclesOfItsExchangeOnlyUnderTheLockAndIsNotHeldOpen()
      {
         string file = Path.GetTempFileName();
         string fileName = GroupConfigManager.NominalGroupFileName;
         Dictionary<string, CycleType> cycles = new Dictionary<string, CycleType>();
         List<string> added = new List<string>();
         // Saves every config's cycle and adds the Shenzhen (18, type 5) and HK (81, type 18)
         // configs if missing. Both are set to Day so that any change the file makes can be seen.
         lock ( GroupConfigManager.SyncRoot )
         {
            foreach ( GoodsGroupConfig config in GroupConfigManager.Configs )
            {
               cycles.Add( config.Id, config.DefaultCycle );
            }
            foreach ( GoodsGroupConfig config in new GoodsGroupConfig[] { new GoodsGroupConfig( "18", (GoodsType)5 ), new GoodsGroupConfig( "81", (GoodsType)18 ) } )
            {
               if ( !GroupConfigManager.Configs.Contains( config.Id ) )
               {
                  GroupConfigManager.Configs.Add( config );
                  added.Add( config.Id );
               }
               GroupConfigManager.Configs[config.Id].DefaultCycle = CycleType.Day;
            }
         }
         // Config ids are the exchange and the goods type joined by a space.
         GoodsGroupConfig shenzhen = GroupConfigManager.Configs["18 5"];
         try
         {
            // Exchange 18 (Shenzhen), not the HK goods type 18 of exchange 81.
            File.WriteAllText( file, "<configuration><Exchange Exchange=\"18\"><Quote Cycle=\"1\" /></Exchange></configuration>" );
            GroupConfigManager.InitNominalGroupConfig( file );
            // Cycle 1 under Exchange 18 becomes MinuteTk for the Shenzhen config, while the HK
            // config of goods type 18 keeps Day.
            Assert.Equal( CycleType.MinuteTk, shenzhen.DefaultCycle );
            Assert.Equal( CycleType.Day, GroupConfigManager.Configs["81 18"].DefaultCycle );

            // The file read is closed: it can be written again at once.
            File.WriteAllText( file, "<configuration><All><Quote Cycle=\"2\" /></All></configuration>" );
            // All sets the cycles under SyncRoot, as the other users of the configs lock it.
            Thread reader = new Thread( delegate() { GroupConfigManager.InitNominalGroupConfig( file ); } );
            // While the test holds SyncRoot the reader must wait: it is still running after 500 ms
            // and the cycle is unchanged. Once the lock is released it finishes, and Cycle 2 under
            // All gives KLine.
            lock ( GroupConfigManager.SyncRoot )
            {
               reader.Start();
               Assert.False( reader.Join( 500 ) );
               Assert.Equal( CycleType.MinuteTk, shenzhen.DefaultCycle );
            }
            Assert.True( reader.Join( 10000 ) );
            Assert.Equal( CycleType.KLine, shenzhen.DefaultCycle );
         }
         finally
         {
            // Puts back the group file name and, under SyncRoot, removes the added configs and
            // restores every saved cycle, so later tests see the static configs as they were.
            GroupConfigManager.NominalGroupFileName = fileName;
            lock ( GroupConfigManager.SyncRoot )
            {
               foreach ( string id in added )
               {
                  GroupConfigManager.Configs.Remove( id );
               }
               foreach ( KeyValuePair<string, CycleType> cycle in cycles )
               {
                  GroupConfigManager.Configs[cycle.Key].DefaultCycle = cycle.Value;
               }
            }
            File.Delete( file );
         }
      }

      [Fact]
      public void UserMenuSkipsCommentsBetweenItsItems()
      {
         string file = Path.GetTempFileName();
         try
         {
            // A comment sits before each nested item. The test expects exactly one item at each
            // level, so comments are not read as menu items.
            File.WriteAllText( file, "<configuration><MenuItem Action=\"\" Name=\"系统\" IsVisible=\"true\" Icon=\"\">"
               + "<!-- 行情 --><MenuItem Action=\"\" Name=\"行情\" IsVisible=\"true\" Icon=\"\">"
               + "<!-- 列表 --><MenuItem Action=\"QuoteList\" Name=\"行情报价\" IsVisible=\"true\" Icon=\"\" />"
               + "</MenuItem></MenuItem></configuration>" );
            UserCustomConfig config = new UserCustomConfig();
            config.ReadMenuExtentFile( file );
            Assert.Single( config.UserCustomMenu );
            UserCustomMenuDate quote = Assert.Single( config.UserCustomMenu[0].lstSubCateMenuData );
            Assert.Equal( "行情", quote.Name );
            Assert.Equal( "QuoteList", Assert.Single( quote.lstSubCateMenuData ).Action );
         }
         finally
         {
            File.Delete( file );
         }
      }

      [Fact]
      public void DataFileIsReadWhileAnotherProgramReadsIt()
      {
         // A read-only file opens for writing anyway for root, as the tests run here; a file that
         // another program has open for reading only refuses a writer too.
         bool folder = Directory.Exists( "Data" );
         string path = Path.Combine( "Data", "HKWarrant.dat" );
         Directory.CreateDirectory( "Data" );
         try
         {
            DataTable written = new DataTable( "HKWarrant" );
            written.Columns.Add( "GoodsCode" );
            written.Rows.Add( "13579" );
            // The data file is a table written as XML with its schema and compressed with GZip,
            // the form GetHKWarrant is expected to read.
            using ( GZipStream zip = new GZipStream( File.Create( path ), CompressionMode.Compress ) )
            {
               written.WriteXml( zip, XmlWriteMode.WriteSchema );
            }
            // This handle allows other readers only, so GetHKWarrant can succeed only by opening
            // the file without write access.
            using ( new FileStream( path, FileMode.Open, FileAccess.Read, FileShare.Read ) )
            {
               Assert.Equal( "13579", Caches.GetHKWarrant().Rows[0]["GoodsCode"] );
            }
         }
         finally
         {
            File.Delete( path );
            if ( !folder )
            {
               Directory.Delete( "Data" );
            }
         }
      }

      /// <summary>
      /// Checks one page: the grid's top row index, the number of goods shown, and that the first
      /// goods shown is the row at top.
      /// </summary>
      private static void AssertPage( QuoteGrid grid, DataRow[] rows, int top, int count )
      {
         Assert.Equal( top, grid.TopRowIndex );
         Assert.Equal( count, grid.VisibleGoods.Count );
         Assert.Equal( (string)rows[top]["SecCode"], grid.VisibleGoods[0].GoodsCode );
      }
   }
}
