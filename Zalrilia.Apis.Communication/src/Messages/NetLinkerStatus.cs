using System;

namespace Zalrilia.Apis.Messages
{
   /// <summary>
   /// 链路状态码（TcpLink.ErrorMsg 的 lFunCode）：TcpLink 自己报 -1（断开）和 100（重连成功），
   /// 执行结果报文（ExecResult）的 Tag2 直接取这些值，链路管理报文由 NetLinker 从 ControlFunction 转换。
   /// 0 不是状态（Ping 应答的 Tag2）。
   /// </summary>
   public enum NetLinkerStatus : int
   {
      /// <summary>
      /// 链路断开
      /// </summary>
      Disconnect = -1,
      /// <summary>
      /// 链路已连接（重连成功）
      /// </summary>
      Connected = 100,
      /// <summary>
      /// 登陆验证成功
      /// </summary>
      ValidateSuccess = 101,
      /// <summary>
      /// 登陆验证失败、已退出登陆
      /// </summary>
      ValidateFailed = 102,
      /// <summary>
      /// 用户断开
      /// </summary>
      UserLosed = 103,
      /// <summary>
      /// 服务器关闭
      /// </summary>
      ServerLosed = 104,
      /// <summary>
      /// 服务器超时断开
      /// </summary>
      DisconnectByServerTimer = 105,
      /// <summary>
      /// 用户已在别处登陆
      /// </summary>
      UserAlreadyLogOn = 106,
   }
}
