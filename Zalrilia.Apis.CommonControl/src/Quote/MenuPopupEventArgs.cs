using System;

namespace Zalrilia.Apis.CommonControl.Quote
{
   /// <summary>
   /// 右键菜单: raised on a right-button-up in a chart view, with the exchange code the chart
   /// sent and the view type (the message's ware field read as a number).
   /// </summary>
   public class MenuPopupEventArgs : EventArgs
   {
      private int m_ExchangeCode;
      private int m_ViewType;

      public MenuPopupEventArgs( int exchangeCode, int viewType )
      {
         m_ExchangeCode = exchangeCode;
         m_ViewType = viewType;
      }

      /// <summary>
      /// 交易所代码
      /// </summary>
      public int ExchangeCode
      {
         get { return m_ExchangeCode; }
      }

      /// <summary>
      /// 视图类型
      /// </summary>
      public int ViewType
      {
         get { return m_ViewType; }
      }
   }
}
