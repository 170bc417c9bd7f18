// Stand-in server: stands in for the application and quote server the client logs in to.
// Market handlers: the live quote requests of a quote link (Tag HistoryMerge30SecondQuote).
// - Subscription (Tag2 RealtimeAllFieldQuote, NetLinker.SubscribeQuote): records of
//   [exchange byte][goods type byte][code, UTF-8, padded left to 6][0]; each one replaces the link's
//   goods, which get their whole quote at once (Quote2, QuoteConverter: the client may show them
//   afresh); then a timer per link (every second) trades about a third of the subscribed goods on
//   the Market and pushes those ticks.
// - Ranking (Tag2 ReqHisQuote.ReqHisQuoteSort, LinkerManager.RequestQuoteSort): the history request
//   record [exchange][goods group][type '7'][code][0][int16 length][int32 start][int32 end] followed
//   by the ranked columns (Column1.., one byte each, QuoteSortColumn numbers). The reply is a
//   HistoryQuote2 packet: [type][exchange][goods group][column][int32 count], then per goods
//   [exchange][code, UTF-8][0][double value], the group's goods from the largest value of the
//   first column down (without a column: by code, the values 0).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Zalrilia.Communication;
using Zalrilia.Messages;
using Zalrilia.Quote;

namespace QuoteServer.Handlers
{
   /// <summary>
   /// 行情订阅与推送、排行
   /// </summary>
   internal static class MarketHandlers
   {
      /// <summary>ReqHisQuote.ReqHisQuoteSort（见 LinkerManager.LinksAndEnums.cs）</summary>
      private const int ReqHisQuoteSort = 3;

      /// <summary>推送间隔（毫秒）</summary>
      private const int TickInterval = 1000;

      /// <summary>各行情链路的订阅</summary>
      private static Dictionary<Session, Subscription> s_Subscriptions = new Dictionary<Session, Subscription>();

      /// <summary>一条行情链路订阅的商品和它的推送定时器</summary>
      private class Subscription
      {
         public List<MarketGoods> Goods = new List<MarketGoods>();
         public Timer Timer;
         public Random Random = new Random();
      }

      public static void Register( Dispatcher dispatcher )
      {
         dispatcher.Add( (int)ControlFunction.HistoryMerge30SecondQuote, (int)ControlFunction.RealtimeAllFieldQuote, Subscribe );
         dispatcher.Add( (int)ControlFunction.HistoryMerge30SecondQuote, ReqHisQuoteSort, Rank );
      }

      /// <summary>订阅：换成请求中的商品，先发这些商品的全部行情</summary>
      private static void Subscribe( Session session, Datagram datagram )
      {
         Market market = Market.Of( session.Server );
         List<MarketGoods> goods = new List<MarketGoods>();
         using ( BinaryReader reader = new BinaryReader( new MemoryStream( datagram.GetData() ) ) )
         {
            while ( reader.BaseStream.Position < reader.BaseStream.Length )
            {
               string exchange = reader.ReadByte().ToString();
               reader.ReadByte();
               MarketGoods item = market.Find( exchange, ReadCode( reader ) );
               if ( item != null && !goods.Contains( item ) )
               {
                  goods.Add( item );
               }
            }
         }
         List<QuoteTik> snapshots = new List<QuoteTik>();
         lock ( s_Subscriptions )
         {
            Subscription subscription;
            if ( !s_Subscriptions.TryGetValue( session, out subscription ) )
            {
               subscription = new Subscription();
               s_Subscriptions.Add( session, subscription );
               subscription.Timer = new Timer( delegate { Push( session ); }, null, TickInterval, TickInterval );
            }
            foreach ( MarketGoods item in goods )
            {
               snapshots.Add( market.Snapshot( item ) );
            }
            subscription.Goods = goods;
         }
         QuoteServerHost.Write( session + " subscribed " + goods.Count + " goods" );
         if ( snapshots.Count > 0 )
         {
            session.SendRaw( PrimaryFunction.Quote2, 0, QuoteConverter.ToBuffer( snapshots.ToArray() ) );
         }
      }

      /// <summary>定时推送：约三分之一的订阅商品（至少一个）各成交一笔</summary>
      private static void Push( Session session )
      {
         Market market = Market.Of( session.Server );
         List<QuoteTik> ticks = new List<QuoteTik>();
         lock ( s_Subscriptions )
         {
            Subscription subscription;
            if ( !s_Subscriptions.TryGetValue( session, out subscription ) )
            {
               return;
            }
            if ( session.Closed )
            {
               subscription.Timer.Dispose();
               s_Subscriptions.Remove( session );
               return;
            }
            List<MarketGoods> goods = subscription.Goods;
            for ( int i = 0; i < goods.Count; i++ )
            {
               if ( subscription.Random.Next( 3 ) == 0 )
               {
                  ticks.Add( market.Trade( goods[i] ) );
               }
            }
            if ( ticks.Count == 0 && goods.Count > 0 )
            {
               ticks.Add( market.Trade( goods[subscription.Random.Next( goods.Count )] ) );
            }
         }
         if ( ticks.Count > 0 )
         {
            session.SendRaw( PrimaryFunction.Quote2, 0, QuoteConverter.ToBuffer( ticks.ToArray() ) );
         }
      }

      /// <summary>排行：该交易所、品种组的商品按第一个排序列从大到小（没有排序列时按代码，值为 0）</summary>
      private static void Rank( Session session, Datagram datagram )
      {
         byte[] data = datagram.GetData();
         byte exchange;
         byte group;
         byte type;
         int column = 0;
         using ( BinaryReader reader = new BinaryReader( new MemoryStream( data ) ) )
         {
            exchange = reader.ReadByte();
            group = reader.ReadByte();
            type = reader.ReadByte();
            ReadCode( reader );
            // 数据长度、起止时间
            reader.ReadBytes( 10 );
            if ( reader.BaseStream.Position < reader.BaseStream.Length )
            {
               column = reader.ReadByte();
            }
         }
         List<KeyValuePair<MarketGoods, double>> ranking = Market.Of( session.Server ).Rank( exchange.ToString(), group, column );
         using ( MemoryStream stream = new MemoryStream() )
         {
            BinaryWriter writer = new BinaryWriter( stream );
            writer.Write( type );
            writer.Write( exchange );
            writer.Write( group );
            writer.Write( (byte)column );
            writer.Write( ranking.Count );
            foreach ( KeyValuePair<MarketGoods, double> item in ranking )
            {
               writer.Write( exchange );
               writer.Write( Encoding.UTF8.GetBytes( item.Key.Code ) );
               writer.Write( (byte)0 );
               writer.Write( item.Value );
            }
            writer.Flush();
            session.SendRaw( PrimaryFunction.HistoryQuote2, ReqHisQuoteSort, stream.ToArray() );
         }
         QuoteServerHost.Write( session + " ranking " + exchange + "/" + group + " by column " + column + ": " + ranking.Count + " goods" );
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
