using System;

namespace Zalrilia.Quote
{
   /// <summary>
   /// 行情控制推送解出的交易所/品种组状态
   /// </summary>
   public class ExchangeGoodGroupInfo
   {
      /// <summary>交易所代码</summary>
      public int ExchangeCode { get; set; }

      /// <summary>品种组代码</summary>
      public int GoodsGroupCode { get; set; }

      /// <summary>行情交易状态</summary>
      public byte HqTradeStatus { get; set; }

      /// <summary>行情交易日</summary>
      public string HqTradeDate { get; set; }
   }
}
