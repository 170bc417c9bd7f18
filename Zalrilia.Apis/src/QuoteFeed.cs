using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Zalrilia.Apis.CommBiz;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.CommResponse;
using Zalrilia.Apis.Quote;
using Zalrilia.Quote;

namespace Zalrilia.Apis
{
   /// <summary>
   /// 实时行情: keeps the goods the windows show up to date.
   /// <list type="bullet">
   /// <item>Each window hands its shown goods to SetVisibleGoods (the quote list its page, a goods
   /// window its goods). Together they are QuoteCategoryManager.VisibleGoods, so FindGoods gives
   /// these same objects, and they are subscribed on the quote links (LinkerManager.SubscribeQuote);
   /// a newly shown goods first gets its static quote (the previous close, SetStaticQuotes), and
   /// they are subscribed again when a quote link is connected again (LinkerManager.NetEvents).</item>
   /// <item>Each tick (LinkerManager.TikQuote) is written into the shown goods of its exchange and
   /// code, on the thread of the invoker given to Start; then GoodsUpdated is raised with what the
   /// controls' UpdateTik takes.</item>
   /// </list>
   /// </summary>
   public static class QuoteFeed
   {
      private static readonly object syncRoot = new object();
      private static ISynchronizeInvoke invoker;
      private static Dictionary<object, List<QuoteGoods>> visible = new Dictionary<object, List<QuoteGoods>>();
      private static List<string> subscribed = new List<string>();

      /// <summary>
      /// 静态行情 (the QuoteHead list): the fields of each goods by "exchange code", named as the
      /// server names them (QuoteCategoryManager.MapField gives the QuoteGoods property).
      /// </summary>
      private static Dictionary<string, Dictionary<string, string>> staticQuotes = new Dictionary<string, Dictionary<string, string>>();

      /// <summary>
      /// 成交明细: the trades of each goods (by "exchange code") since it was first shown, in order.
      /// </summary>
      private static Dictionary<string, List<GoodsChangeDetail>> changes = new Dictionary<string, List<GoodsChangeDetail>>();

      /// <summary>
      /// 商品行情已更新: raised for each shown goods a tick was written into.
      /// </summary>
      public static event EventHandler<GoodsUpdatedEventArgs> GoodsUpdated;

      /// <summary>
      /// Starts taking the ticks; they are applied and GoodsUpdated raised on the invoker's thread
      /// (null: on the network thread).
      /// </summary>
      public static void Start( ISynchronizeInvoke synchronizingObject )
      {
         invoker = synchronizingObject;
         LinkerManager.TikQuote -= new EventHandler<ResponseTikQuoteEventArgs>( LinkerManager_TikQuote );
         LinkerManager.TikQuote += new EventHandler<ResponseTikQuoteEventArgs>( LinkerManager_TikQuote );
         LinkerManager.NetEvents -= new EventHandler<ClientNetEventArgs>( LinkerManager_NetEvents );
         LinkerManager.NetEvents += new EventHandler<ClientNetEventArgs>( LinkerManager_NetEvents );
      }

      /// <summary>
      /// Stops taking the ticks and forgets the shown goods.
      /// </summary>
      public static void Stop()
      {
         LinkerManager.TikQuote -= new EventHandler<ResponseTikQuoteEventArgs>( LinkerManager_TikQuote );
         LinkerManager.NetEvents -= new EventHandler<ClientNetEventArgs>( LinkerManager_NetEvents );
         lock ( syncRoot )
         {
            visible.Clear();
            subscribed.Clear();
            changes.Clear();
            QuoteCategoryManager.VisibleGoods = null;
         }
         invoker = null;
      }

      /// <summary>
      /// 显示的商品: the goods the owner (a window or control) now shows; null or none when it
      /// shows nothing any more (closed).
      /// </summary>
      public static void SetVisibleGoods( object owner, IEnumerable<QuoteGoods> goods )
      {
         List<QuoteGoods> all = new List<QuoteGoods>();
         List<string> ids = new List<string>();
         lock ( syncRoot )
         {
            visible.Remove( owner );
            if ( goods != null )
            {
               List<QuoteGoods> list = new List<QuoteGoods>( goods );
               visible.Add( owner, list );
               foreach ( QuoteGoods item in list )
               {
                  ApplyStaticQuote( item );
               }
            }
            foreach ( List<QuoteGoods> list in visible.Values )
            {
               foreach ( QuoteGoods item in list )
               {
                  if ( !ids.Contains( item.Id ) )
                  {
                     ids.Add( item.Id );
                     all.Add( item );
                  }
               }
            }
            QuoteCategoryManager.VisibleGoods = new ReadOnlyCollection<QuoteGoods>( all );
            if ( SameIds( ids, subscribed ) )
            {
               return;
            }
            subscribed = ids;
         }
         LinkerManager.SubscribeQuote( all );
      }

      /// <summary>
      /// A quote link connected again (network thread): the server has forgotten its subscription,
      /// so the shown goods are subscribed again.
      /// </summary>
      private static void LinkerManager_NetEvents( object sender, ClientNetEventArgs e )
      {
         if ( e.ClientNetState != ClientNetState.Enabled || e.ServerInfo == null
            || e.ServerInfo.ServerType <= ServerType.AppServer || e.ServerInfo.ServerType >= ServerType.Information )
         {
            return;
         }
         ReadOnlyCollection<QuoteGoods> goods = QuoteCategoryManager.VisibleGoods;
         if ( goods != null && goods.Count > 0 )
         {
            LinkerManager.SubscribeQuote( goods );
         }
      }

      private static bool SameIds( List<string> a, List<string> b )
      {
         if ( a.Count != b.Count )
         {
            return false;
         }
         foreach ( string id in a )
         {
            if ( !b.Contains( id ) )
            {
               return false;
            }
         }
         return true;
      }

      /// <summary>
      /// 静态行情 (AppFunction.QuoteHead): one row per goods (Exchange, SecCode and the static
      /// fields, e.g. ClosePrLast); written into the shown goods now and into those shown later.
      /// </summary>
      public static void SetStaticQuotes( CacheResponseData data )
      {
         lock ( syncRoot )
         {
            staticQuotes.Clear();
            foreach ( Dictionary<string, string> row in data.DataCollection )
            {
               string exchange;
               string code;
               if ( row.TryGetValue( "Exchange", out exchange ) && row.TryGetValue( "SecCode", out code ) )
               {
                  staticQuotes[exchange + " " + code] = row;
               }
            }
            foreach ( List<QuoteGoods> list in visible.Values )
            {
               foreach ( QuoteGoods item in list )
               {
                  ApplyStaticQuote( item );
               }
            }
         }
      }

      /// <summary>
      /// The static fields whose QuoteGoods property (QuoteCategoryManager.MapField) can be set.
      /// </summary>
      private static void ApplyStaticQuote( QuoteGoods goods )
      {
         Dictionary<string, string> row;
         if ( !staticQuotes.TryGetValue( goods.Id, out row ) )
         {
            return;
         }
         foreach ( KeyValuePair<string, string> field in row )
         {
            PropertyInfo property = typeof( QuoteGoods ).GetProperty( QuoteCategoryManager.MapField( field.Key ) );
            if ( property != null && property.CanWrite && ( property.PropertyType == typeof( decimal ) || property.PropertyType == typeof( int )
               || property.PropertyType == typeof( long ) || property.PropertyType == typeof( string ) ) )
            {
               property.SetValue( goods, Convert.ChangeType( field.Value, property.PropertyType, CultureInfo.InvariantCulture ), null );
            }
         }
      }

      private static void LinkerManager_TikQuote( object sender, ResponseTikQuoteEventArgs e )
      {
         ISynchronizeInvoke target = invoker;
         TikQuote tik = e.TikQuote;
         if ( target != null && target.InvokeRequired )
         {
            try
            {
               target.BeginInvoke( new Action<TikQuote>( Apply ), new object[] { tik } );
            }
            catch ( InvalidOperationException )
            {
               // the window is closing
            }
         }
         else
         {
            Apply( tik );
         }
      }

      /// <summary>
      /// 成交明细: a copy of the goods' trades received so far (the list a PriceChangeView shows and
      /// its host adds each new trade to).
      /// </summary>
      public static List<GoodsChangeDetail> GetChanges( Goods goods )
      {
         lock ( syncRoot )
         {
            List<GoodsChangeDetail> list;
            return changes.TryGetValue( goods.Id, out list ) ? new List<GoodsChangeDetail>( list ) : new List<GoodsChangeDetail>();
         }
      }

      /// <summary>
      /// Writes the tick into each shown goods of its exchange and code and raises GoodsUpdated
      /// for each; ticks of goods not shown are dropped. A trade is kept in the goods' trades.
      /// </summary>
      public static void Apply( TikQuote tik )
      {
         List<QuoteGoods> targets = new List<QuoteGoods>();
         lock ( syncRoot )
         {
            foreach ( List<QuoteGoods> list in visible.Values )
            {
               foreach ( QuoteGoods item in list )
               {
                  if ( item.Equals( tik.Goods ) && !targets.Contains( item ) )
                  {
                     targets.Add( item );
                  }
               }
            }
         }
         foreach ( QuoteGoods goods in targets )
         {
            GoodsChangeDetail detail = Write( goods, tik );
            if ( detail != null && goods == targets[0] )
            {
               lock ( syncRoot )
               {
                  if ( !changes.ContainsKey( goods.Id ) )
                  {
                     changes.Add( goods.Id, new List<GoodsChangeDetail>() );
                  }
                  changes[goods.Id].Add( detail );
               }
            }
            if ( GoodsUpdated != null )
            {
               GoodsUpdated( null, new GoodsUpdatedEventArgs( goods, tik, detail ) );
            }
         }
      }

      /// <summary>
      /// Writes the tick's fields into the goods; the change, change rate and amplitude follow from
      /// the previous close. Returns the trade of a tick with a trade volume, else null; a trade
      /// adds its volume to the outside (buyer "B") or inside (seller "S") volume, and its
      /// increment is the change of the open interest.
      /// </summary>
      private static GoodsChangeDetail Write( QuoteGoods goods, TikQuote tik )
      {
         Dictionary<QuoteTikPart, object> values = tik.TikValue;
         object value;
         long openInterest = goods.OpenInterest;
         goods.Time = tik.Time;
         if ( values.TryGetValue( QuoteTikPart.Last, out value ) ) goods.Last = (decimal)value;
         if ( values.TryGetValue( QuoteTikPart.Open, out value ) ) goods.Open = (decimal)value;
         if ( values.TryGetValue( QuoteTikPart.High, out value ) ) goods.High = (decimal)value;
         if ( values.TryGetValue( QuoteTikPart.Low, out value ) ) goods.Low = (decimal)value;
         if ( values.TryGetValue( QuoteTikPart.Average, out value ) ) goods.Average = (decimal)value;
         if ( values.TryGetValue( QuoteTikPart.TotalVolume, out value ) ) goods.TotalVolume = (long)value;
         if ( values.TryGetValue( QuoteTikPart.TotalTurnover, out value ) ) goods.TotalTurnover = (decimal)value;
         if ( values.TryGetValue( QuoteTikPart.OpenInterest, out value ) ) goods.OpenInterest = (int)value;
         if ( values.TryGetValue( QuoteTikPart.Iev, out value ) ) goods.Iev = (long)value;
         decimal iep;
         if ( values.TryGetValue( QuoteTikPart.Iep, out value ) && decimal.TryParse( (string)value, NumberStyles.Number, CultureInfo.InvariantCulture, out iep ) )
         {
            goods.Iep = iep;
         }
         for ( int level = 0; level < 5; level++ )
         {
            WriteLevel( goods.BidList[level], values, QuoteTikPart.BidPrice1 + level, QuoteTikPart.BidVolume1 + level, QuoteTikPart.BidOrder1 + level );
            WriteLevel( goods.AskList[level], values, QuoteTikPart.AskPrice1 + level, QuoteTikPart.AskVolume1 + level, QuoteTikPart.AskOrder1 + level );
         }
         goods.Bid = goods.BidList[0].Price;
         goods.BidVolume = goods.BidList[0].Volume;
         goods.Ask = goods.AskList[0].Price;
         goods.AskVolume = goods.AskList[0].Volume;
         if ( goods.Preclose != 0 && goods.Last != 0 )
         {
            goods.Change = goods.Last - goods.Preclose;
            goods.ChangeRate = Math.Round( goods.Change / goods.Preclose * 100, 2 );
            goods.Amplitude = Math.Round( ( goods.High - goods.Low ) / goods.Preclose * 100, 2 );
         }
         if ( !values.TryGetValue( QuoteTikPart.Volume, out value ) )
         {
            return null;
         }
         goods.Volume = (int)value;
         GoodsChangeDetail detail = new GoodsChangeDetail();
         detail.Time = tik.Time;
         detail.Price = goods.Last;
         detail.Volume = goods.Volume;
         if ( values.ContainsKey( QuoteTikPart.OpenInterest ) )
         {
            detail.Incremental = (int)( goods.OpenInterest - openInterest );
         }
         if ( values.TryGetValue( QuoteTikPart.DirectionTag, out value ) )
         {
            detail.DirectionTag = (string)value;
            if ( detail.DirectionTag == "B" )
            {
               goods.OutsideVolume += detail.Volume;
            }
            else if ( detail.DirectionTag == "S" )
            {
               goods.InsideVolume += detail.Volume;
            }
         }
         if ( values.TryGetValue( QuoteTikPart.Nature, out value ) )
         {
            detail.Tag = ( (string)value )[0];
         }
         return detail;
      }

      private static void WriteLevel( PriceLevel level, Dictionary<QuoteTikPart, object> values, QuoteTikPart price, QuoteTikPart volume, QuoteTikPart order )
      {
         object value;
         if ( values.TryGetValue( price, out value ) ) level.Price = (decimal)value;
         if ( values.TryGetValue( volume, out value ) ) level.Volume = (int)value;
         if ( values.TryGetValue( order, out value ) ) level.Order = (int)value;
      }
   }

   /// <summary>
   /// 商品行情已更新: the goods, the tick and its trade (null without one), as UpdateTik takes them.
   /// </summary>
   public class GoodsUpdatedEventArgs : UpdateTikQuoteEventArgs
   {
      public GoodsUpdatedEventArgs( QuoteGoods goods, TikQuote tikQuote, GoodsChangeDetail changeDetail )
         : base( goods, tikQuote, changeDetail )
      {
      }
   }
}
