using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 期货成交性质。The value is the one-character tag of a trade (GoodsChangeDetail.Tag); the
   /// name forms the resource key FuturesNature_&lt;name&gt; shown in the trade list.
   /// </summary>
   public enum FuturesNature
   {
      /// <summary>双开</summary>
      BothOpen = 'A',
      /// <summary>双平</summary>
      BothClose = 'B',
      /// <summary>多开</summary>
      LongOpen = 'C',
      /// <summary>空开</summary>
      ShortOpen = 'D',
      /// <summary>多平</summary>
      LongClose = 'E',
      /// <summary>空平</summary>
      ShortClose = 'F',
      /// <summary>多换</summary>
      LongChange = 'G',
      /// <summary>空换</summary>
      ShortChange = 'H',
   }
}
