/*
 * Hands back the byte array a Datagram holds, the same array GetData returns, with no parsing or
 * copying.
 */
using System;

namespace Zalrilia.Communication
{
   /// <summary>
   /// 报文数据的解析器（TcpPoint.Resolver）
   /// </summary>
   public class DatagramResolver
   {
      /// <summary>取报文所带的原始字节</summary>
      public byte[] ToByteArray( Datagram datagram )
      {
         return datagram.GetData();
      }
   }
}
