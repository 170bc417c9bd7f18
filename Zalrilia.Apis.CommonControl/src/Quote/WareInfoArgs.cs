using System;

namespace Zalrilia.Apis.CommonControl.Quote
{
   /// <summary>
   /// 图表消息中的品种: the exchange and ware code a chart message names, and the message's
   /// parameter (for a K-line node click, the node's time).
   /// </summary>
   public class WareInfoArgs : EventArgs
   {
      private string m_ExchangeCode;
      private string m_WareCode;
      private string m_Param;

      public WareInfoArgs( string exchangeCode, string wareCode )
         : this( exchangeCode, wareCode, string.Empty )
      {
      }

      public WareInfoArgs( string exchangeCode, string wareCode, string param )
      {
         m_ExchangeCode = exchangeCode;
         m_WareCode = wareCode;
         m_Param = param;
      }

      /// <summary>
      /// 交易所代码
      /// </summary>
      public string ExchangeCode
      {
         get { return m_ExchangeCode; }
      }

      /// <summary>
      /// 品种代码
      /// </summary>
      public string WareCode
      {
         get { return m_WareCode; }
      }

      /// <summary>
      /// 消息参数
      /// </summary>
      public string Param
      {
         get { return m_Param; }
      }
   }
}
