using System;

namespace Zalrilia.Diagnostics
{
   /// <summary>
   /// 程序的诊断入口：各模块通过 AddinConsole.FileLog 写程序日志。
   /// </summary>
   public static class AddinConsole
   {
      /// <summary>
      /// 程序日志，即 FileLog.Default（exe 同名的 .log 文件）。
      /// </summary>
      public static FileLog FileLog
      {
         get
         {
            return FileLog.Default;
         }
      }
   }
}
