/*
 * Event payload for a batch of last-trade notices.
 */
using System;
using System.Collections.Generic;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 一批商品的最新成交行情通知。
   /// </summary>
   public class UpdateLastTikEventArgs : EventArgs
   {
      /// <summary>
      /// Stored as given and not copied, so a lazy sequence runs only when a receiver enumerates
      /// QuoteTiks.
      /// </summary>
      private readonly IEnumerable<LastTikQuote> m_QuoteTiks;

      public UpdateLastTikEventArgs( IEnumerable<LastTikQuote> quoteTiks )
      {
         m_QuoteTiks = quoteTiks;
      }

      /// <summary>
      /// 各商品的最新成交行情
      /// </summary>
      public IEnumerable<LastTikQuote> QuoteTiks
      {
         get { return m_QuoteTiks; }
      }
   }
}
