// Stand-in server: stands in for the application and quote server the client logs in to.
// Push handlers: what the quote server pushes on a quote link for the goods groups of
// Data/goods.xml (Groups: exchange, goods type and the open, close and clear times): the trading
// date ('T'), the open/close times ('O') and the exchange changes ('R') as HistoryQuote2 packets
// (the layouts LinkerManager.netLinkers_HisQuoteMsg reads), then the quote control (HQControl,
// 128 bytes) and reckon (HQControlReckon, 132 bytes) messages (the layouts
// NetLinker.ResolverQuoteControl reads). Those of the nominal exchange's groups (Nominal="true") are
// pushed on the trading-date request (ReqHisQuote.ReqQuoteExchangeDate, which the client sends only
// on link 999, the nominal quote link), those of the other groups when a quote link has asked for its
// quote permission (its first request after connecting, QuoteHandlers).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Zalrilia.Communication;
using Zalrilia.Messages;

namespace QuoteServer.Handlers
{
   /// <summary>
   /// 行情链路的推送：交易日、开收盘、交易所变动、行情控制与计价控制
   /// </summary>
   internal static class PushHandlers
   {
      /// <summary>请求行情时间（ReqHisQuote.ReqQuoteExchangeDate，见 LinkerManager.LinksAndEnums.cs）</summary>
      private const int ReqQuoteExchangeDate = 4;

      /// <summary>行情控制消息的状态（QuoteControlMessage，见 ChartModel.cs）：开市、收市</summary>
      private const byte QuoteOpen = 4;
      private const byte QuoteClose = 5;

      /// <summary>推送中时间的起点（ApplicationParamater.BasicDateTime）</summary>
      private static readonly DateTime BasicDateTime = new DateTime( 1970, 1, 1, 8, 0, 0 );

      public static void Register( Dispatcher dispatcher )
      {
         dispatcher.Add( (int)ControlFunction.HistoryMerge30SecondQuote, ReqQuoteExchangeDate, ExchangeDate );
      }

      /// <summary>交易日请求（不带数据，名义行情链路发出）：推送名义交易所的品种组</summary>
      private static void ExchangeDate( Session session, Datagram datagram )
      {
         Push( session, "Groups/Group[@Nominal='true']" );
      }

      /// <summary>行情权限之后：推送名义交易所以外的品种组</summary>
      public static void Push( Session session )
      {
         Push( session, "Groups/Group[not(@Nominal='true')]" );
      }

      /// <summary>
      /// 推送交易日、各品种组的开收盘与交易所变动，再推送各交易所的行情控制和各品种组的计价控制：
      /// 品种组及其开盘、收盘、清算时刻（hhmm）取自 goods.xml 的 Groups（Market.Data）
      /// </summary>
      private static void Push( Session session, string path )
      {
         XmlNodeList groups = Market.Of( session.Server ).Data.SelectNodes( path );
         DateTime now = DateTime.Now;
         DateTime date = TradeDate( now );

         session.SendRaw( PrimaryFunction.HistoryQuote2, 0, TransactionDate( groups, date ) );
         foreach ( XmlElement group in groups )
         {
            session.SendRaw( PrimaryFunction.HistoryQuote2, 0, OpenClose( group ) );
         }
         session.SendRaw( PrimaryFunction.HistoryQuote2, 0, ExchangeChanges( groups, date, now ) );
         // 交易所：其任一品种组开市即为开市
         SortedDictionary<int, bool> exchanges = new SortedDictionary<int, bool>();
         foreach ( XmlElement group in groups )
         {
            int exchange = int.Parse( group.GetAttribute( "Exchange" ), CultureInfo.InvariantCulture );
            exchanges[exchange] = ( exchanges.ContainsKey( exchange ) && exchanges[exchange] ) || IsOpen( group, now );
         }
         foreach ( KeyValuePair<int, bool> exchange in exchanges )
         {
            session.SendRaw( PrimaryFunction.HQControl, 0, QuoteControl( 128, exchange.Key, 0, exchange.Value ? QuoteOpen : QuoteClose, date ) );
         }
         foreach ( XmlElement group in groups )
         {
            session.SendRaw( PrimaryFunction.HQControlReckon, 0, QuoteControl( 132, int.Parse( group.GetAttribute( "Exchange" ), CultureInfo.InvariantCulture ),
               int.Parse( group.GetAttribute( "Sort" ), CultureInfo.InvariantCulture ), IsOpen( group, now ) ? QuoteOpen : QuoteClose, date ) );
         }
         QuoteServerHost.Write( session + " pushed trading date " + date.ToString( "yyyy-MM-dd" ) + " for " + groups.Count + " goods groups" );
      }

      /// <summary>交易日：当天，周末为之前的星期五</summary>
      private static DateTime TradeDate( DateTime now )
      {
         DateTime date = now.Date;
         while ( date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday )
         {
            date = date.AddDays( -1 );
         }
         return date;
      }

      /// <summary>交易日当天在品种组的开盘与收盘之间为开市</summary>
      private static bool IsOpen( XmlElement group, DateTime now )
      {
         string time = now.ToString( "HHmm", CultureInfo.InvariantCulture );
         return now.Date == TradeDate( now )
            && string.CompareOrdinal( time, group.GetAttribute( "Open" ) ) >= 0
            && string.CompareOrdinal( time, group.GetAttribute( "Close" ) ) < 0;
      }

      /// <summary>
      /// 交易日 'T'：第 1-9 字节不用（0），从第 10 字节起每个品种组一条 6 字节记录
      /// [交易所][商品类型][int32 交易日零点距 BasicDateTime 的秒数]
      /// </summary>
      private static byte[] TransactionDate( XmlNodeList groups, DateTime date )
      {
         MemoryStream stream = new MemoryStream();
         BinaryWriter writer = new BinaryWriter( stream );
         writer.Write( (byte)'T' );
         writer.Write( new byte[9] );
         foreach ( XmlElement group in groups )
         {
            WriteGroup( writer, group );
            writer.Write( Seconds( date ) );
         }
         writer.Flush();
         return stream.ToArray();
      }

      /// <summary>
      /// 开收盘 'O'：[交易所][商品类型]，再六个 4 字节 ASCII 字段（不足补 0）：
      /// 开盘、收盘、清算、预收盘（空）、标志（"1"）、第三时刻（空）
      /// </summary>
      private static byte[] OpenClose( XmlElement group )
      {
         MemoryStream stream = new MemoryStream();
         BinaryWriter writer = new BinaryWriter( stream );
         writer.Write( (byte)'O' );
         WriteGroup( writer, group );
         foreach ( string text in new string[] { group.GetAttribute( "Open" ), group.GetAttribute( "Close" ), group.GetAttribute( "Clear" ), "", "1", "" } )
         {
            writer.Write( Ascii4( text ) );
         }
         writer.Flush();
         return stream.ToArray();
      }

      /// <summary>
      /// 交易所变动 'R'：从第 1 字节起每个品种组一条 30 字节记录，首尾相接：
      /// [交易所][商品类型]，六个 4 字节 ASCII 字段：交易所代码、商品代码（空）、新类型代码（空）、
      /// 新标记（交易日 MMdd）、标记（"O" 开市 / "C" 收市）、上次标记（上一交易日 MMdd），
      /// 再 [int32 变动时间（交易日的开盘）距 BasicDateTime 的秒数]
      /// </summary>
      private static byte[] ExchangeChanges( XmlNodeList groups, DateTime date, DateTime now )
      {
         MemoryStream stream = new MemoryStream();
         BinaryWriter writer = new BinaryWriter( stream );
         writer.Write( (byte)'R' );
         foreach ( XmlElement group in groups )
         {
            WriteGroup( writer, group );
            foreach ( string text in new string[] { group.GetAttribute( "Exchange" ), "", "", date.ToString( "MMdd", CultureInfo.InvariantCulture ),
               IsOpen( group, now ) ? "O" : "C", TradeDate( date.AddDays( -1 ) ).ToString( "MMdd", CultureInfo.InvariantCulture ) } )
            {
               writer.Write( Ascii4( text ) );
            }
            writer.Write( Seconds( date + TimeSpan.ParseExact( group.GetAttribute( "Open" ), "hhmm", CultureInfo.InvariantCulture ) ) );
         }
         writer.Flush();
         return stream.ToArray();
      }

      /// <summary>
      /// 行情控制（128 字节：交易所 int32@88，交易日@96）或计价控制（132 字节：交易所@88，品种组@92，
      /// 交易日@100）；状态在第 13 字节，交易日为 GB2312 "yyyyMMdd"，30 字节以 0 结尾，其余字节为 0
      /// </summary>
      private static byte[] QuoteControl( int length, int exchange, int group, byte state, DateTime date )
      {
         byte[] data = new byte[length];
         data[13] = state;
         BitConverter.GetBytes( exchange ).CopyTo( data, 88 );
         int dateOffset = 96;
         if ( length == 132 )
         {
            BitConverter.GetBytes( group ).CopyTo( data, 92 );
            dateOffset = 100;
         }
         Encoding.GetEncoding( "gb2312" ).GetBytes( date.ToString( "yyyyMMdd", CultureInfo.InvariantCulture ) ).CopyTo( data, dateOffset );
         return data;
      }

      /// <summary>[交易所][商品类型]，各一个字节</summary>
      private static void WriteGroup( BinaryWriter writer, XmlElement group )
      {
         writer.Write( byte.Parse( group.GetAttribute( "Exchange" ), CultureInfo.InvariantCulture ) );
         writer.Write( byte.Parse( group.GetAttribute( "Sort" ), CultureInfo.InvariantCulture ) );
      }

      private static int Seconds( DateTime time )
      {
         return (int)( time - BasicDateTime ).TotalSeconds;
      }

      private static byte[] Ascii4( string text )
      {
         byte[] field = new byte[4];
         Encoding.ASCII.GetBytes( text ).CopyTo( field, 0 );
         return field;
      }
   }
}
