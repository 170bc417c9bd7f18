using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 服务器测速结果的可用状态（按 ping 成功率：≥90% 可用，≥60% 繁忙，其余不可用）。
   /// </summary>
   public enum LinkerUseStatus
   {
      /// <summary>
      /// 可用
      /// </summary>
      Useable,
      /// <summary>
      /// 繁忙
      /// </summary>
      Busy,
      /// <summary>
      /// 不可用
      /// </summary>
      Unuseable
   }
}
