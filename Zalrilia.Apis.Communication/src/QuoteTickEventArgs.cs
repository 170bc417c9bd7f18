/*
 * Hands one pushed QuoteTik to event handlers. The constructor stores it, and the Quote property
 * returns it unchanged.
 */
using System;
using Zalrilia.Quote;

namespace Zalrilia.Apis.Communication
{
   /// <summary>
   /// 实时行情事件参数：一笔推送的行情
   /// </summary>
   public class QuoteTickEventArgs : EventArgs
   {
      private QuoteTik m_Quote;

      public QuoteTickEventArgs( QuoteTik quote )
      {
         m_Quote = quote;
      }

      /// <summary>
      /// 行情
      /// </summary>
      public QuoteTik Quote
      {
         get { return m_Quote; }
      }
   }
}
