using System;

namespace Zalrilia.Apis.CommonControl.Quote
{
   /// <summary>
   /// 点击地雷: the clicked mine's parameter as the chart sends it, with the exchange and ware
   /// code of the view.
   /// </summary>
   public class MineEventArgsEx : EventArgs
   {
      private string m_Param;
      private string m_ExchangeCode;
      private string m_WareCode;

      public MineEventArgsEx( string param, string exchangeCode, string wareCode )
      {
         m_Param = param;
         m_ExchangeCode = exchangeCode;
         m_WareCode = wareCode;
      }

      /// <summary>
      /// 地雷参数
      /// </summary>
      public string Param
      {
         get { return m_Param; }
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
   }
}
