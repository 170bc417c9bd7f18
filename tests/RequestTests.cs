/*
 * Sends the main window's one-off requests through LinkerManager and checks their replies and the
 * pushes that newly created quote links bring. Each test logs in as demo in the constructor, and
 * Dispose closes every linker and stops the server. Replies are awaited three ways.
 * SessionTests.WaitResponse waits for one reply of a function code, and Replies collects several
 * Response events of chosen codes. WaitFor polls static state that link threads fill, such as
 * GroupConfigManager.Configs and ExchangeManager.ChangeList. Private LinkerManager members are
 * reached by reflection, and expected dates come from TradeDate, which moves weekend days back to
 * Friday.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using Zalrilia.Apis;
using Zalrilia.Apis.CommBiz;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.CommonControl.Quote;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.CommResponse;
using Zalrilia.Messages;
using Zalrilia.Quote;

namespace Zalrilia.Tests
{
   /// <summary>
   /// The main window's other requests (notices, warrant and goods value data, condition selector,
   /// data distill) and the quote servers' pushes (trading date, open/close, exchange change,
   /// quote control) through LinkerManager against the stand-in server and its data files.
   /// </summary>
   [Collection( "LinkerManager" )]
   public class RequestTests : IDisposable
   {
      /// <summary>The client's configuration (Program.LoadConfig), as the start reads it.</summary>
      private readonly UserCustomConfig m_Menu = Program.LoadConfig();

      public RequestTests()
      {
         // The field initializer runs before this body, so the configuration is loaded before the
         // login.
         Assert.Equal( LogOnState.Success, SessionTests.Login( SessionTests.StartServer(), "demo", "demo123" ) );
      }

      public void Dispose()
      {
         LinkerManager.CloseAllLinker();
         QuoteServer.QuoteServerHost.Stop();
      }

      [Fact]
      public void NoticesOfTheUsersGroupArriveAndLaterOnesOnlyAfterTheLast()
      {
         // An empty group and DateTime.MinValue ask for every notice the user may see.
         List<Notice> all = (List<Notice>)SessionTests.WaitResponse( (int)AppFunction.NoticePublishRequest, delegate { LinkerManager.RequestNotice( "", DateTime.MinValue ); } );
         // demo is in group HK01: notice 3 is for GR01
         Assert.Equal( new string[] { "1", "2", "4" }, all.ConvertAll( n => n.ID ).ToArray() );
         // Sending the second notice's MDate returns only the notice after it, so the server gives
         // notices strictly later than that date.
         List<Notice> later = (List<Notice>)SessionTests.WaitResponse( (int)AppFunction.NoticePublishRequest, delegate { LinkerManager.RequestNotice( "", all[1].MDate ); } );
         Assert.Equal( "端午节休市安排", Assert.Single( later ).Title );
      }

      [Fact]
      public void WarrantAndGoodsValueDataFillTheGoodsAndTheListFormGivesEachWarrant()
      {
         QuoteGoods warrant = new QuoteGoods( "81", "13579", QuoteCategory.Null );
         // The form is built but never shown; its requests still go through the linkers.
         using ( MainForm main = new MainForm( "demo", m_Menu ) )
         {
            int received = 0;
            ManualResetEvent both = new ManualResetEvent( false );
            // Two replies fill the goods; Interlocked makes exactly one handler call see the count
            // reach 2 even if they come on different threads.
            main.GoodsDataReceived += delegate { if ( Interlocked.Increment( ref received ) == 2 ) both.Set(); };
            main.RequestGoodsData( warrant );
            Assert.True( both.WaitOne( 10000 ) );
         }
         // The replies write into the same QuoteGoods object that was passed in.
         Assert.Equal( 35.20m, warrant.ImpliedVolatility );
         Assert.Equal( 420m, warrant.ExercisePrice );
         Assert.Equal( 10000000, warrant.OutstandingQuantity );
         Assert.Equal( new DateTime( 2025, 12, 29 ), warrant.LastTradeDate );
         Assert.Equal( 0.620m, warrant.YearHigh );
         Assert.Equal( 18800000m, warrant.TotalMarketValue );

         List<string> codes = new List<string>();
         // the warrants and CBBCs of 00700, and 15001
         foreach ( ResponseEventArgs e in Replies( delegate { LinkerManager.RequestWarrantData( "81", "00700,15001" ); }, 4, AppFunction.WarrantData ) )
         {
            codes.Add( ( (WarrantResponseData)e.Data ).GoodsCode );
         }
         // Sorted because the four replies can arrive in any order.
         codes.Sort();
         Assert.Equal( new string[] { "13579", "15001", "24680", "62301" }, codes.ToArray() );
      }

      [Fact]
      public void ConditionIndexGivesFactorsAndOptionsAndIndexContentTheGoodsMeetingThem()
      {
         // One request brings two replies: the factor list and the option document.
         List<ResponseEventArgs> replies = Replies( delegate { LinkerManager.RequestConditionIndex( "" ); }, 2, AppFunction.FactorList, AppFunction.FactorOption );
         CacheResponseData factors = (CacheResponseData)replies.Find( e => e.FunCode == (int)AppFunction.FactorList ).Data;
         Assert.Equal( 4, factors.DataCollection.Count );
         Assert.Equal( "市盈率", factors.DataCollection[0]["Name"] );
         XmlDocument options = (XmlDocument)replies.Find( e => e.FunCode == (int)AppFunction.FactorOption ).Data;
         // The second Code element of the Translation row with ID 2.
         Assert.Equal( "Sign <", options.SelectSingleNode( "/configuration/Translation/Row[@ID='2']/Code[2]" ).InnerText );

         // HK goods with P/E < 20 and dividend yield > 3, by value
         DataTable conditions = new DataTable();
         conditions.Columns.Add( "ID" );
         conditions.Columns.Add( "Compare" );
         conditions.Columns.Add( "Value" );
         conditions.Rows.Add( "1", "81", "" );
         conditions.Rows.Add( "1", "2", "20" );
         conditions.Rows.Add( "3", "1", "3" );
         DataTable content = (DataTable)SessionTests.WaitResponse( (int)AppFunction.FactorContent, delegate { LinkerManager.RequestIndexContent( conditions ); } );
         // Seven rows: row 0 repeats the ID 3 / 81 / empty condition, and the others carry four
         // values: ID, code, value and date.
         Assert.Equal( 7, content.Rows.Count );
         Assert.Equal( new object[] { "3", "81", "" }, new object[] { content.Rows[0]["ID"], content.Rows[0]["StockCode"], content.Rows[0]["Value"] } );
         Assert.Equal( new object[] { "1", "00941", "11.3", "2025-06-13" }, content.Rows[1].ItemArray );
         Assert.Equal( new object[] { "2", "00005", "6.80", "2025-06-13" }, content.Rows[4].ItemArray );
      }

      [Fact]
      public void DataDistillCatalogAndContentOfTheItemsAndGoodsAsked()
      {
         CacheResponseData catalog = (CacheResponseData)SessionTests.WaitResponse( (int)AppFunction.DataExtractorList, delegate { LinkerManager.RequestDataDistillCatalog( "" ); } );
         Assert.Equal( "净利润", catalog.DataCollection[3]["Name"] );

         DataTable items = new DataTable();
         items.Columns.Add( "PID" );
         items.Columns.Add( "Name" );
         items.Rows.Add( "1", "每股收益" );
         items.Rows.Add( "4", "净利润" );
         // Select with no filter gives every row, as the array RequestDistllContent takes.
         DataRow[] rows = items.Select();
         DataTable content = (DataTable)SessionTests.WaitResponse( (int)AppFunction.ReqDataDistllContent, delegate { LinkerManager.RequestDistllContent( rows, "00700,00005" ); } );
         // Two items for two codes make four rows; Rows.Find with two values needs a two-column
         // primary key, which the reply table must therefore have.
         Assert.Equal( 4, content.Rows.Count );
         Assert.Equal( "1941.00", content.Rows.Find( new object[] { "4", "00700" } )["Value"] );
         // a single code travels as a number, without its leading zeros
         content = (DataTable)SessionTests.WaitResponse( (int)AppFunction.ReqDataDistllContent, delegate { LinkerManager.RequestDistllContent( rows, "00700" ); } );
         Assert.Equal( "20.45", content.Rows.Find( new object[] { "1", "00700" } )["Value"] );
      }

      [Fact]
      public void TradingDateAndOpenCloseReachTheGroupConfigsAndTheStatusBar()
      {
         DateTime date = TradeDate();
         using ( MainForm main = new MainForm( "demo", m_Menu ) )
         {
            main.Show();
            // The status reads "交易日 ", the date as yyyy-MM-dd and two spaces, followed by 开市 or
            // 收市.
            Assert.True( WaitFor( delegate { return main.TradingStatusText.StartsWith( "交易日 " + date.ToString( "yyyy-MM-dd" ) + "  " )
               && ( main.TradingStatusText.Contains( "开市" ) || main.TradingStatusText.Contains( "收市" ) ); } ), main.TradingStatusText );
            main.Close();
         }
         GoodsGroupConfig hk = GroupConfigManager.Configs["81 11"];
         Assert.Equal( date, hk.TradeDate );
         // The open is at 09:30 (9.5 hours after midnight) and the close at 16:00 of the trading
         // date.
         Assert.Contains( hk.Time, t => t.TradeTimeType == TradeTimeType.OpenPrice && t.DateTime == date.AddHours( 9.5 ) );
         Assert.Contains( hk.Time, t => t.TradeTimeType == TradeTimeType.ClosePrice && t.DateTime == date.AddHours( 16 ) );
      }

      [Fact]
      public void NominalQuoteLinkAsksForTheTradingDateOfTheNominalGroup()
      {
         // The configs are changed under SyncRoot because the link threads write them; removing
         // the entry makes the wait below prove a new push.
         lock ( GroupConfigManager.SyncRoot )
         {
            GroupConfigManager.Configs.Remove( "250 38" );
         }
         LinkerManager.CreateQuoteLinker();
         // only link 999's trading-date request brings the nominal exchange's groups
         Assert.True( WaitFor( delegate { return GroupConfigManager.Configs.Contains( "250 38" ) && GroupConfigManager.Configs["250 38"].TradeDate == TradeDate(); } ) );
      }

      [Fact]
      public void ExchangeChangesReachTheExchangeManagerAndHisResponse()
      {
         ManualResetEvent got = new ManualResetEvent( false );
         // 'R' converts to the int 82, so this matches the reply with function code 82.
         EventHandler<ResponseEventArgs> handler = delegate( object sender, ResponseEventArgs e ) { if ( e.FunCode == 'R' ) got.Set(); };
         LinkerManager.HisResponse += handler;
         try
         {
            LinkerManager.CreateQuoteLinker();
            Assert.True( got.WaitOne( 10000 ) );
         }
         finally
         {
            LinkerManager.HisResponse -= handler;
         }
         ExchangeChange change = ExchangeManager.ChangeList["17 1"];
         Assert.Equal( TradeDate().AddHours( 9.5 ), change.Time );
         // The mark begins with the exchange, the trading date as MMdd, and an empty field.
         Assert.StartsWith( "17," + TradeDate().ToString( "MMdd" ) + ",,", change.Mark );
      }

      [Fact]
      public void QuoteControlAndReckonRaiseTheEventsPerExchangeAndGroup()
      {
         // Both lists are locked because the events are raised on link threads.
         List<QuoteControlMessageEventArgs> control = new List<QuoteControlMessageEventArgs>();
         List<QuoteControlMessageEventArgs> reckon = new List<QuoteControlMessageEventArgs>();
         EventHandler<QuoteControlMessageEventArgs> onControl = delegate( object sender, QuoteControlMessageEventArgs e ) { lock ( control ) control.Add( e ); };
         EventHandler<QuoteControlMessageEventArgs> onReckon = delegate( object sender, QuoteControlMessageEventArgs e ) { lock ( reckon ) reckon.Add( e ); };
         LinkerManager.QuoteControl += onControl;
         LinkerManager.QuoteControl2 += onReckon;
         try
         {
            LinkerManager.CreateQuoteLinker();
            // The exchange-18, sort-8 reckon message is the one waited for; the other messages are
            // checked after the wait.
            Assert.True( WaitFor( delegate { lock ( reckon ) return reckon.Exists( e => e.Goods.ExchangeCode == "18" && e.Goods.Sort == (GoodsType)8 ); } ) );
         }
         finally
         {
            LinkerManager.QuoteControl -= onControl;
            LinkerManager.QuoteControl2 -= onReckon;
         }
         QuoteControlMessageEventArgs hk = control.Find( e => e.Goods.ExchangeCode == "81" );
         // The QuoteControl message for exchange 81 is for the whole exchange, so its goods sort
         // is None.
         Assert.Equal( GoodsType.None, hk.Goods.Sort );
         Assert.Contains( hk.Message, new QuoteControlMessage[] { QuoteControlMessage.QuoteOpen, QuoteControlMessage.QuoteClose } );
         // HK stocks trade 09:30-16:00 on the trading date
         TimeSpan now = DateTime.Now.TimeOfDay;
         // Open only on the trading date between 09:30 and 16:00; on a Saturday TradeDate gives
         // Friday, not today, so close is expected.
         bool open = TradeDate() == DateTime.Today && now >= new TimeSpan( 9, 30, 0 ) && now < new TimeSpan( 16, 0, 0 );
         Assert.Equal( open ? QuoteControlMessage.QuoteOpen : QuoteControlMessage.QuoteClose, reckon.Find( e => e.Goods.ExchangeCode == "81" && e.Goods.Sort == GoodsType.HKStock ).Message );
      }

      [Fact]
      public void EveryExchangeChangeOfThePushIsReadInItsPlace()
      {
         // Cleared under the same lock the wait below uses, so all three keys must come from the
         // new push.
         lock ( GroupConfigManager.SyncRoot )
         {
            ExchangeManager.ChangeList.Clear();
         }
         LinkerManager.CreateQuoteLinker();
         // the 2nd, 10th and 14th records of a push of 14 goods groups
         string[] keys = { "81 7", "17 13", "18 13" };
         Assert.True( WaitFor( delegate { lock ( GroupConfigManager.SyncRoot ) return Array.TrueForAll( keys, k => ExchangeManager.ChangeList.Contains( k ) ); } ) );
         foreach ( string key in keys )
         {
            // The exchange is the key's first part: "17 13" gives "17".
            Assert.StartsWith( key.Split( ' ' )[0] + "," + TradeDate().ToString( "MMdd" ) + ",,", ExchangeManager.ChangeList[key].Mark );
            Assert.Equal( TradeDate().AddHours( 9.5 ), ExchangeManager.ChangeList[key].Time );
         }
      }

      [Fact]
      public void ServerIndexOfAnExchangeWithoutQuotePermissionIsNone()
      {
         MethodInfo serverIndex = typeof( LinkerManager ).GetMethod( "GetServerIndex", BindingFlags.NonPublic | BindingFlags.Static );
         // Exchange 17 with "1" gives server index 2; exchange 77 gives 0 with either second
         // argument.
         Assert.Equal( 2, serverIndex.Invoke( null, new object[] { "17", "1" } ) );
         Assert.Equal( 0, serverIndex.Invoke( null, new object[] { "77", "1" } ) );
         Assert.Equal( 0, serverIndex.Invoke( null, new object[] { "77", "0" } ) );
      }

      [Fact]
      public void MineAndExtendedInfoHandlersTakeEmptyReplies()
      {
         // an empty reply to a mine request, an extended info reply whose table has no rows
         XmlDataSet noRows = new XmlDataSet( new XmlDataRow() );
         // A data set whose only table has no rows.
         noRows.Add( new XmlDataTable( "Extend" ) );
         DatagramPack pack = new DatagramPack();
         pack.SetDataSet( noRows );
         // An empty datagram goes to the mine handler; the test passes when neither handler
         // throws, which Invoke would raise as a TargetInvocationException.
         Handle( "ResponseMine", (int)AppFunction.InformationMine, new Zalrilia.Communication.Datagram() );
         Handle( "ResponseAdditionalQuoteData", (int)AppFunction.AdditionalQuoteData, pack.MakeDatagramByDataSet() );
      }

      [Fact]
      public void TickPricesAreReadAlikeUnderACommaDecimalCulture()
      {
         QuoteTik quote = new QuoteTik();
         quote.ExchangeCode = 81;
         quote.GoodsCode = "00700";
         quote.AtTime = DateTime.Now;
         quote.Fields[QuoteTikPart.Last] = "385.6";
         CultureInfo culture = Thread.CurrentThread.CurrentCulture;
         // de-DE uses a comma as decimal mark, yet "385.6" must still read as 385.6; the old
         // culture is put back in finally.
         Thread.CurrentThread.CurrentCulture = new CultureInfo( "de-DE" );
         try
         {
            TikQuote tik = (TikQuote)typeof( LinkerManager ).GetMethod( "ComboTikQuote", BindingFlags.NonPublic | BindingFlags.Static ).Invoke( null, new object[] { quote } );
            Assert.Equal( 385.6m, tik.TikValue[QuoteTikPart.Last] );
         }
         finally
         {
            Thread.CurrentThread.CurrentCulture = culture;
         }
      }

      /// <summary>Calls LinkerManager's reply handler of that name with the datagram, as the app link would.</summary>
      private static void Handle( string handler, int funCode, Zalrilia.Communication.Datagram datagram )
      {
         // Static non-public handler, called with the function code and datagram wrapped in a
         // ResponseEventArgs.
         typeof( LinkerManager ).GetMethod( handler, BindingFlags.NonPublic | BindingFlags.Static )
            .Invoke( null, new object[] { new Zalrilia.Apis.Communication.ResponseEventArgs( funCode, datagram ) } );
      }

      /// <summary>The stand-in's trading date: today, on a weekend the Friday before.</summary>
      private static DateTime TradeDate()
      {
         DateTime date = DateTime.Today;
         // Saturday steps back one day and Sunday two, both to Friday; weekday holidays are not
         // skipped.
         while ( date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday )
         {
            date = date.AddDays( -1 );
         }
         return date;
      }

      /// <summary>Runs the action and collects the Response events of the codes until count have come.</summary>
      private static List<ResponseEventArgs> Replies( ThreadStart action, int count, params AppFunction[] codes )
      {
         List<ResponseEventArgs> replies = new List<ResponseEventArgs>();
         ManualResetEvent done = new ManualResetEvent( false );
         EventHandler<ResponseEventArgs> handler = delegate( object sender, ResponseEventArgs e )
         {
            lock ( replies )
            {
               // Only the listed codes are kept, and the count is checked after every event, so
               // done is set on the count-th match.
               if ( Array.IndexOf( codes, (AppFunction)e.FunCode ) >= 0 )
               {
                  replies.Add( e );
               }
               if ( replies.Count == count )
               {
                  done.Set();
               }
            }
         };
         // Subscribed before the action so an early reply is not lost, and removed in finally
         // because the event is static.
         LinkerManager.Response += handler;
         try
         {
            action();
            // On timeout the message shows how many replies came.
            Assert.True( done.WaitOne( 10000 ), replies.Count + " of " + count + " replies" );
         }
         finally
         {
            LinkerManager.Response -= handler;
         }
         return replies;
      }

      /// <summary>Waits up to 10 s for the condition, letting the windows run.</summary>
      private static bool WaitFor( Func<bool> condition )
      {
         DateTime end = DateTime.Now.AddSeconds( 10 );
         // The condition is checked first, so this returns true at once when it already holds, and
         // false only after 10 seconds.
         while ( !condition() )
         {
            if ( DateTime.Now > end )
            {
               return false;
            }
            Application.DoEvents();
            Thread.Sleep( 50 );
         }
         return true;
      }
   }
}
