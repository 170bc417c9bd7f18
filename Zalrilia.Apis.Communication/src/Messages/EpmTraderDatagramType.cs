using System;
using Zalrilia.Messages;

namespace Zalrilia.Apis.Messages
{
   /// <summary>
   /// 报文类型（Datagram.Tag）
   /// </summary>
   public enum EpmTraderDatagramType : int
   {
      /// <summary>
      /// 链路状态报文，Tag2 为 ControlFunction 的状态码
      /// </summary>
      NetworkLinkerStatus = (int)PrimaryFunction.LinkManagement,
   }
}
