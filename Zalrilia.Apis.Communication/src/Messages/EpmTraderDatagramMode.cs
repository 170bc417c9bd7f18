using System;

namespace Zalrilia.Apis.Messages
{
   /// <summary>
   /// 报文模式（Datagram.Mode），其它请求为 0
   /// </summary>
   public enum EpmTraderDatagramMode : int
   {
      /// <summary>
      /// 行情通道请求
      /// </summary>
      Quote = 1,
   }
}
