using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 升级方式。登录回应的 Version 键是它的数值：0 不升级，1 可选升级，2 强制升级。
   /// </summary>
   /// <remarks>
   /// Soft 与 Download、Hard 与 DownloadAndInstall 同值：登录时用户同意的可选升级
   /// （LinkerManager 以 Soft 调用 UpdateManager.Update）启动升级程序下载（Auto=False）并退出本程序；
   /// 强制升级以 DownloadAndInstall 下载并自动安装（Auto=True）。
   /// </remarks>
   public enum UpdateMode
   {
      /// <summary>
      /// 不升级
      /// </summary>
      None = 0,
      /// <summary>
      /// 可选升级
      /// </summary>
      Soft = 1,
      /// <summary>
      /// 强制升级：登录结果为 Removed
      /// </summary>
      Hard = 2,
      /// <summary>
      /// 下载升级（同 Soft）
      /// </summary>
      Download = Soft,
      /// <summary>
      /// 下载并安装（同 Hard）
      /// </summary>
      DownloadAndInstall = Hard
   }
}
