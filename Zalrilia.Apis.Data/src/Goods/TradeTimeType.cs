using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 交易时间点的类型
   /// </summary>
   public enum TradeTimeType
   {
      /// <summary>开盘</summary>
      OpenPrice,
      /// <summary>收盘</summary>
      ClosePrice,
      /// <summary>清算</summary>
      ClearPrice,
   }
}
