/*
 * Names the field numbers carried in a real-time quote push; each member's value is the field
 * number itself, so casting a member to int gives the field to read. The bid and ask prices,
 * volumes and order counts each take a run of five consecutive numbers, so level n can be reached
 * by adding n - 1 to the level-one member.
 */
using System;

namespace Zalrilia.Quote
{
   /// <summary>
   /// 实时行情推送中的字段编号。数值即推送包里的字段号（见 QuoteConverter），
   /// 客户端按编号读取（LinkerManager.Pushes.cs ComboTikQuote）。
   /// </summary>
   public enum QuoteTikPart
   {
      /// <summary>最新价（decimal）</summary>
      Last = 36,
      /// <summary>现手，即最新一笔成交量（int）</summary>
      Volume = 37,
      /// <summary>总成交量（long）</summary>
      TotalVolume = 40,
      /// <summary>总成交金额（decimal）</summary>
      TotalTurnover = 41,
      /// <summary>最高价（decimal）</summary>
      High = 44,
      /// <summary>最低价（decimal）</summary>
      Low = 45,
      /// <summary>开盘价（decimal）</summary>
      Open = 46,
      /// <summary>成交性质标记，单个字符（文本，原样保存）</summary>
      Nature = 55,

      /// <summary>买一价至买五价（decimal）</summary>
      BidPrice1 = 66,
      /// <summary>
      /// Level n is BidPrice1 plus (n - 1); for example, level 3 gives 66 + 2 = 68.
      /// </summary>
      BidPrice2 = 67,
      BidPrice3 = 68,
      BidPrice4 = 69,
      BidPrice5 = 70,
      /// <summary>买一量至买五量（int）</summary>
      BidVolume1 = 71,
      BidVolume2 = 72,
      BidVolume3 = 73,
      BidVolume4 = 74,
      BidVolume5 = 75,
      /// <summary>卖一价至卖五价（decimal）</summary>
      AskPrice1 = 76,
      /// <summary>
      /// Ask prices follow right after the bid volumes, so the four depth blocks fill 66 through 85
      /// without gaps.
      /// </summary>
      AskPrice2 = 77,
      AskPrice3 = 78,
      AskPrice4 = 79,
      AskPrice5 = 80,
      /// <summary>卖一量至卖五量（int）</summary>
      AskVolume1 = 81,
      AskVolume2 = 82,
      AskVolume3 = 83,
      AskVolume4 = 84,
      AskVolume5 = 85,

      /// <summary>买卖方向 "B"/"S"（文本，原样保存）</summary>
      DirectionTag = 89,
      /// <summary>参考平衡价，无时为 "N/A"（文本，原样保存）</summary>
      Iep = 90,
      /// <summary>参考平衡量（long）</summary>
      Iev = 91,
      /// <summary>结算价，已清算的品种才有值（文本，原样保存）</summary>
      SettlePrice = 107,
      /// <summary>均价（decimal）</summary>
      Average = 108,
      /// <summary>持仓量（int）</summary>
      OpenInterest = 109,

      /// <summary>买一至买五的委托笔数（int，仅交易所 81）</summary>
      BidOrder1 = 112,
      /// <summary>
      /// Order counts start at 112 rather than right after OpenInterest at 109, and 110 and 111
      /// have no member here.
      /// </summary>
      BidOrder2 = 113,
      BidOrder3 = 114,
      BidOrder4 = 115,
      BidOrder5 = 116,
      /// <summary>卖一至卖五的委托笔数（int，仅交易所 81）</summary>
      AskOrder1 = 117,
      AskOrder2 = 118,
      AskOrder3 = 119,
      AskOrder4 = 120,
      AskOrder5 = 121
   }
}
