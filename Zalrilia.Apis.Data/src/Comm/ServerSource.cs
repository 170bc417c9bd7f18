using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 链路来源。链路号（NetLinker.Id）在加入服务器之前为 0，即 None：这样的链路不请求行情权限。
   /// </summary>
   public enum ServerSource
   {
      /// <summary>
      /// 无来源
      /// </summary>
      None = 0
   }
}
