using System;

namespace Zalrilia.Communication
{
   /// <summary>
   /// TcpPoint 的连接状态
   /// </summary>
   public enum CommunicationState
   {
      /// <summary>已连上服务器，尚未开始收发（构造之后、Open 之前）</summary>
      OPENING,
      /// <summary>已打开，正在收发</summary>
      OPENED,
      /// <summary>连接出错或被对方关闭</summary>
      ERROR,
      /// <summary>已由本端释放</summary>
      QUIT
   }
}
