// Stand-in server: stands in for the application and quote server the client logs in to.
// The goods of Data/goods.xml and their live prices: each server (each data folder) has one Market,
// loaded when first asked for. Prices open near the previous close (ClosePrLast) and move only by
// trades (Trade): each trade moves the last price from where it was by up to 3 moves of about 0.05%
// of the previous close (whole price steps, MiniFluct), within 10% of the previous close, and adds
// to the day's volume and turnover. The ticks sent to
// the quote links (QuoteTik, the QuoteTikPart fields LinkerManager.ComboTikQuote reads) are made
// from these prices (five levels of the book with volumes and, for Hong Kong, order counts; a trade's
// volume and direction, and for a futures trade its nature), and the rankings sort the goods on them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;
using Zalrilia.Quote;

namespace QuoteServer
{
   /// <summary>
   /// 一个商品的行情
   /// </summary>
   internal class MarketGoods
   {
      public string Exchange;
      public string Code;
      public int Sort;
      public int LotSize;
      public int Decimals;
      public decimal Step;
      public decimal Preclose;
      public decimal Last;
      public decimal Open;
      public decimal High;
      public decimal Low;
      public int Volume;
      public long TotalVolume;
      public decimal TotalTurnover;
      public string Direction = "B";
      public int OpenInterest;
      /// <summary>期货成交性质（FuturesNature 的字符）：持仓增为开仓，减为平仓，不变为换手；买方成交（B）为多开、空平、多换，
      /// 卖方成交（S）为空开、多平、空换</summary>
      public string Nature = "";

      /// <summary>排行的字段值（QuoteSortColumn 编号：10 涨跌幅、11 最新、12 涨跌、14 总量、15 现手、17 开盘、
      /// 18 昨收、19 最高、20 最低、21 总额、22 振幅、29 买价、30 卖价），其它为 0</summary>
      public double Value( int column )
      {
         switch ( column )
         {
            case 10: return (double)( ( Last - Preclose ) / Preclose * 100 );
            case 11: return (double)Last;
            case 12: return (double)( Last - Preclose );
            case 14: return TotalVolume;
            case 15: return Volume;
            case 17: return (double)Open;
            case 18: return (double)Preclose;
            case 19: return (double)High;
            case 20: return (double)Low;
            case 21: return (double)TotalTurnover;
            case 22: return (double)( ( High - Low ) / Preclose * 100 );
            case 29: return (double)Bid( 1 );
            case 30: return (double)Ask( 1 );
         }
         return 0;
      }

      /// <summary>买盘第 level 档：卖方成交（S）时买一即成交价，否则低一个价位</summary>
      public decimal Bid( int level )
      {
         return Last - Step * ( level - ( Direction == "S" ? 1 : 0 ) );
      }

      /// <summary>卖盘第 level 档：买方成交（B）时卖一即成交价，否则高一个价位</summary>
      public decimal Ask( int level )
      {
         return Last + Step * ( level - ( Direction == "B" ? 1 : 0 ) );
      }
   }

   /// <summary>
   /// 替身服务器的商品数据与行情
   /// </summary>
   internal class Market
   {
      private static ConditionalWeakTable<Server, Market> s_Markets = new ConditionalWeakTable<Server, Market>();

      private readonly Random m_Random = new Random();
      private readonly List<MarketGoods> m_Goods = new List<MarketGoods>();
      private readonly Dictionary<string, MarketGoods> m_ByKey = new Dictionary<string, MarketGoods>();

      /// <summary>该服务器的商品数据（第一次用到时读 goods.xml）</summary>
      public static Market Of( Server server )
      {
         lock ( s_Markets )
         {
            Market market;
            if ( !s_Markets.TryGetValue( server, out market ) )
            {
               market = new Market( Path.Combine( server.Settings.DataFolder, "goods.xml" ) );
               s_Markets.Add( server, market );
            }
            return market;
         }
      }

      private Market( string fileName )
      {
         XmlDocument document = new XmlDocument();
         document.Load( fileName );
         Data = document.DocumentElement;
         foreach ( XmlElement element in Data.SelectNodes( "Goods/Goods" ) )
         {
            MarketGoods goods = new MarketGoods();
            goods.Exchange = element.GetAttribute( "Exchange" );
            goods.Code = element.GetAttribute( "SecCode" );
            goods.Sort = int.Parse( element.GetAttribute( "Sort" ), CultureInfo.InvariantCulture );
            goods.LotSize = int.Parse( element.GetAttribute( "LotSize" ), CultureInfo.InvariantCulture );
            goods.Decimals = int.Parse( element.GetAttribute( "DecimalPlace" ), CultureInfo.InvariantCulture );
            goods.Step = decimal.Parse( element.GetAttribute( "MiniFluct" ), CultureInfo.InvariantCulture );
            goods.Preclose = decimal.Parse( element.GetAttribute( "ClosePrLast" ), CultureInfo.InvariantCulture );
            // 开盘：昨收上下至多 5 个价位
            goods.Open = Limit( goods, goods.Preclose + Move( goods ) * m_Random.Next( -5, 6 ) );
            goods.Last = goods.High = goods.Low = goods.Open;
            goods.TotalVolume = (long)m_Random.Next( 20, 200 ) * goods.LotSize;
            goods.TotalTurnover = goods.TotalVolume * goods.Open;
            goods.OpenInterest = goods.Sort == 25 ? m_Random.Next( 50000, 150000 ) : 0;
            m_Goods.Add( goods );
            m_ByKey[Key( goods.Exchange, goods.Code )] = goods;
         }
      }

      /// <summary>goods.xml 的根元素（缓存清单的数据）</summary>
      public XmlElement Data { get; private set; }

      /// <summary>按交易所和代码找商品，没有时为 null</summary>
      public MarketGoods Find( string exchange, string code )
      {
         MarketGoods goods;
         m_ByKey.TryGetValue( Key( exchange, code ), out goods );
         return goods;
      }

      /// <summary>
      /// 排行：该交易所、该品种组的商品按字段值从大到小（值相同时按代码），值为排序时的行情
      /// </summary>
      public List<KeyValuePair<MarketGoods, double>> Rank( string exchange, int sort, int column )
      {
         List<KeyValuePair<MarketGoods, double>> ranking = new List<KeyValuePair<MarketGoods, double>>();
         lock ( this )
         {
            foreach ( MarketGoods goods in m_Goods )
            {
               if ( goods.Exchange == exchange && goods.Sort == sort )
               {
                  ranking.Add( new KeyValuePair<MarketGoods, double>( goods, goods.Value( column ) ) );
               }
            }
         }
         ranking.Sort( delegate( KeyValuePair<MarketGoods, double> a, KeyValuePair<MarketGoods, double> b )
         {
            int result = b.Value.CompareTo( a.Value );
            return result != 0 ? result : string.CompareOrdinal( a.Key.Code, b.Key.Code );
         } );
         return ranking;
      }

      /// <summary>当前行情的全部字段（订阅时发出，不带现手与方向）</summary>
      public QuoteTik Snapshot( MarketGoods goods )
      {
         lock ( this )
         {
            return ToTik( goods, false );
         }
      }

      /// <summary>
      /// 一笔成交：价格从最新价移动 1 到 3 个幅度（或不动），成交若干手，返回这笔行情
      /// </summary>
      public QuoteTik Trade( MarketGoods goods )
      {
         lock ( this )
         {
            decimal price = Limit( goods, goods.Last + Move( goods ) * m_Random.Next( -3, 4 ) );
            goods.Direction = price > goods.Last ? "B" : price < goods.Last ? "S" : ( m_Random.Next( 2 ) == 0 ? "B" : "S" );
            goods.Last = price;
            goods.High = Math.Max( goods.High, price );
            goods.Low = Math.Min( goods.Low, price );
            goods.Volume = m_Random.Next( 1, 21 ) * goods.LotSize;
            goods.TotalVolume += goods.Volume;
            goods.TotalTurnover += goods.Volume * price;
            if ( goods.Sort == 25 )
            {
               int change = m_Random.Next( -5, 6 );
               goods.OpenInterest += change;
               bool buyer = goods.Direction == "B";
               goods.Nature = change > 0 ? ( buyer ? "C" : "D" ) : change < 0 ? ( buyer ? "F" : "E" ) : ( buyer ? "G" : "H" );
            }
            return ToTik( goods, true );
         }
      }

      private QuoteTik ToTik( MarketGoods goods, bool trade )
      {
         QuoteTik tik = new QuoteTik();
         tik.ExchangeCode = int.Parse( goods.Exchange, CultureInfo.InvariantCulture );
         tik.GoodsCode = goods.Code;
         tik.AtTime = DateTime.Now;
         tik.Fields[QuoteTikPart.Last] = goods.Last;
         tik.Fields[QuoteTikPart.Open] = goods.Open;
         tik.Fields[QuoteTikPart.High] = goods.High;
         tik.Fields[QuoteTikPart.Low] = goods.Low;
         tik.Fields[QuoteTikPart.TotalVolume] = goods.TotalVolume;
         tik.Fields[QuoteTikPart.TotalTurnover] = Math.Round( goods.TotalTurnover, 2 );
         tik.Fields[QuoteTikPart.Average] = Math.Round( goods.TotalTurnover / goods.TotalVolume, goods.Decimals );
         for ( int level = 1; level <= 5; level++ )
         {
            tik.Fields[QuoteTikPart.BidPrice1 + level - 1] = goods.Bid( level );
            tik.Fields[QuoteTikPart.AskPrice1 + level - 1] = goods.Ask( level );
            tik.Fields[QuoteTikPart.BidVolume1 + level - 1] = m_Random.Next( 1, 50 ) * goods.LotSize;
            tik.Fields[QuoteTikPart.AskVolume1 + level - 1] = m_Random.Next( 1, 50 ) * goods.LotSize;
            if ( goods.Exchange == "81" )
            {
               // 港股：各档的委托笔数
               tik.Fields[QuoteTikPart.BidOrder1 + level - 1] = m_Random.Next( 1, 20 );
               tik.Fields[QuoteTikPart.AskOrder1 + level - 1] = m_Random.Next( 1, 20 );
            }
         }
         if ( goods.Sort == 25 )
         {
            tik.Fields[QuoteTikPart.OpenInterest] = goods.OpenInterest;
         }
         if ( trade )
         {
            tik.Fields[QuoteTikPart.Volume] = goods.Volume;
            tik.Fields[QuoteTikPart.DirectionTag] = goods.Direction;
            if ( goods.Sort == 25 )
            {
               tik.Fields[QuoteTikPart.Nature] = goods.Nature;
            }
         }
         return tik;
      }

      /// <summary>一次移动的幅度：约昨收的万分之五，为价位的整数倍（至少一个价位）</summary>
      private static decimal Move( MarketGoods goods )
      {
         return Math.Max( 1, Math.Floor( goods.Preclose / 2000 / goods.Step ) ) * goods.Step;
      }

      /// <summary>价格保持在昨收上下 10% 之内（整数个价位）且为正，按小数位数取整</summary>
      private static decimal Limit( MarketGoods goods, decimal price )
      {
         decimal limit = Math.Floor( goods.Preclose / 10 / goods.Step ) * goods.Step;
         price = Math.Max( goods.Preclose - limit, Math.Min( goods.Preclose + limit, price ) );
         return Math.Round( Math.Max( goods.Step, price ), goods.Decimals );
      }

      private static string Key( string exchange, string code )
      {
         return exchange + " " + code;
      }
   }
}
