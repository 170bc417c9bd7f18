using System;

namespace Zalrilia.Apis.Communication
{
   /// <summary>
   /// 链路状态事件码（NetEventsEventArgs.Code），取值与 CommBiz 的 ClientNetState 一致
   /// </summary>
   public enum NetEventType : int
   {
      /// <summary>
      /// 连接超时
      /// </summary>
      ConnectTimeout = 0,
      /// <summary>
      /// 网络连接
      /// </summary>
      Enabled = 1,
      /// <summary>
      /// 网络断开
      /// </summary>
      Disabled = 2,
      /// <summary>
      /// 用户已在别处登陆
      /// </summary>
      UserLogOn = 3,
      /// <summary>
      /// 重新登陆成功
      /// </summary>
      ReLoginSusscess = 4,
   }
}
