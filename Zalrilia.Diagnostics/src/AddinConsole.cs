/*
 * Gives the program's modules one log, FileLog.Default, and once EnableExceptionCaught has run,
 * sends unhandled exceptions from the UI thread and from other threads to the log and then to a
 * report dialog whose text the user can upload. EnableExceptionCaught sets the server and
 * credential fields, and SendReport reads them when the dialog's send button is pressed. s_Caught
 * keeps the handlers from being attached more than once.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;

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

      /// <summary>
      /// These are set on every EnableExceptionCaught call but read only at send time, so a later
      /// call changes where a report that hasn't been sent yet will go.
      /// </summary>
      private static Uri s_ReportServer;
      private static NetworkCredential s_ReportCredential;
      private static bool s_Caught;

      /// <summary>
      /// 开启异常捕获：程序未处理的异常写入程序日志，并弹出异常报告对话框（ExceptionReportForm），
      /// 报告由用户发送到异常报告服务器 reportServer（登陆应答中的 ExceptionReport 服务，
      /// credential 为其账号）。再次调用只更换服务器和账号。
      /// </summary>
      public static void EnableExceptionCaught( Uri reportServer, NetworkCredential credential )
      {
         s_ReportServer = reportServer;
         s_ReportCredential = credential;
         if ( s_Caught )
         {
            return;
         }
         s_Caught = true;
         Application.ThreadException += Application_ThreadException;
         AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
         // .NET Framework 在已有窗口后会抛出 InvalidOperationException（其缺省模式也捕获界面线程的异常），
         // 所以放在挂接事件之后
         Application.SetUnhandledExceptionMode( UnhandledExceptionMode.CatchException );
      }

      private static void Application_ThreadException( object sender, ThreadExceptionEventArgs e )
      {
         ShowReport( e.Exception, true );
      }

      private static void CurrentDomain_UnhandledException( object sender, UnhandledExceptionEventArgs e )
      {
         // When IsTerminating is true, the runtime ends the process after this handler returns, so
         // the dialog is shown without its continue choice.
         ShowReport( e.ExceptionObject as Exception, !e.IsTerminating );
      }

      /// <summary>
      /// 写日志并显示异常报告对话框；选“关闭程序”时结束进程
      /// </summary>
      private static void ShowReport( Exception ex, bool canContinue )
      {
         // The exception is logged before the dialog opens, so the entry is kept even when the
         // user chooses to close the program.
         FileLog.Write( ex );
         using ( ExceptionReportForm form = new ExceptionReportForm( ex, canContinue ) )
         {
            if ( form.ShowDialog() == DialogResult.Abort )
            {
               // Abort comes only from the close button. Exit code 1 ends the process from any
               // thread; every other result returns and lets the handler finish.
               Environment.Exit( 1 );
            }
         }
      }

      /// <summary>
      /// 以 HTTP POST（UTF-8 文本）把报告上传到异常报告服务器，Basic 认证用其账号；失败时抛出 WebException
      /// </summary>
      internal static void SendReport( string report )
      {
         using ( WebClient client = new WebClient() )
         {
            client.Credentials = s_ReportCredential;
            client.Encoding = Encoding.UTF8;
            client.Headers[HttpRequestHeader.ContentType] = "text/plain; charset=utf-8";
            client.UploadString( s_ReportServer, "POST", report );
         }
      }
   }
}
