using System;

namespace Zalrilia.Apis.CommonControl.Quote.Chart
{
   /// <summary>
   /// 点击投资日志(成交日志): the log entry's id and direction, with the exchange and ware
   /// code of the view.
   /// </summary>
   public class InvestLogArgs : EventArgs
   {
      private string m_Id;
      private string m_ExchangeCode;
      private string m_WareCode;
      private int m_Direction;

      public InvestLogArgs( string id, string exchangeCode, string wareCode, int direction )
      {
         m_Id = id;
         m_ExchangeCode = exchangeCode;
         m_WareCode = wareCode;
         m_Direction = direction;
      }

      /// <summary>
      /// 日志编号
      /// </summary>
      public string Id
      {
         get { return m_Id; }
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
      /// 方向 (0 when the chart sent none)
      /// </summary>
      public int Direction
      {
         get { return m_Direction; }
      }
   }
}
