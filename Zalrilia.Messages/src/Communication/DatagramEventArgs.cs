/*
 * Carries one received Datagram to DatagramReceived handlers; the constructor stores the
 * reference, and the property exposes it read-only.
 */
using System;

namespace Zalrilia.Communication
{
   /// <summary>
   /// 收到报文的事件参数
   /// </summary>
   public class DatagramEventArgs : EventArgs
   {
      public DatagramEventArgs( Datagram datagram )
      {
         Datagram = datagram;
      }

      /// <summary>收到的报文</summary>
      public Datagram Datagram { get; private set; }
   }
}
