// Stand-in server: stands in for the application and quote server the client logs in to.
// Request handlers: the application requests of the main window other than logon and cached lists
// (Tag Notify, or Notice for notices; Tag2 = the AppFunction code), answered from the data files
// notices.xml, warrants.xml, goodsvalues.xml, selector.xml and distill.xml with the fields
// LinkerManager's reply handlers read. Where the client sends one code and handles the reply
// under another, the reply carries the code of the client's handler: warrant list 4063 → warrant
// data 4046; goods value 4056 → quote companion data 4039; index content (factor data 4055) →
// factor content 4025; data distill data 4067 → distill content 4068.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Zalrilia.Communication;
using Zalrilia.Messages;

namespace QuoteServer.Handlers
{
   /// <summary>
   /// 公告、权证、品种值、条件选股与数据一览的请求
   /// </summary>
   internal static class RequestHandlers
   {
      // AppFunction 功能号（见 LinkerManager.LinksAndEnums.cs）
      private const int NoticePublishRequest = 150;
      private const int FactorList = 4024;
      private const int FactorContent = 4025;
      private const int AdditionalQuoteData = 4039;
      private const int FactorOption = 4040;
      private const int WarrantData = 4046;
      private const int FactorData = 4055;
      private const int ExchangeClassPrice = 4056;
      private const int WarrantList = 4063;
      private const int DataExtractorList = 4064;
      private const int DataExtractorData = 4067;
      private const int ReqDataDistllContent = 4068;

      public static void Register( Dispatcher dispatcher )
      {
         dispatcher.Add( (int)PrimaryFunction.Notice, NoticePublishRequest, Notices );
         dispatcher.Add( (int)PrimaryFunction.Notify, WarrantList, Warrants );
         dispatcher.Add( (int)PrimaryFunction.Notify, ExchangeClassPrice, GoodsValue );
         dispatcher.Add( (int)PrimaryFunction.Notify, FactorList, Factors );
         dispatcher.Add( (int)PrimaryFunction.Notify, FactorOption, FactorOptionOrContent );
         dispatcher.Add( (int)PrimaryFunction.Notify, FactorData, FactorOptionOrContent );
         dispatcher.Add( (int)PrimaryFunction.Notify, DataExtractorList, DistillCatalog );
         dispatcher.Add( (int)PrimaryFunction.Notify, DataExtractorData, DistillContent );
      }

      /// <summary>
      /// 公告（GroupCode、MDATE）：该用户组（及全部用户组）的 MDATE 之后的公告，
      /// 每行 id、NoticeTitle、NoticeContent、PublisherDate、mdate
      /// </summary>
      private static void Notices( Session session, Datagram datagram )
      {
         XmlDataRow request = ReadRequest( datagram ).Primary;
         string group = Text( request, "GroupCode" );
         DateTime after = ParseTime( Text( request, "MDATE" ) );
         XmlDataTable table = new XmlDataTable( "Notice" );
         foreach ( XmlElement notice in Load( session, "notices.xml" ).SelectNodes( "Notice" ) )
         {
            DateTime mdate = ParseTime( notice.GetAttribute( "MDate" ) );
            if ( ( notice.GetAttribute( "Group" ) == "" || notice.GetAttribute( "Group" ) == group ) && mdate > after )
            {
               table.Add( Row( "id", FieldValueType.String, notice.GetAttribute( "Id" ),
                  "NoticeTitle", FieldValueType.String, notice.GetAttribute( "Title" ),
                  "NoticeContent", FieldValueType.String, notice.InnerText.Trim(),
                  "PublisherDate", FieldValueType.Datetime, ParseTime( notice.GetAttribute( "Publisher" ) ),
                  "mdate", FieldValueType.Datetime, mdate ) );
            }
         }
         session.SendXml( PrimaryFunction.CustomerMsg, NoticePublishRequest, Row( "RsCount", FieldValueType.Int, table.Count ), table );
      }

      /// <summary>
      /// 权证列表（Exchange、WrtCodes）→ 权证数据 4046：代码或正股为所请求代码之一的权证，字段同 warrants.xml，
      /// 另加距最后交易日的天数 days
      /// </summary>
      private static void Warrants( Session session, Datagram datagram )
      {
         XmlDataRow request = ReadRequest( datagram ).Primary;
         List<string> codes = new List<string>( Text( request, "WrtCodes" ).Split( ',' ) );
         XmlDataTable table = new XmlDataTable( "Warrant" );
         foreach ( XmlElement warrant in Load( session, "warrants.xml" ).SelectNodes( "Warrant" ) )
         {
            if ( warrant.GetAttribute( "Exchange" ) == Text( request, "Exchange" )
               && ( codes.Contains( warrant.GetAttribute( "WrtCode" ) ) || codes.Contains( warrant.GetAttribute( "Underlying" ) ) ) )
            {
               XmlDataRow row = new XmlDataRow();
               foreach ( string key in new string[] { "Exchange", "WrtCode", "ImplVlt", "EntRatio", "Strike", "MktTot", "Tot", "CallPrice",
                  "mktno", "btno", "btavg", "sdno", "sdavg", "lasttdate" } )
               {
                  row.Add( new XmlFieldValue( key, FieldValueType.String, warrant.GetAttribute( key ) ) );
               }
               int days = ( ParseTime( warrant.GetAttribute( "lasttdate" ) ) - DateTime.Today ).Days;
               row.Add( new XmlFieldValue( "days", FieldValueType.Int, Math.Max( days, 0 ) ) );
               table.Add( row );
            }
         }
         session.SendXml( PrimaryFunction.CommodityQuote, WarrantData, Row( "RsCount", FieldValueType.Int, table.Count ), table );
      }

      /// <summary>
      /// 品种值（Exchange、SecCode）→ 行情伴生数据 4039：主数据 Exchange、StockCode，一行 High52、Low52、TraVolMin、MktVal；
      /// 没有该品种的数据时不带表
      /// </summary>
      private static void GoodsValue( Session session, Datagram datagram )
      {
         XmlDataRow request = ReadRequest( datagram ).Primary;
         string exchange = Text( request, "Exchange" );
         string code = Text( request, "SecCode" );
         XmlDataRow primary = Row( "Exchange", FieldValueType.String, exchange, "StockCode", FieldValueType.String, code );
         foreach ( XmlElement goods in Load( session, "goodsvalues.xml" ).SelectNodes( "Goods" ) )
         {
            if ( goods.GetAttribute( "Exchange" ) == exchange && goods.GetAttribute( "Code" ) == code )
            {
               XmlDataTable table = new XmlDataTable( "GoodsValue" );
               table.Add( Row( "High52", FieldValueType.String, goods.GetAttribute( "High52" ),
                  "Low52", FieldValueType.String, goods.GetAttribute( "Low52" ),
                  "TraVolMin", FieldValueType.String, goods.GetAttribute( "TraVolMin" ),
                  "MktVal", FieldValueType.String, goods.GetAttribute( "MktVal" ) ) );
               session.SendXml( PrimaryFunction.CommodityQuote, AdditionalQuoteData, primary, table );
               return;
            }
         }
         session.SendXml( PrimaryFunction.CommodityQuote, AdditionalQuoteData, primary );
      }

      /// <summary>因素清单（缓存清单：FuncCode、MDATE）：每个因素一行 ID、Name、Unit、Compare、Value</summary>
      private static void Factors( Session session, Datagram datagram )
      {
         SendList( session, datagram, FactorList, Load( session, "selector.xml" ), "Factor", "ID", "Name", "Unit", "Compare", "Value" );
      }

      /// <summary>数据一览目录（缓存清单：FuncCode、MDATE）：每项一行 PID、Name、Unit</summary>
      private static void DistillCatalog( Session session, Datagram datagram )
      {
         SendList( session, datagram, DataExtractorList, Load( session, "distill.xml" ), "Item", "PID", "Name", "Unit" );
      }

      /// <summary>
      /// 缓存清单的应答：主数据 MDATE（清单的时间），请求的 MDATE 不早于清单的时间时不带行
      /// </summary>
      private static void SendList( Session session, Datagram datagram, int code, XmlElement data, string element, params string[] keys )
      {
         DateTime mdate = ParseTime( data.GetAttribute( "MDate" ) );
         XmlDataTable table = new XmlDataTable( element );
         string have = Text( ReadRequest( datagram ).Primary, "MDATE" );
         if ( have == "" || ParseTime( have ) < mdate )
         {
            foreach ( XmlElement item in data.SelectNodes( element ) )
            {
               XmlDataRow row = new XmlDataRow();
               foreach ( string key in keys )
               {
                  row.Add( new XmlFieldValue( key, FieldValueType.String, item.GetAttribute( key ) ) );
               }
               table.Add( row );
            }
         }
         session.SendXml( PrimaryFunction.CommodityQuote, code, Row( "MDATE", FieldValueType.String, data.GetAttribute( "MDate" ) ), table );
      }

      /// <summary>
      /// 选择因素清单（4040）：每个比较方式一行 Compare、Sign；
      /// 指标内容（因素数据 4055）→ 因素内容 4025
      /// </summary>
      private static void FactorOptionOrContent( Session session, Datagram datagram )
      {
         XmlDataSet request = ReadRequest( datagram );
         XmlElement selector = Load( session, "selector.xml" );
         if ( datagram.Tag2 == FactorData )
         {
            IndexContent( session, request, selector );
            return;
         }
         XmlDataTable table = new XmlDataTable( "Compare" );
         foreach ( XmlElement compare in selector.SelectNodes( "Compare" ) )
         {
            table.Add( Row( "Compare", FieldValueType.String, compare.GetAttribute( "Code" ), "Sign", FieldValueType.String, compare.GetAttribute( "Sign" ) ) );
         }
         session.SendXml( PrimaryFunction.CommodityQuote, FactorOption, Row( "RsCount", FieldValueType.Int, table.Count ), table );
      }

      /// <summary>
      /// 因素内容：主数据 RsCount（条件数）、AllCount（满足全部条件的品种数）、Exchange（即请求的 Range）；
      /// 每个条件一张表，首行 Date，其后满足该条件的品种 StockCode、Value（IsSort 为 1 时按值从大到小，否则按代码）
      /// </summary>
      private static void IndexContent( Session session, XmlDataSet request, XmlElement selector )
      {
         string exchange = Text( request.Primary, "Range" );
         bool byValue = Text( request.Primary, "IsSort" ) == "1";
         XmlNodeList goodsList = selector.SelectNodes( "Goods[@Exchange='" + exchange.Replace( "'", "" ) + "']" );
         Dictionary<string, int> met = new Dictionary<string, int>();
         List<XmlDataTable> tables = new List<XmlDataTable>();
         XmlDataTable conditions = request.Count > 0 ? request[0] : new XmlDataTable( "none" );
         foreach ( XmlDataRow condition in conditions )
         {
            string factor = "F" + Text( condition, "ID" );
            int compare = int.Parse( Text( condition, "Compare" ), CultureInfo.InvariantCulture );
            decimal limit = decimal.Parse( Text( condition, "Value" ), CultureInfo.InvariantCulture );
            List<XmlElement> matched = new List<XmlElement>();
            foreach ( XmlElement goods in goodsList )
            {
               if ( goods.HasAttribute( factor ) && Meets( decimal.Parse( goods.GetAttribute( factor ), CultureInfo.InvariantCulture ), compare, limit ) )
               {
                  matched.Add( goods );
                  met[goods.GetAttribute( "Code" )] = ( met.ContainsKey( goods.GetAttribute( "Code" ) ) ? met[goods.GetAttribute( "Code" )] : 0 ) + 1;
               }
            }
            if ( byValue )
            {
               matched.Sort( delegate( XmlElement a, XmlElement b )
               {
                  return decimal.Parse( b.GetAttribute( factor ), CultureInfo.InvariantCulture ).CompareTo( decimal.Parse( a.GetAttribute( factor ), CultureInfo.InvariantCulture ) );
               } );
            }
            XmlDataTable table = new XmlDataTable( factor );
            table.Add( Row( "Date", FieldValueType.String, selector.GetAttribute( "Date" ) ) );
            foreach ( XmlElement goods in matched )
            {
               table.Add( Row( "StockCode", FieldValueType.String, goods.GetAttribute( "Code" ), "Value", FieldValueType.String, goods.GetAttribute( factor ) ) );
            }
            tables.Add( table );
         }
         int all = 0;
         foreach ( int count in met.Values )
         {
            if ( count == tables.Count )
            {
               all++;
            }
         }
         session.SendXml( PrimaryFunction.CommodityQuote, FactorContent, Row( "RsCount", FieldValueType.Int, tables.Count,
            "AllCount", FieldValueType.Int, all, "Exchange", FieldValueType.String, exchange ), tables.ToArray() );
      }

      /// <summary>比较方式：1 &gt;，2 &lt;，3 &gt;=，4 &lt;=，5 =（selector.xml 的 Compare）</summary>
      private static bool Meets( decimal value, int compare, decimal limit )
      {
         switch ( compare )
         {
            case 1:
               return value > limit;
            case 2:
               return value < limit;
            case 3:
               return value >= limit;
            case 4:
               return value <= limit;
            default:
               return value == limit;
         }
      }

      /// <summary>
      /// 数据展开（Range 为品种代码，逗号分隔；每项一行，取其 PID）→ 数据展开内容 4068：每项每个品种一行 PID、StockCode、Value。
      /// Range 按 Integer 类型发送，只有一个代码时读回的是数，没有前导 0，所以代码去掉前导 0 再比较。
      /// </summary>
      private static void DistillContent( Session session, Datagram datagram )
      {
         XmlDataSet request = ReadRequest( datagram );
         List<string> codes = new List<string>();
         foreach ( string code in Text( request.Primary, "Range" ).Split( ',' ) )
         {
            codes.Add( code.Trim().TrimStart( '0' ) );
         }
         XmlElement distill = Load( session, "distill.xml" );
         XmlDataTable table = new XmlDataTable( "Content" );
         foreach ( XmlDataRow item in request.Count > 0 ? request[0] : new XmlDataTable( "none" ) )
         {
            string pid = Text( item, "PID" );
            foreach ( XmlElement goods in distill.SelectNodes( "Goods" ) )
            {
               if ( codes.Contains( goods.GetAttribute( "Code" ).TrimStart( '0' ) ) && goods.HasAttribute( "P" + pid ) )
               {
                  table.Add( Row( "PID", FieldValueType.String, pid, "StockCode", FieldValueType.String, goods.GetAttribute( "Code" ),
                     "Value", FieldValueType.String, goods.GetAttribute( "P" + pid ) ) );
               }
            }
         }
         session.SendXml( PrimaryFunction.CommodityQuote, ReqDataDistllContent, Row( "RsCount", FieldValueType.Int, table.Count ), table );
      }

      private static XmlElement Load( Session session, string fileName )
      {
         XmlDocument document = new XmlDocument();
         document.Load( Path.Combine( session.Server.Settings.DataFolder, fileName ) );
         return document.DocumentElement;
      }

      private static XmlDataSet ReadRequest( Datagram datagram )
      {
         return MessageDataResolver.ToXmlDataSet( MessageDataResolver.FromDatagram( datagram ) );
      }

      /// <summary>一行：依次为 字段名、类型、值</summary>
      private static XmlDataRow Row( params object[] fields )
      {
         XmlDataRow row = new XmlDataRow();
         for ( int i = 0; i + 2 < fields.Length; i += 3 )
         {
            row.Add( new XmlFieldValue( (string)fields[i], (FieldValueType)fields[i + 1], fields[i + 2] ) );
         }
         return row;
      }

      /// <summary>字段的文本，没有该字段时为空串</summary>
      private static string Text( XmlDataRow row, string key )
      {
         XmlFieldValue field = row[key];
         return field == null || field.Value == null ? "" : Convert.ToString( field.Value, CultureInfo.InvariantCulture );
      }

      private static DateTime ParseTime( string text )
      {
         return DateTime.Parse( text, CultureInfo.InvariantCulture );
      }
   }
}
