// Stand-in server: stands in for the application and quote server the client logs in to.
// The one dispatch of received datagrams: a handler per Tag and Tag2 (or per Tag for any Tag2).
// Each area's handlers register themselves here (Handlers/*.cs).
using System;
using System.Collections.Generic;
using Zalrilia.Communication;

namespace QuoteServer
{
   /// <summary>报文处理方法</summary>
   internal delegate void DatagramHandler( Session session, Datagram datagram );

   /// <summary>
   /// 按主功能号 Tag 与子功能号 Tag2 分派报文
   /// </summary>
   internal class Dispatcher
   {
      /// <summary>登记时表示任意子功能号</summary>
      public const int AnyTag2 = -1;

      private Dictionary<long, DatagramHandler> m_Handlers = new Dictionary<long, DatagramHandler>();

      /// <summary>登记 Tag/Tag2 的处理方法（tag2 为 AnyTag2 时处理该 Tag 的其余报文）</summary>
      public void Add( int tag, int tag2, DatagramHandler handler )
      {
         m_Handlers.Add( Key( tag, tag2 ), handler );
      }

      /// <summary>分派一个报文，没有处理方法时返回 false</summary>
      public bool Dispatch( Session session, Datagram datagram )
      {
         DatagramHandler handler;
         if ( !m_Handlers.TryGetValue( Key( datagram.Tag, datagram.Tag2 ), out handler )
            && !m_Handlers.TryGetValue( Key( datagram.Tag, AnyTag2 ), out handler ) )
         {
            return false;
         }
         handler( session, datagram );
         return true;
      }

      private static long Key( int tag, int tag2 )
      {
         return ( (long)tag << 32 ) | (uint)tag2;
      }
   }
}
