// Stand-in server: stands in for the application and quote server the client logs in to.
// News handlers: the goods news (LinkerManager.RequestGoodsNews: NewsList, CompanyNews, FinanceNews)
// and the rolling news (LinkerManager.RequestRollingNews, and RequestGoodsNews for VipNews), answered
// from Data/news.xml with the reply fields LinkerManager.UnpackNews / UnpackRollingNews read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Zalrilia.Apis.Data;
using Zalrilia.Communication;
using Zalrilia.Messages;

namespace QuoteServer.Handlers
{
   /// <summary>
   /// 新闻：商品新闻与滚动新闻
   /// </summary>
   internal static class NewsHandlers
   {
      // 功能号（客户端 AppFunction 的值；请求 Tag=Notify，应答 Tag=CustomerMsg，Tag2 同请求）
      private const int NewsList = 3043;
      private const int CompanyNews = 3050;
      private const int FinanceNews = 3051;
      private const int RollingNews = 3069;

      public static void Register( Dispatcher dispatcher )
      {
         dispatcher.Add( (int)PrimaryFunction.Notify, NewsList, GoodsNews );
         dispatcher.Add( (int)PrimaryFunction.Notify, CompanyNews, GoodsNews );
         dispatcher.Add( (int)PrimaryFunction.Notify, FinanceNews, GoodsNews );
         dispatcher.Add( (int)PrimaryFunction.Notify, RollingNews, Rolling );
      }

      /// <summary>
      /// 商品新闻（RequestNews：FuncCode、Exchange、SecCode、DataLen、Sort）：该商品该类别（NewsList 一般新闻、
      /// CompanyNews 公司新闻、FinanceNews 财经新闻）已发布的新闻，新的在前，至多 DataLen 条。
      /// 应答主数据 Exchange、SecCode，表的每行 id、edittit、type、declaredate、classcode、classname、databasetype。
      /// </summary>
      private static void GoodsNews( Session session, Datagram datagram )
      {
         XmlDataRow request = ReadPrimary( datagram );
         string exchange = Text( request, "Exchange" );
         string code = Text( request, "SecCode" );
         NewsKind kind = datagram.Tag2 == CompanyNews ? NewsKind.Company : datagram.Tag2 == FinanceNews ? NewsKind.Finance : NewsKind.News;
         List<NewsItem> items = new List<NewsItem>();
         foreach ( NewsItem item in Load( session.Server ) )
         {
            if ( item.Kind == kind && item.Exchange == exchange && item.Code == code )
            {
               items.Add( item );
            }
         }
         XmlDataRow reply = new XmlDataRow();
         reply.Add( new XmlFieldValue( "Exchange", FieldValueType.String, exchange ) );
         reply.Add( new XmlFieldValue( "SecCode", FieldValueType.String, code ) );
         session.SendXml( PrimaryFunction.CustomerMsg, datagram.Tag2, reply, Table( items, Number( request, "DataLen" ) ) );
         QuoteServerHost.Write( session + " news " + kind + " of " + exchange + " " + code + ": " + Math.Min( items.Count, Number( request, "DataLen" ) ) );
      }

      /// <summary>
      /// 滚动新闻（RequestNewsByRolling：FuncCode、ModCode、MDate、DataLen、Mark）：ModCode 所列栏目
      /// （"'700001','700002'"）中发布于 MDate 之后（MDate 为空时不限）的新闻，新的在前，至多 DataLen 条；
      /// Mark 为商品标识（"81 00700"，会员金评）时只取该商品与不属于任何商品的新闻。
      /// 应答主数据 MDATE（本次应答的时间，下次请求的 MDate）与 Mark（原样，空时为 "N/A"），表同商品新闻。
      /// </summary>
      private static void Rolling( Session session, Datagram datagram )
      {
         XmlDataRow request = ReadPrimary( datagram );
         List<string> columns = new List<string>();
         foreach ( string column in Text( request, "ModCode" ).Split( ',' ) )
         {
            if ( column.Trim( ' ', '\'' ).Length > 0 )
            {
               columns.Add( column.Trim( ' ', '\'' ) );
            }
         }
         DateTime after = DateTime.MinValue;
         if ( Text( request, "MDate" ).Length > 0 )
         {
            after = DateTime.Parse( Text( request, "MDate" ), CultureInfo.InvariantCulture );
         }
         string mark = Text( request, "Mark" );
         DateTime now = DateTime.Now;
         List<NewsItem> items = new List<NewsItem>();
         foreach ( NewsItem item in Load( session.Server ) )
         {
            if ( columns.Contains( item.Column ) && item.Time > after
               && ( mark.Length == 0 || item.Exchange.Length == 0 || item.Exchange + " " + item.Code == mark ) )
            {
               items.Add( item );
            }
         }
         XmlDataRow reply = new XmlDataRow();
         reply.Add( new XmlFieldValue( "MDATE", FieldValueType.Datetime, new DateTime( now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second ) ) );
         reply.Add( new XmlFieldValue( "Mark", FieldValueType.String, mark.Length == 0 ? "N/A" : mark ) );
         session.SendXml( PrimaryFunction.CustomerMsg, datagram.Tag2, reply, Table( items, Number( request, "DataLen" ) ) );
         QuoteServerHost.Write( session + " rolling news " + Text( request, "ModCode" ) + " after '" + Text( request, "MDate" ) + "' mark '" + mark + "': " + Math.Min( items.Count, Number( request, "DataLen" ) ) );
      }

      /// <summary>新闻表：新的在前，至多 length 条</summary>
      private static XmlDataTable Table( List<NewsItem> items, int length )
      {
         items.Sort( delegate( NewsItem a, NewsItem b ) { return b.Time.CompareTo( a.Time ); } );
         XmlDataTable table = new XmlDataTable( "News" );
         for ( int i = 0; i < items.Count && i < length; i++ )
         {
            NewsItem item = items[i];
            XmlDataRow row = new XmlDataRow();
            row.Add( new XmlFieldValue( "id", FieldValueType.Int, item.Id ) );
            row.Add( new XmlFieldValue( "edittit", FieldValueType.String, item.Title ) );
            row.Add( new XmlFieldValue( "type", FieldValueType.Int, (int)item.Kind ) );
            row.Add( new XmlFieldValue( "declaredate", FieldValueType.Datetime, item.Time ) );
            row.Add( new XmlFieldValue( "classcode", FieldValueType.String, item.Column ) );
            row.Add( new XmlFieldValue( "classname", FieldValueType.String, item.ColumnName ) );
            row.Add( new XmlFieldValue( "databasetype", FieldValueType.Int, item.Category ) );
            table.Add( row );
         }
         return table;
      }

      /// <summary>
      /// 读取 news.xml 中已发布（时间不晚于现在）的新闻
      /// </summary>
      private static List<NewsItem> Load( Server server )
      {
         XmlDocument document = new XmlDocument();
         document.Load( Path.Combine( server.Settings.DataFolder, "news.xml" ) );
         Dictionary<string, XmlElement> columns = new Dictionary<string, XmlElement>();
         foreach ( XmlElement column in document.DocumentElement.SelectNodes( "Column" ) )
         {
            columns.Add( column.GetAttribute( "Code" ), column );
         }
         List<NewsItem> items = new List<NewsItem>();
         foreach ( XmlElement element in document.DocumentElement.SelectNodes( "Item" ) )
         {
            NewsItem item = new NewsItem();
            item.Id = int.Parse( element.GetAttribute( "Id" ), CultureInfo.InvariantCulture );
            item.Title = element.InnerText.Trim();
            item.Column = element.GetAttribute( "Column" );
            item.ColumnName = columns[item.Column].GetAttribute( "Name" );
            item.Category = int.Parse( columns[item.Column].GetAttribute( "Category" ), CultureInfo.InvariantCulture );
            item.Kind = (NewsKind)Enum.Parse( typeof( NewsKind ), element.GetAttribute( "Kind" ) );
            item.Exchange = element.GetAttribute( "Exchange" );
            item.Code = element.GetAttribute( "Code" );
            item.Time = DateTime.Today.AddDays( int.Parse( element.GetAttribute( "Day" ), CultureInfo.InvariantCulture ) )
               + TimeSpan.Parse( element.GetAttribute( "Time" ), CultureInfo.InvariantCulture );
            if ( item.Time <= DateTime.Now )
            {
               items.Add( item );
            }
         }
         return items;
      }

      private static XmlDataRow ReadPrimary( Datagram datagram )
      {
         return MessageDataResolver.ToXmlDataSet( MessageDataResolver.FromDatagram( datagram ) ).Primary;
      }

      /// <summary>字段的文本，没有该字段时为空串</summary>
      private static string Text( XmlDataRow row, string key )
      {
         XmlFieldValue field = row[key];
         return field == null || field.Value == null ? "" : field.Value.ToString();
      }

      private static int Number( XmlDataRow row, string key )
      {
         return int.Parse( Text( row, key ), CultureInfo.InvariantCulture );
      }

      /// <summary>news.xml 的一条新闻</summary>
      private class NewsItem
      {
         public int Id;
         public string Title;
         public string Column;
         public string ColumnName;
         public int Category;
         public NewsKind Kind;
         public string Exchange;
         public string Code;
         public DateTime Time;
      }
   }
}
