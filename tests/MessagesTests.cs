/*
 * Checks the communication layer under the linkers, using real loopback sockets for the first two
 * tests and pure conversions for the last two. The datagram test joins a client TcpPoint to a
 * server TcpPoint, lets heartbeats flow and then sends one datagram whose header fields sit at
 * awkward ranges. The linker test shows that connecting again or re-initialising replaces the
 * trader's socket point and quits the old one. The conversion tests send an XmlDataSet through a
 * DatagramPack and back into a ParamaterDictionary, XmlDataSet and DataSet, and tick objects
 * through QuoteConverter's buffer. The class is not in the LinkerManager collection, so xunit may
 * run it alongside those classes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;
using Zalrilia.Apis.Communication;
using Zalrilia.Apis.Data;
using Zalrilia.Communication;
using Zalrilia.Messages;
using Zalrilia.Quote;

namespace Zalrilia.Tests
{
   public class MessagesTests
   {
      [Fact]
      public void DatagramArrivesWholeAndHeartbeatsAreSwallowed()
      {
         // Port 0 lets the system pick a free port, which is read back for the client.
         TcpListener listener = new TcpListener( IPAddress.Loopback, 0 );
         listener.Start();
         int port = ( (IPEndPoint)listener.LocalEndpoint ).Port;
         TcpPoint client = new TcpPoint( "127.0.0.1", port );
         // The client's connect is already pending, so AcceptSocket returns at once; stopping the
         // listener afterwards leaves the accepted socket open.
         TcpPoint server = new TcpPoint( listener.AcceptSocket() );
         listener.Stop();

         List<Datagram> received = new List<Datagram>();
         AutoResetEvent arrived = new AutoResetEvent( false );
         AutoResetEvent failed = new AutoResetEvent( false );
         // Handlers are attached before Open so no early datagram or state change is missed; both
         // events are set from the points' own threads.
         server.DatagramReceived += delegate( object sender, DatagramEventArgs e ) { received.Add( e.Datagram ); arrived.Set(); };
         server.StateChanged += delegate( object sender, CommunicationStateEventArgs e ) { if ( e.State == CommunicationState.ERROR ) failed.Set(); };
         server.Open();
         client.HeartbeatInterval = 1;
         client.HeartbeatEnabled = true;
         client.Open();
         Assert.Equal( CommunicationState.OPENED, client.State );
         Assert.Equal( "127.0.0.1", client.RemoteEndPoint.Address.ToString() );

         // Leaves time for heartbeats before the real datagram; the single received datagram below
         // shows the server raises no DatagramReceived for them.
         Thread.Sleep( 1300 );
         Datagram datagram = new Datagram();
         datagram.Tag = (byte)PrimaryFunction.Notify;
         // Tag2 must fit an unsigned 16-bit field, Mode checks that a negative value keeps its
         // sign, and 3000000000 is above int.MaxValue (2147483647), so SessionId must travel
         // unsigned.
         datagram.Tag2 = 4046;
         datagram.Mode = -7;
         datagram.SessionId = 3000000000;
         // The payload includes 0 and 255, so bytes at both ends of the range must come through
         // unchanged.
         datagram.SetData( new byte[] { 1, 0, 255, 9 } );
         client.Send( datagram );

         Assert.True( arrived.WaitOne( 5000 ) );
         Assert.Single( received );
         Datagram got = received[0];
         Assert.Equal( (byte)PrimaryFunction.Notify, got.Tag );
         Assert.Equal( (ushort)4046, got.Tag2 );
         Assert.Equal( -7, got.Mode );
         Assert.Equal( 3000000000u, got.SessionId );
         // The payload is read back through the receiving point's resolver, not taken from the
         // sent datagram.
         Assert.Equal( new byte[] { 1, 0, 255, 9 }, server.Resolver.ToByteArray( got ) );

         client.Dispose();
         // Disposing sets the client's state to QUIT at once; the server sees the closed
         // connection as an ERROR state change.
         Assert.Equal( CommunicationState.QUIT, client.State );
         Assert.True( failed.WaitOne( 5000 ) );
         server.Dispose();
      }

      [Fact]
      public void ALinkConnectedAgainOrMadeAnewClosesItsEarlierSocket()
      {
         // on a port that ServerInfo.Port (a short) holds
         TcpListener listener = null;
         // Tries ports from 29100 upward until one binds; the port is later cast to short, so it
         // must stay below 32768.
         for ( int port = 29100; listener == null; port++ )
         {
            try { listener = new TcpListener( IPAddress.Loopback, port ); listener.Start(); }
            catch ( SocketException ) { listener = null; }
         }
         NetLinker linker = new NetLinker();
         linker.ServerList.Add( new ServerInfo( ServerType.HKQuote, "127.0.0.1", (short)( (IPEndPoint)listener.LocalEndpoint ).Port, ServerLevel.Basal ) );
         linker.Connect();
         // Kept to check that the second Connect quits this point instead of leaving it open.
         TcpPoint first = linker.EpmTrader.TcpPoint;
         linker.Connect();
         Assert.Equal( CommunicationState.QUIT, first.State );
         TcpPoint second = linker.EpmTrader.TcpPoint;
         // Re-initialising also quits the current point, which the next assertion checks.
         linker.ReInitLinker();
         Assert.Equal( CommunicationState.QUIT, second.State );
         linker.Close();
         listener.Stop();
      }

      [Fact]
      public void XmlDataSetGoesToTextAndBackAsCallersReadIt()
      {
         XmlDataRow primary = new XmlDataRow();
         primary.Add( new XmlFieldValue( "RetCode", FieldValueType.Int, "1" ) );
         // The two XmlFieldValue constructors take the type and the value in opposite orders.
         primary.Add( new XmlFieldValue( "Server", "1_127.0.0.1:9000_0_HK", FieldValueType.String ) );
         XmlDataSet set = new XmlDataSet( primary );
         XmlDataTable notices = new XmlDataTable( "Notice" );
         for ( int i = 1; i <= 2; i++ )
         {
            XmlDataRow row = new XmlDataRow();
            row.Add( new XmlFieldValue( "id", FieldValueType.Int, i ) );
            // The "<" in the title checks that XML text escaping survives the round trip.
            row.Add( new XmlFieldValue( "NoticeTitle", FieldValueType.String, "标题 <" + i + ">" ) );
            notices.Add( row );
         }
         set.Add( notices );
         DatagramPack pack = new DatagramPack();
         pack.SetFunctionTag( (int)PrimaryFunction.CustomerMsg );
         pack.SetFunctionTag2( 150 );
         pack.SetDataSet( set );
         Datagram datagram = pack.MakeDatagramByDataSet();
         Assert.Equal( (byte)PrimaryFunction.CustomerMsg, datagram.Tag );
         Assert.Equal( (ushort)150, datagram.Tag2 );

         string xml = MessageDataResolver.FromDatagram( datagram );
         // The indexer gives null for a missing key instead of throwing, and RetCode comes back as
         // a value that casts to int.
         ParamaterDictionary pd = MessageDataResolver.ToParamaterDictionary( xml );
         Assert.Equal( 1, (int)pd["RetCode"] );
         Assert.Null( pd["Missing"] );

         XmlDataSet back = MessageDataResolver.ToXmlDataSet( xml );
         Assert.Equal( "1_127.0.0.1:9000_0_HK", back.Primary["Server"].Value );
         // Count holds the tables only; the primary row is kept apart in Primary.
         Assert.Equal( 1, back.Count );
         // Table 0, row 1: the second notice.
         Assert.Equal( "标题 <2>", back[0][1]["NoticeTitle"].Value );

         // ToDataSet puts the data tables first and the primary row in a last table of its own,
         // here Tables[1], with values read back as strings.
         DataSet ds = XmlDataSet.ToDataSet( back );
         Assert.Equal( 2, ds.Tables[0].Rows.Count );
         Assert.Equal( "标题 <1>", ds.Tables[0].Rows[0]["NoticeTitle"].ToString() );
         Assert.Equal( "1", ds.Tables[ds.Tables.Count - 1].Rows[0]["RetCode"].ToString() );

         // A reply with no tables (logon, password) has its Primary row as Tables[0].
         DatagramPack login = new DatagramPack();
         login.SetDataRow( primary );
         // A row-only datagram goes through the same text and back into a one-table DataSet.
         DataSet primaryOnly = XmlDataSet.ToDataSet( MessageDataResolver.ToXmlDataSet( MessageDataResolver.FromDatagram( login.MakeDatagramByDataRow() ) ) );
         Assert.Equal( "1", primaryOnly.Tables[0].Rows[0]["RetCode"].ToString() );
      }

      [Fact]
      public void TickBufferComesBackThroughQuoteConverter()
      {
         QuoteTik first = new QuoteTik();
         first.ExchangeCode = 81;
         // The leading spaces of the code must be kept, not trimmed.
         first.GoodsCode = "   700";
         first.AtTime = new DateTime( 2024, 3, 5, 10, 15, 30 );
         first.Fields[QuoteTikPart.Last] = 312.4m;
         // A decimal, a long above the int range and a string go in; all three come back as
         // strings, with 312.4 written with a dot.
         first.Fields[QuoteTikPart.TotalVolume] = 12345678901L;
         first.Fields[QuoteTikPart.Iep] = "N/A";
         QuoteTik second = new QuoteTik();
         second.ExchangeCode = 17;
         // A second tick with no time and no fields checks the defaults read back below.
         second.GoodsCode = "IF2406";

         QuoteTik[] tiks = QuoteConverter.FromBuffer( QuoteConverter.ToBuffer( new QuoteTik[] { first, second } ) );

         Assert.Equal( 2, tiks.Length );
         Assert.Equal( 81, tiks[0].ExchangeCode );
         Assert.Equal( "   700", tiks[0].GoodsCode );
         Assert.Equal( first.AtTime, tiks[0].AtTime );
         Assert.Equal( "312.4", tiks[0].Fields[QuoteTikPart.Last] );
         Assert.Equal( "12345678901", tiks[0].Fields[QuoteTikPart.TotalVolume] );
         Assert.Equal( "N/A", tiks[0].Fields[QuoteTikPart.Iep] );
         Assert.Equal( "IF2406", tiks[1].GoodsCode );
         // A tick without a time comes back with DateTime.MinValue and with no fields.
         Assert.Equal( DateTime.MinValue, tiks[1].AtTime );
         Assert.Empty( tiks[1].Fields );
      }
   }
}
