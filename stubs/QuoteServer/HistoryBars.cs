// Stand-in server: stands in for the application and quote server the client logs in to.
// History bars: what the quote server keeps of each goods of Data/goods.xml for the charts. They
// are made up, the same for a goods on every run on the same trading date (seeded from its
// exchange and code), around its previous close (ClosePrLast):
// - day bars: the DayCount weekdays before the trading date (today, on a weekend the Friday
//   before), the last one closing at the previous close; each day's close moves up to 2% from
//   the one before, its open a little from the close before;
// - minute bars: the minutes of a trading day's session (the goods group's Open to Close, one bar
//   per minute, timed at its start), going from the day's open to its close (the day bar's high,
//   low, volume and turnover are those of its minutes); on the trading date itself from near
//   the previous close, up to the current minute.
// Prices are whole price steps (MiniFluct), volumes whole lots.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Xml;

namespace QuoteServer
{
   /// <summary>
   /// 一根 K 线
   /// </summary>
   internal class HistoryBar
   {
      public DateTime Time;
      public decimal Open;
      public decimal High;
      public decimal Low;
      public decimal Close;
      public long Volume;
      public decimal Amount;
   }

   /// <summary>
   /// 替身服务器保存的历史 K 线（日线与分钟线）
   /// </summary>
   internal static class HistoryBars
   {
      /// <summary>每个商品保存的日线根数</summary>
      public const int DayCount = 1000;

      /// <summary>各商品的日线（按交易日生成一次）</summary>
      private class DaySeries
      {
         public DateTime TradeDate;
         public List<HistoryBar> Bars;
      }

      private static ConditionalWeakTable<MarketGoods, DaySeries> s_Days = new ConditionalWeakTable<MarketGoods, DaySeries>();

      /// <summary>交易日：当天，周末为之前的星期五</summary>
      public static DateTime TradeDate( DateTime now )
      {
         DateTime date = now.Date;
         while ( !IsTradingDay( date ) )
         {
            date = date.AddDays( -1 );
         }
         return date;
      }

      public static bool IsTradingDay( DateTime date )
      {
         return date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday;
      }

      /// <summary>
      /// 日线：交易日之前的 DayCount 个交易日，时间为当天零点，最后一根收于昨收
      /// </summary>
      public static List<HistoryBar> Days( Market market, MarketGoods goods, DateTime tradeDate )
      {
         DaySeries series;
         lock ( s_Days )
         {
            if ( s_Days.TryGetValue( goods, out series ) && series.TradeDate == tradeDate )
            {
               return series.Bars;
            }
         }
         DateTime[] dates = new DateTime[DayCount];
         DateTime date = tradeDate;
         for ( int i = DayCount - 1; i >= 0; i-- )
         {
            do
            {
               date = date.AddDays( -1 );
            }
            while ( !IsTradingDay( date ) );
            dates[i] = date;
         }
         // 收盘价从最后一根（昨收）往前推
         Random random = new Random( Seed( goods ) );
         decimal[] closes = new decimal[DayCount + 1];
         closes[DayCount] = goods.Preclose;
         for ( int i = DayCount; i > 0; i-- )
         {
            closes[i - 1] = Round( goods, closes[i] / ( 1 + (decimal)( random.NextDouble() * 0.04 - 0.02 ) ) );
         }
         List<HistoryBar> bars = new List<HistoryBar>( DayCount );
         for ( int i = 0; i < DayCount; i++ )
         {
            decimal open = Round( goods, closes[i] * ( 1 + (decimal)( random.NextDouble() * 0.01 - 0.005 ) ) );
            List<HistoryBar> minutes = Path( goods, market, dates[i], open, closes[i + 1], DateTime.MaxValue );
            HistoryBar bar = new HistoryBar();
            bar.Time = dates[i];
            bar.Open = open;
            bar.Close = closes[i + 1];
            bar.High = Math.Max( open, bar.Close );
            bar.Low = Math.Min( open, bar.Close );
            foreach ( HistoryBar minute in minutes )
            {
               bar.High = Math.Max( bar.High, minute.High );
               bar.Low = Math.Min( bar.Low, minute.Low );
               bar.Volume += minute.Volume;
               bar.Amount += minute.Amount;
            }
            bars.Add( bar );
         }
         series = new DaySeries();
         series.TradeDate = tradeDate;
         series.Bars = bars;
         lock ( s_Days )
         {
            s_Days.Remove( goods );
            s_Days.Add( goods, series );
         }
         return bars;
      }

      /// <summary>
      /// 分钟线：该交易日（不晚于交易日）的开盘到收盘每分钟一根，交易日当天到 now 所在的分钟为止；
      /// 以前的交易日从日线的开盘走到收盘
      /// </summary>
      public static List<HistoryBar> Minutes( Market market, MarketGoods goods, DateTime day, DateTime now )
      {
         DateTime tradeDate = TradeDate( now );
         if ( day == tradeDate )
         {
            return Path( goods, market, day, Round( goods, goods.Preclose * ( 1 + (decimal)( new Random( Seed( goods ) ^ day.Day ).NextDouble() * 0.01 - 0.005 ) ) ), 0, now );
         }
         foreach ( HistoryBar bar in Days( market, goods, tradeDate ) )
         {
            if ( bar.Time == day )
            {
               return Path( goods, market, day, bar.Open, bar.Close, DateTime.MaxValue );
            }
         }
         return new List<HistoryBar>();
      }

      /// <summary>
      /// 一天的分钟线：从 open 起每分钟随机走几个价位，close 不为 0 时再均匀校正到以 close 收盘；
      /// 只到 until 之前开始的分钟
      /// </summary>
      private static List<HistoryBar> Path( MarketGoods goods, Market market, DateTime day, decimal open, decimal close, DateTime until )
      {
         XmlElement group = Group( market, goods );
         DateTime from = day + HourMinute( group.GetAttribute( "Open" ) );
         int count = (int)( HourMinute( group.GetAttribute( "Close" ) ) - HourMinute( group.GetAttribute( "Open" ) ) ).TotalMinutes;
         Random random = new Random( Seed( goods ) * 31 + (int)( day - new DateTime( 2000, 1, 1 ) ).TotalDays );
         decimal move = Math.Max( 1, Math.Floor( goods.Preclose / 4000 / goods.Step ) ) * goods.Step;
         decimal[] path = new decimal[count + 1];
         path[0] = open;
         for ( int i = 1; i <= count; i++ )
         {
            path[i] = path[i - 1] + move * random.Next( -2, 3 );
         }
         List<HistoryBar> bars = new List<HistoryBar>();
         for ( int i = 1; i <= count && from.AddMinutes( i - 1 ) < until; i++ )
         {
            HistoryBar bar = new HistoryBar();
            bar.Time = from.AddMinutes( i - 1 );
            bar.Open = Bridge( goods, path, i - 1, close );
            bar.Close = Bridge( goods, path, i, close );
            bar.High = Math.Max( bar.Open, bar.Close ) + goods.Step * random.Next( 0, 2 );
            bar.Low = Math.Max( goods.Step, Math.Min( bar.Open, bar.Close ) - goods.Step * random.Next( 0, 2 ) );
            bar.Volume = (long)random.Next( 1, 40 ) * goods.LotSize;
            bar.Amount = bar.Volume * bar.Close;
            bars.Add( bar );
         }
         return bars;
      }

      /// <summary>路径上第 i 点，收盘价不为 0 时按比例校正使最后一点为收盘价</summary>
      private static decimal Bridge( MarketGoods goods, decimal[] path, int i, decimal close )
      {
         int last = path.Length - 1;
         decimal price = close == 0 || last == 0 ? path[i] : path[i] + ( close - path[last] ) * i / last;
         return Round( goods, price );
      }

      /// <summary>商品所在品种组（goods.xml 的 Groups）</summary>
      private static XmlElement Group( Market market, MarketGoods goods )
      {
         return (XmlElement)market.Data.SelectSingleNode( "Groups/Group[@Exchange='" + goods.Exchange + "' and @Sort='" + goods.Sort.ToString( CultureInfo.InvariantCulture ) + "']" );
      }

      private static TimeSpan HourMinute( string hhmm )
      {
         int value = int.Parse( hhmm, CultureInfo.InvariantCulture );
         return new TimeSpan( value / 100, value % 100, 0 );
      }

      /// <summary>按价位取整，至少一个价位</summary>
      private static decimal Round( MarketGoods goods, decimal price )
      {
         return Math.Max( goods.Step, Math.Round( price / goods.Step ) * goods.Step );
      }

      /// <summary>由交易所与代码得到的种子（与运行环境无关）</summary>
      private static int Seed( MarketGoods goods )
      {
         int seed = 17;
         foreach ( char c in goods.Exchange + " " + goods.Code )
         {
            seed = unchecked( seed * 31 + c );
         }
         return seed & 0x7fffffff;
      }
   }
}
