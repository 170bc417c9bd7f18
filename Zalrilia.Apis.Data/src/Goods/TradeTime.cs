/*
 * Pairs the kind of a trade time point (open, close or clearing) with its moment; both values are
 * fixed in the constructor and exposed read-only.
 */
using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 交易时间点：类型和时刻。
   /// </summary>
   public class TradeTime
   {
      private readonly TradeTimeType m_TradeTimeType;
      private readonly DateTime m_DateTime;

      public TradeTime( TradeTimeType tradeTimeType, DateTime dateTime )
      {
         m_TradeTimeType = tradeTimeType;
         m_DateTime = dateTime;
      }

      public TradeTimeType TradeTimeType
      {
         get { return m_TradeTimeType; }
      }

      public DateTime DateTime
      {
         get { return m_DateTime; }
      }
   }
}
