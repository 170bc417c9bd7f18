// Stand-in server: stands in for the application and quote server the client logs in to.
// Broker handlers, from Data/brokers.xml (see its header):
// - Broker list (Tag Notify, Tag2 AppFunction.BrokerList 4033, LinkerManager.RequestCache): a cached list, one reply row per
//   broker (Code, Abbreviation, Name), Primary MDATE the time of the list; none when the request's MDATE is not earlier.
// - Broker queue (Tag HistoryMerge30SecondQuote, Tag2 ReqHisQuote.ReqHisQuoteTik, LinkerManager.RequestHKBroker): records of
//   [exchange byte][type 't'][code, UTF-8, padded left to 6][0]. For each Hong Kong goods asked for, a HistoryQuote2 packet
//   (Tag2 the same) [type 't'][exchange][code, UTF-8][0], then the bid side and the ask side, each
//   [byte tier count] and per tier [byte broker count] and the brokers' codes [UTF-8][0]. Tier 0 is the best price (the first
//   level of the Market's book), tier n the level n steps away; each level holds 0 to 4 brokers (the best at least one), chosen
//   by the goods, the side and the level's price.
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
   /// 经纪清单与港股经纪队列
   /// </summary>
   internal static class BrokerHandlers
   {
      /// <summary>AppFunction.BrokerList（见 LinkerManager.LinksAndEnums.cs）</summary>
      private const int BrokerList = 4033;

      /// <summary>ReqHisQuote.ReqHisQuoteTik（见 LinkerManager.LinksAndEnums.cs）</summary>
      private const int ReqHisQuoteTik = 1;

      /// <summary>经纪队列请求的类型（LinkerManager.RequestHKBroker 的 "t"）</summary>
      private const byte BrokerType = (byte)'t';

      /// <summary>港股的交易所代码</summary>
      private const string HKExchange = "81";

      /// <summary>盘口档数</summary>
      private const int Levels = 5;

      public static void Register( Dispatcher dispatcher )
      {
         dispatcher.Add( (int)PrimaryFunction.Notify, BrokerList, Brokers );
         dispatcher.Add( (int)ControlFunction.HistoryMerge30SecondQuote, ReqHisQuoteTik, Queue );
      }

      /// <summary>经纪清单：每个经纪一行 Code、Abbreviation、Name</summary>
      private static void Brokers( Session session, Datagram datagram )
      {
         XmlElement data = Load( session );
         DateTime time = DateTime.Parse( data.GetAttribute( "MDate" ), CultureInfo.InvariantCulture );
         XmlDataSet request = MessageDataResolver.ToXmlDataSet( MessageDataResolver.FromDatagram( datagram ) );
         XmlFieldValue have = request.Primary["MDATE"];
         string text = have == null || have.Value == null ? "" : Convert.ToString( have.Value, CultureInfo.InvariantCulture );
         XmlDataTable table = new XmlDataTable( "Broker" );
         if ( text == "" || DateTime.Parse( text, CultureInfo.InvariantCulture ) < time )
         {
            foreach ( XmlElement broker in data.SelectNodes( "Broker" ) )
            {
               XmlDataRow row = new XmlDataRow();
               foreach ( string key in new string[] { "Code", "Abbreviation", "Name" } )
               {
                  row.Add( new XmlFieldValue( key, FieldValueType.String, broker.GetAttribute( key ) ) );
               }
               table.Add( row );
            }
         }
         XmlDataRow primary = new XmlDataRow();
         primary.Add( new XmlFieldValue( "MDATE", FieldValueType.String, time.ToString( "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture ) ) );
         session.SendXml( PrimaryFunction.CommodityQuote, BrokerList, primary, table );
         QuoteServerHost.Write( session + " cached list " + BrokerList + ": " + table.Count + " rows" );
      }

      /// <summary>经纪队列：请求中每个港股商品一个应答</summary>
      private static void Queue( Session session, Datagram datagram )
      {
         Market market = Market.Of( session.Server );
         List<string> codes = new List<string>();
         foreach ( XmlElement broker in Load( session ).SelectNodes( "Broker" ) )
         {
            codes.Add( broker.GetAttribute( "Code" ) );
         }
         using ( BinaryReader reader = new BinaryReader( new MemoryStream( datagram.GetData() ) ) )
         {
            while ( reader.BaseStream.Position < reader.BaseStream.Length )
            {
               string exchange = reader.ReadByte().ToString( CultureInfo.InvariantCulture );
               byte type = reader.ReadByte();
               MarketGoods goods = market.Find( exchange, ReadCode( reader ) );
               if ( type == BrokerType && goods != null && goods.Exchange == HKExchange )
               {
                  session.SendRaw( PrimaryFunction.HistoryQuote2, ReqHisQuoteTik, Reply( market, goods, codes ) );
               }
            }
         }
      }

      private static byte[] Reply( Market market, MarketGoods goods, List<string> codes )
      {
         using ( MemoryStream stream = new MemoryStream() )
         {
            BinaryWriter writer = new BinaryWriter( stream );
            writer.Write( BrokerType );
            writer.Write( byte.Parse( goods.Exchange, CultureInfo.InvariantCulture ) );
            WriteCode( writer, goods.Code );
            lock ( market )
            {
               WriteSide( writer, goods, codes, true );
               WriteSide( writer, goods, codes, false );
            }
            writer.Flush();
            return stream.ToArray();
         }
      }

      /// <summary>一侧的各档经纪（到最后一个有经纪的档为止）</summary>
      private static void WriteSide( BinaryWriter writer, MarketGoods goods, List<string> codes, bool bid )
      {
         List<List<string>> tiers = new List<List<string>>();
         int count = 0;
         for ( int level = 1; level <= Levels; level++ )
         {
            decimal price = bid ? goods.Bid( level ) : goods.Ask( level );
            Random random = new Random( Seed( goods.Code, price, bid ) );
            List<string> tier = new List<string>();
            int brokers = random.Next( level == 1 ? 1 : 0, 5 );
            for ( int i = 0; i < brokers && codes.Count > 0; i++ )
            {
               tier.Add( codes[random.Next( codes.Count )] );
            }
            tiers.Add( tier );
            if ( tier.Count > 0 )
            {
               count = level;
            }
         }
         writer.Write( (byte)count );
         for ( int i = 0; i < count; i++ )
         {
            writer.Write( (byte)tiers[i].Count );
            foreach ( string code in tiers[i] )
            {
               WriteCode( writer, code );
            }
         }
      }

      /// <summary>由商品代码、价格与买卖方向决定的种子：同一价位的队列不变</summary>
      private static int Seed( string code, decimal price, bool bid )
      {
         int seed = bid ? 17 : 31;
         foreach ( char c in code )
         {
            seed = unchecked( seed * 31 + c );
         }
         return unchecked( seed * 31 + (int)( price * 1000 ) );
      }

      private static XmlElement Load( Session session )
      {
         XmlDocument document = new XmlDocument();
         document.Load( Path.Combine( session.Server.Settings.DataFolder, "brokers.xml" ) );
         return document.DocumentElement;
      }

      private static void WriteCode( BinaryWriter writer, string code )
      {
         writer.Write( Encoding.UTF8.GetBytes( code ) );
         writer.Write( (byte)0 );
      }

      /// <summary>读以 0 结尾的 UTF-8 代码（去掉左补的空格）</summary>
      private static string ReadCode( BinaryReader reader )
      {
         List<byte> bytes = new List<byte>();
         byte b;
         while ( ( b = reader.ReadByte() ) != 0 )
         {
            bytes.Add( b );
         }
         return Encoding.UTF8.GetString( bytes.ToArray() ).Trim();
      }
   }
}
