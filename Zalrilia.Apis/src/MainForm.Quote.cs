using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using Zalrilia.Apis.CommBiz;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.CommonControl.Quote;
using Zalrilia.Apis.CommonControl.Tools;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.CommResponse;
using Zalrilia.Apis.QuoteList;
using Zalrilia.Apis.Users;

namespace Zalrilia.Apis
{
   /// <summary>
   /// 主窗口的商品数据与行情列表:
   /// <list type="bullet">
   /// <item>once shown, it asks for the cached lists (LinkerManager.RequestCache) and puts each reply
   /// where its readers look: the goods, financial, warrant, index-component and keys-wizard tables
   /// into Caches; the plates into QuoteCategoryManager.CustomPlate and UserManager.CustomPlate; the
   /// default indexes into QuoteCategoryManager.StaticIndex; the exchanges into
   /// ExchangeManager.Exchanges; the goods groups (with their trading hours) into
   /// GroupConfigManager.Configs; the market categories into CategoryMenuManager (the quote list's
   /// tabs); the static quotes into QuoteFeed; the brokers into BrokerManager.Brokers.</item>
   /// <item>the 行情 menu opens the quote list (QuoteListManager); its page of goods is kept up to
   /// date by QuoteFeed, and a header click sorts its goods by the server's ranking of that column
   /// (LinkerManager.RequestQuoteSort), or here by the goods' values for a column the server does not
   /// rank; a row's double click or Enter opens the goods (GoodsDetailForm).</item>
   /// </list>
   /// </summary>
   public partial class MainForm
   {
      private const string ActionQuoteList = "QuoteList";
      private const string ActionCustomPlateList = "CustomPlateList";
      private const string ActionHKStockList = "HKStockList";
      private const string ActionDomesticStockList = "DomesticStockList";
      private const string ActionIndexList = "IndexList";

      /// <summary>
      /// 行情列表的标题: the name of the default custom plate (ZXG) and of two market categories
      /// </summary>
      private const string CustomPlateTitle = "自选股";
      private const string HKStockTitle = "港股";
      private const string DomesticStockTitle = "沪深";

      /// <summary>
      /// 指数: the quote list of every index (GoodsType Index and ImportantIndex)
      /// </summary>
      private const string IndexListTitle = "指数";
      private const string IndexListFilter = "Sort='8' Or Sort='13'";

      /// <summary>
      /// 排行应答的类型 (the ranking request's type, LinkerManager's group ranking)
      /// </summary>
      private const int RankingType = '7';

      /// <summary>
      /// 排行应答的等待时间 (ms): then the rows are ordered by what has arrived
      /// </summary>
      private const int RankingTimeout = 5000;

      /// <summary>
      /// 登录后请求的缓存清单
      /// </summary>
      private static readonly AppFunction[] CacheLists = new AppFunction[]
      {
         AppFunction.ExchangeList, AppFunction.GoodsGroupInfo, AppFunction.MarketCatagory, AppFunction.GoodsList, AppFunction.QuoteHead,
         AppFunction.HKStockFinanceList, AppFunction.DomesticStockFinanceList, AppFunction.HKWarrantList, AppFunction.DomesticWarrantList,
         AppFunction.ExponentList, AppFunction.DefaultExponent, AppFunction.SectorList, AppFunction.BrokerList
      };

      /// <summary>
      /// 各清单最近的应答 (the financial and warrant tables join the HK and the mainland list)
      /// </summary>
      private Dictionary<AppFunction, CacheResponseData> cacheLists = new Dictionary<AppFunction, CacheResponseData>();

      private QuoteListForm quoteListForm;
      private Ranking ranking;
      private Timer rankingTimer;

      partial void InitQuote()
      {
         actions[ActionQuoteList] = delegate { ShowQuoteList( QuoteListManager.OpenQuoteList() ); };
         actions[ActionCustomPlateList] = delegate { ShowQuoteList( QuoteListManager.OpenQuoteListByPlateName( CustomPlateTitle ) ); };
         actions[ActionHKStockList] = delegate { ShowQuoteList( QuoteListManager.OpenQuoteListByPlateName( HKStockTitle ) ); };
         actions[ActionDomesticStockList] = delegate { ShowQuoteList( QuoteListManager.OpenQuoteListByPlateName( DomesticStockTitle ) ); };
         actions[ActionIndexList] = delegate { ShowQuoteList( QuoteListManager.OpenQuoteList( IndexListTitle, IndexListFilter ) ); };

         rankingTimer = new Timer();
         rankingTimer.Interval = RankingTimeout;
         rankingTimer.Tick += delegate { FinishRanking(); };
         LinkerManager.Response += new EventHandler<ResponseEventArgs>( Quote_Response );
         LinkerManager.HisResponse += new EventHandler<ResponseEventArgs>( Quote_HisResponse );
         QuoteFeed.GoodsUpdated += new EventHandler<GoodsUpdatedEventArgs>( QuoteFeed_GoodsUpdated );
         QuoteFeed.Start( this );
         this.Shown += delegate
         {
            foreach ( AppFunction code in CacheLists )
            {
               LinkerManager.RequestCache( code, DateTime.MinValue );
            }
         };
         this.Disposed += delegate
         {
            LinkerManager.Response -= new EventHandler<ResponseEventArgs>( Quote_Response );
            LinkerManager.HisResponse -= new EventHandler<ResponseEventArgs>( Quote_HisResponse );
            QuoteFeed.GoodsUpdated -= new EventHandler<GoodsUpdatedEventArgs>( QuoteFeed_GoodsUpdated );
            QuoteFeed.Stop();
            rankingTimer.Dispose();
         };
      }

      #region 缓存清单

      /// <summary>
      /// 缓存清单的应答 (network thread): applied on the window's thread.
      /// </summary>
      private void Quote_Response( object sender, ResponseEventArgs e )
      {
         CacheResponseData data = e.Data as CacheResponseData;
         if ( data == null || Array.IndexOf( CacheLists, (AppFunction)e.FunCode ) < 0 || !IsHandleCreated || IsDisposed )
         {
            return;
         }
         BeginInvoke( new MethodInvoker( delegate { ApplyCacheList( (AppFunction)e.FunCode, data ); } ) );
      }

      private void ApplyCacheList( AppFunction code, CacheResponseData data )
      {
         cacheLists[code] = data;
         switch ( code )
         {
            case AppFunction.GoodsList:
               Caches.Add( MemoryCacheType.Goods, ToTable( Caches.InitGoodsColumn(), Lists( code ), "Exchange", "SecCode" ) );
               Caches.Add( MemoryCacheType.KeyGhost, KeysWizardTable( data ) );
               break;
            case AppFunction.HKStockFinanceList:
            case AppFunction.DomesticStockFinanceList:
               Caches.Add( MemoryCacheType.Financial, ToTable( Caches.InitFinancialColumn(),
                  Lists( AppFunction.HKStockFinanceList, AppFunction.DomesticStockFinanceList ), "ExchangeCode", "GoodsCode" ) );
               break;
            case AppFunction.HKWarrantList:
            case AppFunction.DomesticWarrantList:
               Caches.Add( MemoryCacheType.Warrant, ToTable( Caches.InitWarrentColumn(),
                  Lists( AppFunction.HKWarrantList, AppFunction.DomesticWarrantList ), "Exchange", "GoodsCode" ) );
               break;
            case AppFunction.ExponentList:
               Caches.Add( MemoryCacheType.IndexComponent, ToTable( Caches.InitIndexComponentColumn(), Lists( code ), "IndexCode", "Exchange", "GoodsCode" ) );
               break;
            case AppFunction.SectorList:
               SetPlates( data );
               break;
            case AppFunction.DefaultExponent:
               StaticIndexCollection indexes = new StaticIndexCollection();
               foreach ( Dictionary<string, string> row in data.DataCollection )
               {
                  indexes.Add( new StaticIndex( row["Exchange"], row["SecCode"] ) );
               }
               QuoteCategoryManager.StaticIndex = indexes;
               break;
            case AppFunction.ExchangeList:
               SetExchanges( data );
               break;
            case AppFunction.GoodsGroupInfo:
               SetGoodsGroups( data );
               break;
            case AppFunction.MarketCatagory:
               List<CategoryMenuData> categories = new List<CategoryMenuData>();
               foreach ( Dictionary<string, string> row in data.DataCollection )
               {
                  CategoryMenuData category = new CategoryMenuData();
                  category.strModeName = row["Name"];
                  category.strSortFiler = row["Filter"];
                  categories.Add( category );
               }
               CategoryMenuManager.lstCategoryMenuData = categories;
               break;
            case AppFunction.QuoteHead:
               QuoteFeed.SetStaticQuotes( data );
               break;
            case AppFunction.BrokerList:
               GoodsDetailForm.SetBrokers( data );
               break;
         }
      }

      /// <summary>
      /// The last replies of these lists (those that have arrived).
      /// </summary>
      private List<CacheResponseData> Lists( params AppFunction[] codes )
      {
         List<CacheResponseData> lists = new List<CacheResponseData>();
         foreach ( AppFunction code in codes )
         {
            CacheResponseData data;
            if ( cacheLists.TryGetValue( code, out data ) )
            {
               lists.Add( data );
            }
         }
         return lists;
      }

      /// <summary>
      /// A cache table of the columns (Caches.Init*Column) with one row per reply row: each column
      /// takes the reply field of its name (absent: empty), converted to the column's type; the
      /// key columns are the primary key (Caches.Find, Rows.Find).
      /// </summary>
      internal static DataTable ToTable( DataColumn[] columns, IEnumerable<CacheResponseData> lists, params string[] key )
      {
         DataTable table = new DataTable();
         table.Locale = CultureInfo.InvariantCulture;
         table.Columns.AddRange( columns );
         foreach ( CacheResponseData data in lists )
         {
            foreach ( Dictionary<string, string> fields in data.DataCollection )
            {
               DataRow row = table.NewRow();
               foreach ( DataColumn column in table.Columns )
               {
                  string text;
                  if ( column.Expression.Length == 0 && fields.TryGetValue( column.ColumnName, out text ) )
                  {
                     row[column] = Convert.ChangeType( text, column.DataType, CultureInfo.InvariantCulture );
                  }
               }
               table.Rows.Add( row );
            }
         }
         DataColumn[] primaryKey = new DataColumn[key.Length];
         for ( int i = 0; i < key.Length; i++ )
         {
            primaryKey[i] = table.Columns[key[i]];
         }
         table.PrimaryKey = primaryKey;
         return table;
      }

      /// <summary>
      /// 键盘精灵表: one security row (Type Quote) per goods: Value the exchange, Value2 the code,
      /// Value3 the goods type, ChooseCode the market code, Name, Spell its letters.
      /// </summary>
      private static DataTable KeysWizardTable( CacheResponseData goods )
      {
         DataTable table = new DataTable();
         table.Locale = CultureInfo.InvariantCulture;
         table.Columns.AddRange( Caches.InitKeysWizardColumn() );
         foreach ( Dictionary<string, string> fields in goods.DataCollection )
         {
            DataRow row = table.NewRow();
            row["Value"] = Field( fields, "Exchange" );
            row["Value2"] = Field( fields, "SecCode" );
            row["Value3"] = Field( fields, "Sort" );
            row["ChooseCode"] = Field( fields, "MarketCode" );
            row["Name"] = Field( fields, "Name" );
            row["Spell"] = Field( fields, "Spell" );
            row["Type"] = (int)KeysWizardFilters.Quote;
            table.Rows.Add( row );
         }
         return table;
      }

      private static string Field( Dictionary<string, string> fields, string name )
      {
         string value;
         return fields.TryGetValue( name, out value ) ? value : string.Empty;
      }

      /// <summary>
      /// 板块: one row per goods of a plate (PlateCode, PlateName, Exchange, SecCode), the plates in
      /// the order of their first row.
      /// </summary>
      private static void SetPlates( CacheResponseData data )
      {
         PlateCollection plates = new PlateCollection();
         foreach ( Dictionary<string, string> row in data.DataCollection )
         {
            string code = row["PlateCode"];
            if ( !plates.Contains( code ) )
            {
               plates.Add( new Plate( code, Field( row, "PlateName" ) ) );
            }
            plates[code].GoodsList.Add( new Goods( row["Exchange"], row["SecCode"] ) );
         }
         QuoteCategoryManager.CustomPlate = plates;
         UserManager.CustomPlate = plates;
      }

      /// <summary>
      /// 交易所: Code, Name, Abbreviation; a known exchange keeps its object.
      /// </summary>
      private static void SetExchanges( CacheResponseData data )
      {
         foreach ( Dictionary<string, string> row in data.DataCollection )
         {
            string code = row["Code"];
            if ( !ExchangeManager.Exchanges.Contains( code ) )
            {
               ExchangeManager.Exchanges.Add( new Exchange( code ) );
            }
            Exchange exchange = ExchangeManager.Exchanges[code];
            exchange.Name = Field( row, "Name" );
            exchange.Abbreviation = Field( row, "Abbreviation" );
         }
      }

      /// <summary>
      /// 品种组: Exchange, Sort and the config's Category, Cycle, Scale, AverageLine, HasVolume, the
      /// trading section Mark ("Open,Close"); a
      /// group without trading hours yet (the quote links push them) gets Open, Close and Clear
      /// ("hhmm") on the server's day.
      /// </summary>
      private static void SetGoodsGroups( CacheResponseData data )
      {
         lock ( GroupConfigManager.SyncRoot )
         {
            foreach ( Dictionary<string, string> row in data.DataCollection )
            {
               string id = row["Exchange"] + " " + row["Sort"];
               if ( !GroupConfigManager.Configs.Contains( id ) )
               {
                  GroupConfigManager.Configs.Add( new GoodsGroupConfig( row["Exchange"], (GoodsType)int.Parse( row["Sort"], CultureInfo.InvariantCulture ) ) );
               }
               GoodsGroupConfig config = GroupConfigManager.Configs[id];
               config.QuoteCategory = (QuoteCategory)int.Parse( row["Category"], CultureInfo.InvariantCulture );
               config.DefaultCycle = (CycleType)int.Parse( row["Cycle"], CultureInfo.InvariantCulture );
               config.Scale = int.Parse( row["Scale"], CultureInfo.InvariantCulture );
               config.AverageLineMode = (AveragePriceCalculateMode)int.Parse( row["AverageLine"], CultureInfo.InvariantCulture );
               config.HasVolume = bool.Parse( row["HasVolume"] );
               config.Mark = row["Open"] + "," + row["Close"];
               if ( config.Time.Count == 0 )
               {
                  DateTime day = ApplicationParamater.ServerTimeNow.Date;
                  config.Time.Add( new TradeTime( TradeTimeType.OpenPrice, day + HourMinute( row["Open"] ) ) );
                  config.Time.Add( new TradeTime( TradeTimeType.ClosePrice, day + HourMinute( row["Close"] ) ) );
                  config.Time.Add( new TradeTime( TradeTimeType.ClearPrice, day + HourMinute( row["Clear"] ) ) );
               }
            }
         }
      }

      private static TimeSpan HourMinute( string hhmm )
      {
         int value = int.Parse( hhmm, CultureInfo.InvariantCulture );
         return new TimeSpan( value / 100, value % 100, 0 );
      }

      #endregion

      #region 行情列表

      /// <summary>
      /// Shows the quote list window; the first time for this window its grid is joined to the
      /// feed (its page of goods is shown goods, their updates repaint its rows), to the sort, to
      /// the keys wizard and to the chart (F5, right-click).
      /// </summary>
      internal void ShowQuoteList( QuoteListForm form )
      {
         QuoteGrid grid = form.quoteGrid1.Grid;
         if ( form != quoteListForm )
         {
            quoteListForm = form;
            grid.VisibleGoodsChanged += delegate { QuoteFeed.SetVisibleGoods( form, grid.VisibleGoods ); };
            grid.ColumnSort += new EventHandler<QuoteSortEventArgs>( QuoteGrid_ColumnSort );
            // a row's double click or Enter opens its goods (the detail window)
            grid.FocusedRowOpen += delegate { OpenGoods( (QuoteGoods)grid.GetRow( grid.FocusedRowHandle ) ); };
            form.FormClosed += delegate
            {
               QuoteFeed.SetVisibleGoods( form, null );
               if ( quoteListForm == form )
               {
                  quoteListForm = null;
               }
            };
            AttachKeysWizard( form );
            ChartForm.Attach( form );
         }
         QuoteFeed.SetVisibleGoods( form, grid.VisibleGoods );
         form.Show();
         form.Activate();
      }

      private void QuoteFeed_GoodsUpdated( object sender, GoodsUpdatedEventArgs e )
      {
         if ( quoteListForm != null && !quoteListForm.IsDisposed )
         {
            quoteListForm.quoteGrid1.UpdateTik( e );
         }
      }

      /// <summary>
      /// 列排序 (more goods than the page): a column the server ranks (QuoteSortColumn) is asked
      /// for by the goods groups (exchange and goods type) of the rows; another is sorted here.
      /// </summary>
      private void QuoteGrid_ColumnSort( object sender, QuoteSortEventArgs e )
      {
         QuoteSortInfo info = e.SortInfo;
         if ( Enum.IsDefined( typeof( QuoteSortColumn ), info.Column.FieldName ) && info.Rows.Length > 0 )
         {
            List<string> exchanges = new List<string>();
            List<string> sorts = new List<string>();
            foreach ( DataRow row in info.Rows )
            {
               AddDistinct( exchanges, row["Exchange"] + string.Empty );
               AddDistinct( sorts, row["Sort"] + string.Empty );
            }
            GoodsSortInfo request = new GoodsSortInfo();
            request.ExchangeCode = string.Join( ",", exchanges.ToArray() );
            request.GoodsSort = string.Join( ",", sorts.ToArray() );
            request.GoodsCode = string.Empty;
            int column = (int)Enum.Parse( typeof( QuoteSortColumn ), info.Column.FieldName );
            request.NeedDataColumn = column.ToString( CultureInfo.InvariantCulture );
            ranking = new Ranking( info, column, exchanges.Count * sorts.Count );
            if ( LinkerManager.RequestQuoteSort( new List<GoodsSortInfo>( new GoodsSortInfo[] { request } ) ) > 0 )
            {
               rankingTimer.Start();
               return;
            }
            ranking = null;
         }
         info.Rows = SortByGoods( info.Rows, info.Column.FieldName );
         if ( info.Order == ColumnSortOrder.Ascending )
         {
            Array.Reverse( info.Rows );
         }
         ApplySort( info );
      }

      private static void AddDistinct( List<string> list, string value )
      {
         if ( !list.Contains( value ) )
         {
            list.Add( value );
         }
      }

      /// <summary>
      /// 排行应答 (network thread): a HistoryQuote2 packet of type '7', [type][exchange][goods
      /// group][column][int32 count] then per goods [exchange][code][0][double value].
      /// </summary>
      private void Quote_HisResponse( object sender, ResponseEventArgs e )
      {
         if ( e.FunCode != RankingType || !IsHandleCreated || IsDisposed )
         {
            return;
         }
         int column;
         List<KeyValuePair<string, double>> values = ReadRanking( (byte[])e.Data, out column );
         BeginInvoke( new MethodInvoker( delegate { AddRanking( column, values ); } ) );
      }

      /// <summary>
      /// The goods ids ("exchange code") and values of a ranking reply, in its order.
      /// </summary>
      internal static List<KeyValuePair<string, double>> ReadRanking( byte[] data, out int column )
      {
         List<KeyValuePair<string, double>> values = new List<KeyValuePair<string, double>>();
         using ( BinaryReader reader = new BinaryReader( new MemoryStream( data ) ) )
         {
            reader.ReadBytes( 3 );
            column = reader.ReadByte();
            int count = reader.ReadInt32();
            for ( int i = 0; i < count; i++ )
            {
               string exchange = reader.ReadByte().ToString( CultureInfo.InvariantCulture );
               List<byte> code = new List<byte>();
               byte b;
               while ( ( b = reader.ReadByte() ) != 0 )
               {
                  code.Add( b );
               }
               values.Add( new KeyValuePair<string, double>( exchange + " " + Encoding.UTF8.GetString( code.ToArray() ), reader.ReadDouble() ) );
            }
         }
         return values;
      }

      private void AddRanking( int column, List<KeyValuePair<string, double>> values )
      {
         if ( ranking == null || ranking.Column != column )
         {
            return;
         }
         ranking.Values.AddRange( values );
         ranking.Replies++;
         if ( ranking.Replies >= ranking.Expected )
         {
            FinishRanking();
         }
      }

      /// <summary>
      /// The rows in the order of the ranked values (largest first; reversed for an ascending
      /// sort), rows without a value last.
      /// </summary>
      private void FinishRanking()
      {
         rankingTimer.Stop();
         if ( ranking == null )
         {
            return;
         }
         Ranking done = ranking;
         ranking = null;
         List<KeyValuePair<string, double>> values = done.Values;
         List<int> order = new List<int>();
         for ( int i = 0; i < values.Count; i++ )
         {
            order.Add( i );
         }
         order.Sort( delegate( int a, int b )
         {
            int result = values[b].Value.CompareTo( values[a].Value );
            return result != 0 ? result : a.CompareTo( b );
         } );
         Dictionary<string, DataRow> rows = new Dictionary<string, DataRow>();
         foreach ( DataRow row in done.Info.Rows )
         {
            rows[row["Exchange"] + " " + row["SecCode"]] = row;
         }
         List<DataRow> sorted = new List<DataRow>();
         foreach ( int i in order )
         {
            DataRow row;
            if ( rows.TryGetValue( values[i].Key, out row ) )
            {
               sorted.Add( row );
               rows.Remove( values[i].Key );
            }
         }
         if ( done.Info.Order == ColumnSortOrder.Ascending )
         {
            sorted.Reverse();
         }
         foreach ( DataRow row in done.Info.Rows )
         {
            if ( rows.ContainsKey( row["Exchange"] + " " + row["SecCode"] ) )
            {
               sorted.Add( row );
            }
         }
         done.Info.Rows = sorted.ToArray();
         ApplySort( done.Info );
      }

      /// <summary>
      /// The rows ordered by the column's value on their goods (QuoteCategoryManager.FindGoods),
      /// largest first.
      /// </summary>
      private static DataRow[] SortByGoods( DataRow[] rows, string fieldName )
      {
         PropertyInfo property = typeof( QuoteGoods ).GetProperty( fieldName );
         object[] keys = new object[rows.Length];
         List<int> order = new List<int>();
         for ( int i = 0; i < rows.Length; i++ )
         {
            QuoteGoods goods = QuoteCategoryManager.FindGoods( rows[i]["Exchange"] + string.Empty, rows[i]["SecCode"] + string.Empty );
            keys[i] = goods == null || property == null ? null : property.GetValue( goods, null );
            order.Add( i );
         }
         order.Sort( delegate( int a, int b )
         {
            int result = keys[a] == null || keys[b] == null ? ( keys[a] == null ? 1 : 0 ) - ( keys[b] == null ? 1 : 0 )
               : Comparer.Default.Compare( keys[b], keys[a] );
            return result != 0 ? result : a.CompareTo( b );
         } );
         DataRow[] sorted = new DataRow[rows.Length];
         for ( int i = 0; i < order.Count; i++ )
         {
            sorted[i] = rows[order[i]];
         }
         return sorted;
      }

      /// <summary>
      /// Shows the sorted rows and ends the sort.
      /// </summary>
      private static void ApplySort( QuoteSortInfo info )
      {
         info.Grid.ApplySort();
         info.Sorting = false;
      }

      /// <summary>
      /// 等待中的排行: the sort, its column, the number of replies asked for and the values so far.
      /// </summary>
      private class Ranking
      {
         public Ranking( QuoteSortInfo info, int column, int expected )
         {
            Info = info;
            Column = column;
            Expected = expected;
         }

         public QuoteSortInfo Info;
         public int Column;
         public int Expected;
         public int Replies;
         public List<KeyValuePair<string, double>> Values = new List<KeyValuePair<string, double>>();
      }

      #endregion
   }
}
