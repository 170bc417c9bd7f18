/*
 * Carries one link-state event: the server the link is connected to and a status code. Both are
 * set once in the constructor and only read after that.
 */
using System;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.Communication
{
   /// <summary>
   /// 链路状态事件参数：链路当前连接的服务器和状态码（NetEventType）
   /// </summary>
   public class NetEventsEventArgs : EventArgs
   {
      private ServerInfo m_ServerInfo;
      /// <summary>
      /// This is a plain int rather than NetEventType, so a value outside that enum passes through
      /// unchanged.
      /// </summary>
      private int m_Code;

      public NetEventsEventArgs( ServerInfo serverInfo, int code )
      {
         m_ServerInfo = serverInfo;
         m_Code = code;
      }

      /// <summary>
      /// 当前连接的服务器
      /// </summary>
      public ServerInfo ServerInfo
      {
         get { return m_ServerInfo; }
      }

      /// <summary>
      /// 状态码，取 NetEventType 的值
      /// </summary>
      public int Code
      {
         get { return m_Code; }
      }
   }
}
