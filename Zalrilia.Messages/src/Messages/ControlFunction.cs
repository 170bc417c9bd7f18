/*
 * Lists the request function numbers and link status codes as one int enum. Several values share
 * their number with other enums, as the comments note. The numbers from 100 up are the status
 * codes carried in Tag2.
 */
using System;

namespace Zalrilia.Messages
{
   /// <summary>
   /// 控制功能码：请求的主功能号、子功能号与链路状态码
   /// </summary>
   public enum ControlFunction : int
   {
      /// <summary>默认子功能号（Ping 请求与应答）</summary>
      RequestDefault = 0,

      /// <summary>退出登录（子功能号，同 AppFunction.LoginOff）</summary>
      DisConnect = 2,
      /// <summary>登录验证（子功能号，同 AppFunction.LogOn，所以一个登录应答既确认验证又带登录数据）</summary>
      LoginValidate = 4,
      /// <summary>登录请求的主功能号（同 PrimaryFunction.UserManagement，应答也以该号返回）</summary>
      LoginValidateFuncCode = 10,
      /// <summary>修改密码请求的主功能号与 FuncCode（同 AppFunction.ModifyPassword，应答以 Tag2=38 返回）</summary>
      ModifyPassWord = 38,
      /// <summary>行情请求的主功能号</summary>
      HistoryMerge30SecondQuote = 60,
      /// <summary>订阅全字段实时行情（行情请求的子功能号）</summary>
      RealtimeAllFieldQuote = 61,

      // 链路状态码（LinkManagement 报文的 Tag2）
      LoginValidateSuccessful = 100,
      /// <summary>
      /// The codes run on one by one from 100 to 105 and from 110 to 120; 106 to 109 are not
      /// defined.
      /// </summary>
      LoginValidateFail = 101,
      LogoutFinish = 102,
      Disconnected = 103,
      ServerClosed = 104,
      DeLink = 105,
      KickedOutByArchitect = 110,
      KickedOutByAdmin = 111,
      LoginedTradersFull = 112,
      IllegalLogon = 113,
      ConnectionFull = 114,
      LoginedUserLocked = 115,
      ServerTimeOut = 116,
      TraderIDLenthError = 117,
      TraderPengInfoLengthError = 118,
      TraderMultiUseingError = 119,
      ValidateFail = 120
   }
}
