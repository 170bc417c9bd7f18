// Stand-in server: stands in for the application and quote server the client logs in to.
// Cache handlers: the cached lists the main window asks for after login (LinkerManager.RequestCache:
// Tag Notify, Tag2 = the AppFunction code, Primary FuncCode and MDATE), answered from the sections of
// Data/goods.xml (see its header): one reply row per element, the element's attributes as the
// row's fields, Primary MDATE the time of the lists. The reply's Tag2 is the code asked for, which
// LinkerManager.AppLinkers_Response hands to ResponseCache.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Zalrilia.Communication;
using Zalrilia.Messages;

namespace QuoteServer.Handlers
{
   /// <summary>
   /// 缓存清单：商品、财务、权证、指数成份、默认指数、交易所、品种组、市场分类、板块、静态行情
   /// </summary>
   internal static class CacheHandlers
   {
      // AppFunction 功能号（见 LinkerManager.LinksAndEnums.cs）
      private const int MarketCatagory = 52;
      private const int DefaultExponent = 54;
      private const int ExchangeList = 4023;
      private const int SectorList = 4031;
      private const int QuoteHead = 4035;
      private const int ExponentList = 4036;
      private const int GoodsGroupInfo = 4042;
      private const int GoodsList = 4057;
      private const int HKStockFinanceList = 4058;
      private const int DomesticStockFinanceList = 4059;
      private const int HKWarrantList = 4060;
      private const int DomesticWarrantList = 4061;

      /// <summary>港股的交易所代码：财务与权证清单按它分为港股和内地两份</summary>
      private const string HKExchange = "81";

      public static void Register( Dispatcher dispatcher )
      {
         Add( dispatcher, GoodsList, "Goods/Goods", null, null );
         Add( dispatcher, QuoteHead, "Goods/Goods", null, null, "Exchange", "SecCode", "ClosePrLast" );
         Add( dispatcher, HKStockFinanceList, "Financial/Stock", "ExchangeCode", true );
         Add( dispatcher, DomesticStockFinanceList, "Financial/Stock", "ExchangeCode", false );
         Add( dispatcher, HKWarrantList, "Warrants/Warrant", "Exchange", true );
         Add( dispatcher, DomesticWarrantList, "Warrants/Warrant", "Exchange", false );
         Add( dispatcher, ExponentList, "IndexComponents/Component", null, null );
         Add( dispatcher, DefaultExponent, "StaticIndexes/Index", null, null );
         Add( dispatcher, ExchangeList, "Exchanges/Exchange", null, null );
         Add( dispatcher, GoodsGroupInfo, "Groups/Group", null, null );
         Add( dispatcher, MarketCatagory, "Categories/Category", null, null );
         dispatcher.Add( (int)PrimaryFunction.Notify, SectorList, Plates );
      }

      /// <summary>
      /// 登记一份清单：path 下的元素各为一行；exchangeField 不为 null 时只取该字段为港股（hk 为 true）
      /// 或不为港股的元素；fields 为空时发出元素的全部属性
      /// </summary>
      private static void Add( Dispatcher dispatcher, int code, string path, string exchangeField, bool? hk, params string[] fields )
      {
         dispatcher.Add( (int)PrimaryFunction.Notify, code, delegate( Session session, Datagram datagram )
         {
            XmlDataTable table = new XmlDataTable( "List" );
            XmlElement data = Market.Of( session.Server ).Data;
            if ( IsNewer( data, datagram ) )
            {
               foreach ( XmlElement element in data.SelectNodes( path ) )
               {
                  if ( exchangeField == null || ( element.GetAttribute( exchangeField ) == HKExchange ) == hk.Value )
                  {
                     table.Add( ToRow( element, fields ) );
                  }
               }
            }
            Reply( session, code, data, table );
         } );
      }

      /// <summary>
      /// 板块（SectorList）：登录用户的板块，每个商品一行 PlateCode、PlateName、Exchange、SecCode
      /// </summary>
      private static void Plates( Session session, Datagram datagram )
      {
         XmlDataTable table = new XmlDataTable( "Plate" );
         XmlElement data = Market.Of( session.Server ).Data;
         if ( IsNewer( data, datagram ) )
         {
            foreach ( XmlElement plate in data.SelectNodes( "Plates/Plate" ) )
            {
               if ( plate.GetAttribute( "User" ) != session.User )
               {
                  continue;
               }
               foreach ( XmlElement item in plate.SelectNodes( "Item" ) )
               {
                  XmlDataRow row = new XmlDataRow();
                  row.Add( new XmlFieldValue( "PlateCode", FieldValueType.String, plate.GetAttribute( "Code" ) ) );
                  row.Add( new XmlFieldValue( "PlateName", FieldValueType.String, plate.GetAttribute( "Name" ) ) );
                  row.Add( new XmlFieldValue( "Exchange", FieldValueType.String, item.GetAttribute( "Exchange" ) ) );
                  row.Add( new XmlFieldValue( "SecCode", FieldValueType.String, item.GetAttribute( "SecCode" ) ) );
                  table.Add( row );
               }
            }
         }
         Reply( session, SectorList, data, table );
      }

      /// <summary>请求的 MDATE 为空或早于清单的时间</summary>
      private static bool IsNewer( XmlElement data, Datagram datagram )
      {
         XmlDataSet request = MessageDataResolver.ToXmlDataSet( MessageDataResolver.FromDatagram( datagram ) );
         XmlFieldValue have = request.Primary["MDATE"];
         string text = have == null || have.Value == null ? "" : Convert.ToString( have.Value, CultureInfo.InvariantCulture );
         return text == "" || DateTime.Parse( text, CultureInfo.InvariantCulture ) < MDate( data );
      }

      private static DateTime MDate( XmlElement data )
      {
         return DateTime.Parse( data.GetAttribute( "MDate" ), CultureInfo.InvariantCulture );
      }

      private static XmlDataRow ToRow( XmlElement element, string[] fields )
      {
         XmlDataRow row = new XmlDataRow();
         if ( fields.Length == 0 )
         {
            foreach ( XmlAttribute attribute in element.Attributes )
            {
               row.Add( new XmlFieldValue( attribute.Name, FieldValueType.String, attribute.Value ) );
            }
         }
         else
         {
            foreach ( string field in fields )
            {
               row.Add( new XmlFieldValue( field, FieldValueType.String, element.GetAttribute( field ) ) );
            }
         }
         return row;
      }

      private static void Reply( Session session, int code, XmlElement data, XmlDataTable table )
      {
         XmlDataRow primary = new XmlDataRow();
         primary.Add( new XmlFieldValue( "MDATE", FieldValueType.String, MDate( data ).ToString( "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture ) ) );
         session.SendXml( PrimaryFunction.CommodityQuote, code, primary, table );
         QuoteServerHost.Write( session + " cached list " + code + ": " + table.Count + " rows" );
      }
   }
}
