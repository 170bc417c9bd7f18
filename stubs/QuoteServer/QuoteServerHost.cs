// Stand-in server: stands in for the application and quote server the client logs in to.
// QuoteServerHost starts and stops the one server of the process, so tests can run it in-process
// and the console program (Program.Main) only reads its settings file and starts it. The exception
// report receiver (ExceptionReportReceiver) starts and stops with it.
using System;
using System.IO;

namespace QuoteServer
{
   /// <summary>
   /// 替身服务器的启动与停止（每个进程一个）
   /// </summary>
   public static class QuoteServerHost
   {
      /// <summary>缺省的设置文件名（在 QuoteServer.exe 旁边）</summary>
      public const string DefaultConfigFileName = "QuoteServer.config";

      private static object s_Lock = new object();
      private static Server s_Server;
      private static ExceptionReportReceiver s_Receiver;

      /// <summary>日志输出（控制台程序设为 Console.Out；为 null 时不写日志）</summary>
      public static TextWriter Log { get; set; }

      /// <summary>正在监听的端口，未启动时为 0</summary>
      public static int Port
      {
         get
         {
            lock ( s_Lock )
            {
               return s_Server == null ? 0 : s_Server.Port;
            }
         }
      }

      /// <summary>异常报告接收的端口，未启动时为 0</summary>
      public static int ReportPort
      {
         get
         {
            lock ( s_Lock )
            {
               return s_Receiver == null ? 0 : s_Receiver.Port;
            }
         }
      }

      /// <summary>缺省设置文件的路径：QuoteServer.exe 所在目录下的 QuoteServer.config</summary>
      public static string DefaultConfigFile
      {
         get { return Path.Combine( Path.GetDirectoryName( typeof( QuoteServerHost ).Assembly.Location ), DefaultConfigFileName ); }
      }

      /// <summary>
      /// 按设置文件启动（地址、端口、数据目录、异常报告的端口和账号都取自该文件），返回监听的端口；
      /// 已启动时先停止
      /// </summary>
      public static int Start( string configFile )
      {
         return Start( ServerSettings.Load( configFile ) );
      }

      /// <summary>
      /// 按缺省设置文件启动，但监听给定端口；port 为 0 时从设置的端口起找一个空闲端口
      /// （客户端的 ServerInfo.Port 是 short，所以只用 32767 以下的端口）；异常报告用一个空闲端口。
      /// 返回监听的端口
      /// </summary>
      public static int Start( int port )
      {
         ServerSettings settings = ServerSettings.Load( DefaultConfigFile );
         settings.Port = port;
         settings.ReportPort = 0;
         return Start( settings );
      }

      private static int Start( ServerSettings settings )
      {
         lock ( s_Lock )
         {
            Stop();
            // 端口为 0（测试）时异常报告也用空闲端口
            if ( settings.Port == 0 )
            {
               settings.ReportPort = 0;
            }
            ExceptionReportReceiver receiver = new ExceptionReportReceiver( settings );
            receiver.Start();
            s_Receiver = receiver;
            // 登录应答的 ExceptionReport 项用实际的端口
            settings.ReportPort = receiver.Port;
            Server server = new Server( settings );
            server.Start();
            s_Server = server;
            return server.Port;
         }
      }

      /// <summary>
      /// 停止监听并关闭所有连接
      /// </summary>
      public static void Stop()
      {
         lock ( s_Lock )
         {
            if ( s_Server != null )
            {
               s_Server.Stop();
               s_Server = null;
            }
            if ( s_Receiver != null )
            {
               s_Receiver.Stop();
               s_Receiver = null;
            }
         }
      }

      internal static void Write( string message )
      {
         TextWriter log = Log;
         if ( log != null )
         {
            lock ( log )
            {
               log.WriteLine( DateTime.Now.ToString( "HH:mm:ss.fff" ) + " " + message );
               log.Flush();
            }
         }
      }
   }
}
