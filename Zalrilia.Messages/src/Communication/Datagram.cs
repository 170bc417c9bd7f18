using System;

namespace Zalrilia.Communication
{
   /// <summary>
   /// 报文：主功能号 Tag、子功能号 Tag2、模式、会话号与数据。
   /// 在网络上由 TcpPoint 按帧整体收发（见 TcpPoint 的帧格式）。
   /// </summary>
   public class Datagram
   {
      private byte[] m_Data = new byte[0];

      /// <summary>主功能号</summary>
      public byte Tag { get; set; }

      /// <summary>子功能号</summary>
      public ushort Tag2 { get; set; }

      /// <summary>报文模式</summary>
      public int Mode { get; set; }

      /// <summary>会话号（发送前由链路填入 TcpPoint.SocketId）</summary>
      public uint SessionId { get; set; }

      /// <summary>取报文数据，没有数据时为空数组</summary>
      public byte[] GetData()
      {
         return m_Data;
      }

      /// <summary>设置报文数据</summary>
      public void SetData( byte[] data )
      {
         m_Data = data;
      }
   }
}
