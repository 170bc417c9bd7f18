using System;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.Communication
{
   /// <summary>
   /// 需要登陆验证的链路号（NetLinker.Id），取 ServerType 的值
   /// </summary>
   public enum EpmTraderServerType : int
   {
      /// <summary>
      /// 应用服务器链路
      /// </summary>
      Application = (int)ServerType.AppServer,
      /// <summary>
      /// 修改密码服务链路
      /// </summary>
      ModifyPassword = (int)ServerType.PasswordService,
   }
}
