// Stand-in server: stands in for the application and quote server the client logs in to.
// History handlers: what the charts ask for.
// - History (quote link, Tag HistoryMerge30SecondQuote, Tag2 ReqHisQuote.ReqHisQuoteMultiLine,
//   LinkerManager.RequestHisQuoteChart → NetLinker.RequestHisQuoteData): the record
//   [exchange][goods group][type][code, UTF-8, padded left to 6][0][int16 bars][int32 start]
//   [int32 end] (seconds since 1970-01-01 08:00; start 0 = no bound). The type is the chart cycle
//   as a digit (CycleType): '3' day bars, '2' minute bars (the minute K-line), '1' the
//   time-share: the minute bars of one trading day, the last one up to the end; '0' ticks (none
//   kept: no bars). Day and minute bars are those within start and end, at most the newest
//   "bars" of them (HistoryBars). The reply is a HistoryQuote2 packet as
//   QuoteChartManager.ResponseHistoryData and the chart read it: a 10-byte header [type]
//   [exchange][code, UTF-8, padded left to 6][0][request number 0], then 36 bytes a bar, oldest
//   first: [int32 time, seconds since 1970-01-01 08:00][float32 open, high, low, close]
//   [double volume][double amount].
// - Mines (application link, Tag Notify, LinkerManager.RequestMine: FuncCode, Exchange, SecCode,
//   Start, End, Sort), answered from Data/mines.xml: the time-share mines (MineTimeShare 3030)
//   with the goods' mines dated from Start to End (information mine reply 3027: Primary
//   Exchange, SecCode; rows id, edittit, type, declaredate) and its adjustments in that time
//   (4041: rows InfoDate, BonusPShare, AllotPShare, SubdiPShare, ConsoPShare, CashPShare1,
//   ScashPShare1, AllotPrice, TrunPShare); the tick and broker mines (MineTick 3032,
//   MineMarketMakerInfo 3049) with none (3028 without rows).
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
   /// 图表：历史 K 线、信息地雷与复权
   /// </summary>
   internal static class HistoryHandlers
   {
      /// <summary>ReqHisQuote.ReqHisQuoteMultiLine（见 LinkerManager.LinksAndEnums.cs）</summary>
      private const int ReqHisQuoteMultiLine = 0;

      // AppFunction 功能号（见 LinkerManager.LinksAndEnums.cs）
      private const int InformationMine = 3027;
      private const int InformationMineSimply = 3028;
      private const int MineTimeShare = 3030;
      private const int MineTick = 3032;
      private const int InformationMineReright = 4041;
      private const int MineMarketMakerInfo = 3049;

      /// <summary>K 线与请求中时间的起点</summary>
      private static readonly DateTime BasicDateTime = new DateTime( 1970, 1, 1, 8, 0, 0 );

      /// <summary>复权记录的字段（mines.xml 的 Adjust 没有的为 0）</summary>
      private static readonly string[] AdjustFields = { "BonusPShare", "AllotPShare", "SubdiPShare", "ConsoPShare", "CashPShare1", "ScashPShare1", "AllotPrice", "TrunPShare" };

      public static void Register( Dispatcher dispatcher )
      {
         dispatcher.Add( (int)ControlFunction.HistoryMerge30SecondQuote, ReqHisQuoteMultiLine, History );
         dispatcher.Add( (int)PrimaryFunction.Notify, MineTimeShare, Mines );
         dispatcher.Add( (int)PrimaryFunction.Notify, MineTick, NoMines );
         dispatcher.Add( (int)PrimaryFunction.Notify, MineMarketMakerInfo, NoMines );
      }

      /// <summary>历史 K 线请求：按周期取该商品在起止时间内的 K 线</summary>
      private static void History( Session session, Datagram datagram )
      {
         byte exchange;
         char type;
         string code;
         int count;
         DateTime start;
         DateTime end;
         using ( BinaryReader reader = new BinaryReader( new MemoryStream( datagram.GetData() ) ) )
         {
            exchange = reader.ReadByte();
            reader.ReadByte();
            type = (char)reader.ReadByte();
            List<byte> bytes = new List<byte>();
            byte b;
            while ( ( b = reader.ReadByte() ) != 0 )
            {
               bytes.Add( b );
            }
            code = Encoding.UTF8.GetString( bytes.ToArray() ).Trim();
            count = reader.ReadInt16();
            start = BasicDateTime.AddSeconds( reader.ReadInt32() );
            end = BasicDateTime.AddSeconds( reader.ReadInt32() );
         }
         Market market = Market.Of( session.Server );
         MarketGoods goods = market.Find( exchange.ToString( CultureInfo.InvariantCulture ), code );
         List<HistoryBar> bars = goods == null ? new List<HistoryBar>() : Bars( market, goods, type, count, start, end );
         using ( MemoryStream stream = new MemoryStream() )
         {
            BinaryWriter writer = new BinaryWriter( stream );
            writer.Write( (byte)type );
            writer.Write( exchange );
            byte[] ware = new byte[6];
            byte[] text = Encoding.UTF8.GetBytes( code.PadLeft( 6 ) );
            Array.Copy( text, ware, Math.Min( 6, text.Length ) );
            writer.Write( ware );
            writer.Write( (byte)0 );
            writer.Write( (byte)0 );
            foreach ( HistoryBar bar in bars )
            {
               writer.Write( (int)( bar.Time - BasicDateTime ).TotalSeconds );
               writer.Write( (float)bar.Open );
               writer.Write( (float)bar.High );
               writer.Write( (float)bar.Low );
               writer.Write( (float)bar.Close );
               writer.Write( (double)bar.Volume );
               writer.Write( (double)bar.Amount );
            }
            writer.Flush();
            session.SendRaw( PrimaryFunction.HistoryQuote2, ReqHisQuoteMultiLine, stream.ToArray() );
         }
         QuoteServerHost.Write( session + " history " + type + " of " + exchange + " " + code + " from " + start.ToString( "yyyy-MM-dd HH:mm" )
            + " to " + end.ToString( "yyyy-MM-dd HH:mm" ) + ": " + bars.Count + " bars" );
      }

      /// <summary>
      /// 周期 type 在 start 到 end 之间的 K 线，至多最新的 count 根（分时：一个交易日的全部分钟）
      /// </summary>
      private static List<HistoryBar> Bars( Market market, MarketGoods goods, char type, int count, DateTime start, DateTime end )
      {
         DateTime now = DateTime.Now;
         DateTime tradeDate = HistoryBars.TradeDate( now );
         List<HistoryBar> bars = new List<HistoryBar>();
         switch ( type )
         {
            case '3':
               foreach ( HistoryBar bar in HistoryBars.Days( market, goods, tradeDate ) )
               {
                  if ( bar.Time >= start.Date && bar.Time <= end )
                  {
                     bars.Add( bar );
                  }
               }
               break;
            case '2':
               // 从最近的交易日往前取，够 count 根或早于 start（或保存的第一天）为止
               DateTime first = HistoryBars.Days( market, goods, tradeDate )[0].Time;
               for ( DateTime day = Min( end.Date, tradeDate ); day >= start.Date && day >= first && ( count <= 0 || bars.Count < count ); day = day.AddDays( -1 ) )
               {
                  if ( HistoryBars.IsTradingDay( day ) )
                  {
                     List<HistoryBar> minutes = HistoryBars.Minutes( market, goods, day, now ).FindAll( delegate( HistoryBar bar ) { return bar.Time >= start && bar.Time <= end; } );
                     bars.InsertRange( 0, minutes );
                  }
               }
               break;
            case '1':
               DateTime date = HistoryBars.TradeDate( Min( end.Date, tradeDate ) );
               return HistoryBars.Minutes( market, goods, date, now ).FindAll( delegate( HistoryBar bar ) { return bar.Time >= start && bar.Time <= end; } );
         }
         if ( count > 0 && bars.Count > count )
         {
            bars.RemoveRange( 0, bars.Count - count );
         }
         return bars;
      }

      private static DateTime Min( DateTime a, DateTime b )
      {
         return a < b ? a : b;
      }

      /// <summary>
      /// 分时图地雷：该商品 Start 到 End（按日）之间的信息地雷（3027）与复权（4041）
      /// </summary>
      private static void Mines( Session session, Datagram datagram )
      {
         XmlDataRow request = ReadPrimary( datagram );
         string exchange = Text( request, "Exchange" );
         string code = Text( request, "SecCode" );
         DateTime from = Text( request, "Start" ) == "" ? DateTime.MinValue : DateTime.Parse( Text( request, "Start" ), CultureInfo.InvariantCulture ).Date;
         DateTime to = Text( request, "End" ) == "" ? DateTime.MaxValue : DateTime.Parse( Text( request, "End" ), CultureInfo.InvariantCulture ).Date;
         DateTime tradeDate = HistoryBars.TradeDate( DateTime.Now );
         XmlDocument document = new XmlDocument();
         document.Load( Path.Combine( session.Server.Settings.DataFolder, "mines.xml" ) );
         XmlDataTable mines = new XmlDataTable( "Mine" );
         XmlDataTable adjustments = new XmlDataTable( "Adjust" );
         foreach ( XmlElement item in document.DocumentElement.SelectNodes( "Mine | Adjust" ) )
         {
            DateTime date = TradingDaysBack( tradeDate, int.Parse( item.GetAttribute( "DaysBack" ), CultureInfo.InvariantCulture ) );
            if ( item.GetAttribute( "Exchange" ) != exchange || item.GetAttribute( "SecCode" ) != code || date < from || date > to )
            {
               continue;
            }
            XmlDataRow row = new XmlDataRow();
            if ( item.Name == "Mine" )
            {
               row.Add( new XmlFieldValue( "id", FieldValueType.String, item.GetAttribute( "Id" ) ) );
               row.Add( new XmlFieldValue( "edittit", FieldValueType.String, item.GetAttribute( "Title" ) ) );
               row.Add( new XmlFieldValue( "type", FieldValueType.Int, int.Parse( item.GetAttribute( "Type" ), CultureInfo.InvariantCulture ) ) );
               row.Add( new XmlFieldValue( "declaredate", FieldValueType.Datetime, date ) );
               mines.Add( row );
            }
            else
            {
               row.Add( new XmlFieldValue( "InfoDate", FieldValueType.Datetime, date ) );
               foreach ( string field in AdjustFields )
               {
                  row.Add( new XmlFieldValue( field, FieldValueType.String, item.HasAttribute( field ) ? item.GetAttribute( field ) : "0" ) );
               }
               adjustments.Add( row );
            }
         }
         session.SendXml( PrimaryFunction.CustomerMsg, InformationMine, Goods( exchange, code ), mines );
         session.SendXml( PrimaryFunction.CustomerMsg, InformationMineReright, Goods( exchange, code ), adjustments );
         QuoteServerHost.Write( session + " mines of " + exchange + " " + code + ": " + mines.Count + ", adjustments: " + adjustments.Count );
      }

      /// <summary>分笔与经纪人地雷：没有保存，应答不带行</summary>
      private static void NoMines( Session session, Datagram datagram )
      {
         XmlDataRow request = ReadPrimary( datagram );
         session.SendXml( PrimaryFunction.CustomerMsg, InformationMineSimply, Goods( Text( request, "Exchange" ), Text( request, "SecCode" ) ) );
      }

      /// <summary>交易日之前第 days 个交易日（0 为交易日本身）</summary>
      private static DateTime TradingDaysBack( DateTime tradeDate, int days )
      {
         DateTime date = tradeDate;
         while ( days > 0 )
         {
            date = date.AddDays( -1 );
            if ( HistoryBars.IsTradingDay( date ) )
            {
               days--;
            }
         }
         return date;
      }

      private static XmlDataRow Goods( string exchange, string code )
      {
         XmlDataRow row = new XmlDataRow();
         row.Add( new XmlFieldValue( "Exchange", FieldValueType.String, exchange ) );
         row.Add( new XmlFieldValue( "SecCode", FieldValueType.String, code ) );
         return row;
      }

      private static XmlDataRow ReadPrimary( Datagram datagram )
      {
         return MessageDataResolver.ToXmlDataSet( MessageDataResolver.FromDatagram( datagram ) ).Primary;
      }

      /// <summary>字段的文本，没有该字段时为空串</summary>
      private static string Text( XmlDataRow row, string key )
      {
         XmlFieldValue field = row[key];
         return field == null || field.Value == null ? "" : Convert.ToString( field.Value, CultureInfo.InvariantCulture );
      }
   }
}
