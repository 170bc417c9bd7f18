using System;

namespace Zalrilia.Apis.Data.CommResponse
{
   /// <summary>
   /// 登录回应（Response 事件的 Data，功能号 LogOn）。可选升级时先发一次 UpdateMode 为 Soft 的回应，
   /// 处理者把 Update 设为 true 即同意升级；登录成功的最终回应 UpdateMode 为 None，带到期日。
   /// </summary>
   public class LogOnResponseData
   {
      private readonly LogOnState m_State;
      private readonly Version m_MaxVersion;
      private readonly UpdateMode m_UpdateMode;

      public LogOnResponseData( LogOnState state, Version maxVersion, UpdateMode updateMode )
      {
         m_State = state;
         m_MaxVersion = maxVersion;
         m_UpdateMode = updateMode;
      }

      /// <summary>
      /// 登录结果
      /// </summary>
      public LogOnState State
      {
         get { return m_State; }
      }

      /// <summary>
      /// 服务器上的最新版本（可为 null）
      /// </summary>
      public Version MaxVersion
      {
         get { return m_MaxVersion; }
      }

      /// <summary>
      /// 升级方式
      /// </summary>
      public UpdateMode UpdateMode
      {
         get { return m_UpdateMode; }
      }

      /// <summary>
      /// 是否进行可选升级，由 Response 事件的处理者设置
      /// </summary>
      public bool Update { get; set; }

      /// <summary>
      /// 用户到期日
      /// </summary>
      public DateTime MaturityDate { get; set; }
   }
}
