using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using Zalrilia.Apis.CommBiz;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.CommResponse;
using Zalrilia.Apis.Users;
using Zalrilia.Messages;

namespace Zalrilia.Tests
{
   /// <summary>
   /// Log in, change the password and test the speed through LinkerManager against the stand-in
   /// server, started in-process from a copy of its settings and data.
   /// </summary>
   [Collection( "LinkerManager" )]
   public class SessionTests : IDisposable
   {
      private readonly int m_Port;

      public SessionTests()
      {
         // The server is started before each test, from a fresh copy of its data, so a password
         // changed by one test never reaches another.
         m_Port = StartServer();
         UpdateManager.Load( Path.Combine( Application.StartupPath, @"Config\Update.config" ) );
      }

      public void Dispose()
      {
         // Runs after each test, including tests that have already stopped the server themselves.
         QuoteServer.QuoteServerHost.Stop();
      }

      /// <summary>Starts the stand-in server from a temporary copy of its settings and data; returns its port.</summary>
      internal static int StartServer()
      {
         // The GUID in "N" format gives a new folder name on every call, so runs never share
         // server files.
         string dir = Path.Combine( Path.GetTempPath(), "quoteserver-" + Guid.NewGuid().ToString( "N" ) );
         Directory.CreateDirectory( Path.Combine( dir, "QuoteServer" ) );
         string config = Path.Combine( dir, "QuoteServer.config" );
         // Port 0 lets the server choose a free port. The replacement only matches this exact
         // text; otherwise the configured port is kept.
         File.WriteAllText( config, File.ReadAllText( QuoteServer.QuoteServerHost.DefaultConfigFile ).Replace( "<Port>9100</Port>", "<Port>0</Port>" ) );
         // Only the top-level files of the QuoteServer folder are copied, not its subfolders.
         foreach ( string file in Directory.GetFiles( Path.Combine( Application.StartupPath, "QuoteServer" ) ) )
         {
            File.Copy( file, Path.Combine( dir, "QuoteServer", Path.GetFileName( file ) ) );
         }
         // Returns the port the server really bound, not the 0 from the config.
         return QuoteServer.QuoteServerHost.Start( config );
      }

      /// <summary>Waits for the next Response of the given function code while running the action.</summary>
      internal static object WaitResponse( int funCode, ThreadStart action )
      {
         // Written by the handler on the thread that raises Response, and read only after the wait
         // below has succeeded.
         object data = null;
         ManualResetEvent got = new ManualResetEvent( false );
         EventHandler<ResponseEventArgs> handler = delegate( object sender, ResponseEventArgs e )
         {
            // Replies with other function codes are ignored, so unrelated traffic on the shared
            // event neither ends nor spoils the wait.
            if ( e.FunCode == funCode )
            {
               data = e.Data;
               got.Set();
            }
         };
         // Subscribing before the action runs means a reply raised during the action itself is not
         // missed.
         LinkerManager.Response += handler;
         try
         {
            action();
            // After 10 seconds without a matching reply the test fails; the finally block still
            // removes the handler.
            Assert.True( got.WaitOne( 10000 ), "no reply " + funCode );
         }
         finally
         {
            // Response is static, so a handler left attached would keep firing into later tests.
            LinkerManager.Response -= handler;
         }
         return data;
      }

      /// <summary>A first login of the process: a logon reply after a successful one is taken as a relogin.</summary>
      internal static LogOnState Login( int port, string user, string password )
      {
         // Clearing this flag makes the next logon reply count as a first login rather than a
         // relogin.
         Zalrilia.Apis.Communication.NetLinker.ApplicotionLogOn = false;
         Collection<ServerInfo> servers = new Collection<ServerInfo>();
         servers.Add( new ServerInfo( ServerType.AppServer, "127.0.0.1", (short)port, ServerLevel.Basal ) );
         LinkerManager.InitAppLinker( servers );
         // The reply data for a logon is a LogOnResponseData, whose State gives the result.
         LogOnState state = ( (LogOnResponseData)WaitResponse( (int)AppFunction.LogOn, delegate { LinkerManager.Login( user, password ); } ) ).State;
         if ( state != LogOnState.Success )
         {
            // a refused logon drops the app link right after its Response event
            Thread.Sleep( 500 );
         }
         return state;
      }

      [Fact]
      public void LogonReplyGivesTheNominalExchangeAndTheTradeSystemPosition()
      {
         Assert.Equal( LogOnState.Success, Login( m_Port, "demo", "demo123" ) );
         // The links are closed right away, so the asserts below check state that the logon reply
         // left behind.
         LinkerManager.CloseAllLinker();
         Assert.True( QuoteCategoryManager.HasNominalQuote );
         Assert.Equal( "250", QuoteCategoryManager.NominalExchangeCode );
         Assert.Equal( "差价合约", QuoteCategoryManager.NominalExchangeAbbr );
         Assert.Equal( "Exchange='250'", QuoteCategoryManager.NominalQuoteFilterExpression );
         Assert.True( ExchangeManager.Exchanges.Contains( "250" ) );
         // The trade-system setting is read back from Config\Nominal.config on disk.
         XmlDocument nominal = new XmlDocument();
         nominal.Load( Path.Combine( Application.StartupPath, @"Config\Nominal.config" ) );
         XmlElement tradeSystem = (XmlElement)nominal.SelectSingleNode( "configuration/Application/TradeSystem" );
         Assert.Equal( "1", tradeSystem.GetAttribute( "Type" ) );
         Assert.Equal( @"HKEY_CURRENT_USER\Software\Zalrilia\TradeSystem,Path", tradeSystem.GetAttribute( "Path" ) );
      }

      [Fact]
      public void PasswordChangesBeforeLoginThroughTheTemporaryLink()
      {
         // TempLogin's acceptance arrives on TempResponse, not on Response, and the password
         // change must wait for it.
         ManualResetEvent accepted = new ManualResetEvent( false );
         EventHandler onAccepted = delegate { accepted.Set(); };
         LinkerManager.TempResponse += onAccepted;
         try
         {
            LinkerManager.CreateTempAppLink( new ServerInfo( ServerType.PasswordService, "127.0.0.1", (short)m_Port, ServerLevel.Basal ) );
            LinkerManager.TempLogin( "demo", "demo123" );
            Assert.True( accepted.WaitOne( 10000 ) );
         }
         finally
         {
            LinkerManager.TempResponse -= onAccepted;
         }
         // For ModifyPassword, the reply data is a boxed ModifyPasswordState.
         object state = WaitResponse( (int)AppFunction.ModifyPassword, delegate { LinkerManager.ModifyTempServerPassWord( "demo", "demo123", "demo789" ); } );
         Assert.Equal( ModifyPasswordState.Success, (ModifyPasswordState)state );
         LinkerManager.CloseTempLinke();
         // A login with the new password shows that the server stored the change.
         Assert.Equal( LogOnState.Success, Login( m_Port, "demo", "demo789" ) );
         LinkerManager.CloseAllLinker();
      }

      [Fact]
      public void ServerSpeedIsMeasuredAndAnUnreachableServerIsReported()
      {
         // For a reachable server the result is a millisecond count as a string, so int.Parse is
         // expected to succeed.
         int ms = int.Parse( LinkerManager.TestServerSpeed( "127.0.0.1", (short)m_Port, null ) );
         Assert.InRange( ms, 0, 6000 );
         QuoteServer.QuoteServerHost.Stop();
         // Once nothing answers on the port, the result is the literal "> 6000" instead of a
         // number.
         Assert.Equal( "> 6000", LinkerManager.TestServerSpeed( "127.0.0.1", (short)m_Port, null ) );
      }

      [Fact]
      public void AppTestLinkerReportsTheServersPingAndAClosedPortUnuseable()
      {
         // TestSpeed returns the callback's values in this order: address, status, speed.
         object[] reported = TestSpeed( m_Port );
         Assert.Equal( "127.0.0.1:" + m_Port, reported[0] );
         Assert.Equal( LinkerUseStatus.Useable, reported[1] );
         Assert.InRange( (int)reported[2], 0, 3999 );
         QuoteServer.QuoteServerHost.Stop();
         Assert.Equal( LinkerUseStatus.Unuseable, TestSpeed( m_Port )[1] );
      }

      [Fact]
      public void AppTestLinkerClassesNineOfTenPingsUseable()
      {
         LinkerUseStatus status = LinkerUseStatus.Unuseable;
         // No ping is sent. The reply below is handed straight to the linker's handler.
         AppTestLinker tester = new AppTestLinker( new ServerInfo( ServerType.AppServer, "127.0.0.1", (short)m_Port, ServerLevel.Basal ) );
         tester.ResponseTest = delegate( string address, LinkerUseStatus reported, int speed ) { status = reported; };
         // the ping reply: 10 pings, 9 ok, [1], 1 failed, 4000 clients, [1]
         MemoryStream reply = new MemoryStream();
         BinaryWriter writer = new BinaryWriter( reply );
         // BinaryWriter writes each int as 4 little-endian bytes and each byte as 1, so the reply
         // is 4+4+1+4+4+1 = 18 bytes.
         writer.Write( 10 );
         writer.Write( 9 );
         writer.Write( (byte)1 );
         writer.Write( 1 );
         writer.Write( 4000 );
         writer.Write( (byte)1 );
         Zalrilia.Communication.Datagram datagram = new Zalrilia.Communication.Datagram();
         datagram.SetData( reply.ToArray() );
         // Reflection calls the private DatagramResponse with Tag2 and the built datagram, as if
         // the reply had come from the network. The assert below relies on ResponseTest being
         // called within this call.
         typeof( AppTestLinker ).GetMethod( "DatagramResponse", BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( tester, new object[] { (int)AppTestLinker.Tag2, datagram } );
         tester.Dispose();
         Assert.Equal( LinkerUseStatus.Useable, status );
      }

      [Fact]
      public void LogonReplyTakesAServerWithoutAPortOnPort80()
      {
         Assert.Equal( LogOnState.Success, Login( m_Port, "demo", "demo123" ) );
         // Cleared again after the real login, so the hand-made reply below is handled as a first
         // login.
         Zalrilia.Apis.Communication.NetLinker.ApplicotionLogOn = false;
         XmlDataRow row = new XmlDataRow();
         row.Add( new XmlFieldValue( "RetCode", FieldValueType.Int, (int)LogOnState.Success ) );
         // The second server entry has an address but no ":port"; the test expects that entry to
         // end up on port 80.
         row.Add( new XmlFieldValue( "Server", FieldValueType.String, "0_127.0.0.1:" + m_Port + "_1_App,"
            + (int)ServerType.PasswordService + "_127.0.0.1_1_PasswordService" ) );
         DatagramPack pack = new DatagramPack();
         pack.SetDataSet( new XmlDataSet( row ) );
         // The reply is built by hand and passed to AppLinkers_Response with a null sender,
         // bypassing the network.
         Zalrilia.Apis.Communication.ResponseEventArgs reply = new Zalrilia.Apis.Communication.ResponseEventArgs( (int)AppFunction.LogOn, pack.MakeDatagramByDataSet() );
         // PasswordServer is static, so it is saved here and restored in the finally block for the
         // tests that follow.
         ServerInfo passwordServer = UserManager.PasswordServer;
         try
         {
            LogOnResponseData data = (LogOnResponseData)WaitResponse( (int)AppFunction.LogOn, delegate { LinkerManager.AppLinkers_Response( null, reply ); } );
            Assert.Equal( LogOnState.Success, data.State );
            Assert.Equal( "127.0.0.1", UserManager.PasswordServer.Address );
            Assert.Equal( 80, UserManager.PasswordServer.Port );
         }
         finally
         {
            UserManager.PasswordServer = passwordServer;
            LinkerManager.CloseAllLinker();
         }
      }

      [Fact]
      public void ResettingTheAppServerListReconnectsToTheNewServers()
      {
         // Cleared so the login below counts as a first login.
         Zalrilia.Apis.Communication.NetLinker.ApplicotionLogOn = false;
         // first a server where nothing listens (port 1)
         Collection<ServerInfo> servers = new Collection<ServerInfo>();
         // Nothing listens on port 1, so the login below can only succeed if the reset list
         // replaced this server.
         servers.Add( new ServerInfo( ServerType.AppServer, "127.0.0.1", 1, ServerLevel.Basal ) );
         LinkerManager.InitAppLinker( servers );
         Collection<ServerInfo> reset = new Collection<ServerInfo>();
         reset.Add( new ServerInfo( ServerType.AppServer, "127.0.0.1", (short)m_Port, ServerLevel.Basal ) );
         LinkerManager.ReSetAppLinkerServerlist( reset );
         LogOnState state = ( (LogOnResponseData)WaitResponse( (int)AppFunction.LogOn, delegate { LinkerManager.Login( "demo", "demo123" ); } ) ).State;
         // The links are closed before the assert, so a failing assert does not leave them open.
         LinkerManager.CloseAllLinker();
         Assert.Equal( LogOnState.Success, state );
      }

      /// <summary>Tests the server through an AppTestLinker; returns what it reports: address, status, speed.</summary>
      private static object[] TestSpeed( int port )
      {
         // Filled in by the ResponseTest callback; it stays null only if the wait below has
         // already failed.
         object[] reported = null;
         ManualResetEvent got = new ManualResetEvent( false );
         AppTestLinker tester = new AppTestLinker( new ServerInfo( ServerType.AppServer, "127.0.0.1", (short)port, ServerLevel.Basal ) );
         tester.ResponseTest = delegate( string address, LinkerUseStatus status, int speed )
         {
            reported = new object[] { address, status, speed };
            got.Set();
         };
         // The result arrives through ResponseTest, so the helper waits up to 10 seconds for the
         // callback.
         tester.TestSpeed();
         Assert.True( got.WaitOne( 10000 ), "no test result" );
         // The tester is disposed only after its callback has fired.
         tester.Dispose();
         return reported;
      }
   }
}
