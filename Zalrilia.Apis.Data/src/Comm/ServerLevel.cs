using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 服务器级别（登录回应服务器列表的第三段）。缺省为 Basal（1）；服务根地址只取 Basal 级别的服务器。
   /// </summary>
   public enum ServerLevel
   {
      /// <summary>
      /// 低
      /// </summary>
      LOW = 0,
      /// <summary>
      /// 基本
      /// </summary>
      Basal = 1,
      /// <summary>
      /// 主服务器
      /// </summary>
      Main = 2
   }
}
