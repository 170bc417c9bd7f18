using System;

namespace Zalrilia.Apis.Data.CommResponse
{
   /// <summary>
   /// 登录结果。登录回应的 RetCode 键是它的数值（1 成功，2 失败）；0 不是已定义的结果
   /// （回应缺 RetCode 时得到 (LogOnState)0）。
   /// </summary>
   public enum LogOnState
   {
      /// <summary>
      /// 登录成功
      /// </summary>
      Success = 1,
      /// <summary>
      /// 登录失败（用户名或密码错误）
      /// </summary>
      Error = 2,
      /// <summary>
      /// 版本已废止，须强制升级
      /// </summary>
      Removed = 3,
      /// <summary>
      /// 未知
      /// </summary>
      Unknown = 4
   }
}
