/*
 * Pairs a response datagram with its function code, so handlers can branch on the code without
 * reading the datagram.
 */
using System;
using Zalrilia.Communication;

namespace Zalrilia.Apis.Communication
{
   /// <summary>
   /// 应答包事件参数：功能码（报文的 Tag2）和原报文
   /// </summary>
   public class ResponseEventArgs : EventArgs
   {
      /// <summary>
      /// This is kept apart from the datagram, and nothing here checks it against that datagram's
      /// own Tag2.
      /// </summary>
      private int m_FunctionCode;
      private Datagram m_Datagram;

      public ResponseEventArgs( int functionCode, Datagram datagram )
      {
         m_FunctionCode = functionCode;
         m_Datagram = datagram;
      }

      /// <summary>
      /// 功能码
      /// </summary>
      public int FunctionCode
      {
         get { return m_FunctionCode; }
      }

      /// <summary>
      /// 应答报文
      /// </summary>
      public Datagram Datagram
      {
         get { return m_Datagram; }
      }
   }
}
