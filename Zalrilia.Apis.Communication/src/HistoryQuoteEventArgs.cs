using System;

namespace Zalrilia.Apis.Communication
{
   /// <summary>
   /// 历史行情应答事件参数：应答数据及其长度
   /// </summary>
   public class HistoryQuoteEventArgs : EventArgs
   {
      private byte[] m_Data;

      /// <summary>
      /// size 是 data 的长度（TcpLink 传 buf.Length），数据本身已带长度
      /// </summary>
      public HistoryQuoteEventArgs( byte[] data, int size )
      {
         m_Data = data;
      }

      /// <summary>
      /// 应答数据
      /// </summary>
      public byte[] Data
      {
         get { return m_Data; }
      }
   }
}
