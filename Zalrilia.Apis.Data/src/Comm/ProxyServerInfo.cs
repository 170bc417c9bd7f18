using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 代理服务器设置，由 LinkerManager.AppProxy 转为链路的 ProxyLink。
   /// </summary>
   public class ProxyServerInfo
   {
      /// <summary>
      /// 代理模式（ProxyLink.ProxyMode）
      /// </summary>
      public int Protocol { get; set; }

      /// <summary>
      /// 代理服务器地址
      /// </summary>
      public string Address { get; set; }

      /// <summary>
      /// 代理服务端口
      /// </summary>
      public short Port { get; set; }

      /// <summary>
      /// 代理用户名
      /// </summary>
      public string UserName { get; set; }

      /// <summary>
      /// 代理密码
      /// </summary>
      public string Password { get; set; }
   }
}
