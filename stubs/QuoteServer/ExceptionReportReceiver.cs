// Stand-in server: stands in for the exception report server (the ExceptionReport entry of the
// logon reply) the client's AddinConsole uploads its reports to.
// An HttpListener on the settings' address and report port: a POST with the settings' report user
// and password (Basic) is stored as Reports\report-<time>.txt in the data folder; a wrong user or
// password gets 401.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace QuoteServer
{
   /// <summary>
   /// 异常报告的接收：HTTP POST，Basic 认证，每份报告存为一个文件
   /// </summary>
   internal class ExceptionReportReceiver
   {
      private ServerSettings m_Settings;
      private HttpListener m_Listener;
      private Thread m_Thread;

      public ExceptionReportReceiver( ServerSettings settings )
      {
         m_Settings = settings;
      }

      /// <summary>监听的端口</summary>
      public int Port { get; private set; }

      /// <summary>报告存放的目录：数据目录下的 Reports</summary>
      public string ReportsFolder
      {
         get { return Path.Combine( m_Settings.DataFolder, "Reports" ); }
      }

      /// <summary>
      /// 开始监听设置的报告端口；端口为 0 时用一个空闲端口
      /// </summary>
      public void Start()
      {
         Port = m_Settings.ReportPort;
         if ( Port == 0 )
         {
            TcpListener free = new TcpListener( IPAddress.Parse( m_Settings.Address ), 0 );
            free.Start();
            Port = ( (IPEndPoint)free.LocalEndpoint ).Port;
            free.Stop();
         }
         m_Listener = new HttpListener();
         m_Listener.Prefixes.Add( "http://" + m_Settings.Address + ":" + Port + "/" );
         // Basic only for a request that brings credentials: Mono's own challenge of one without them
         // can leave GetContext waiting for good, so Receive sends that challenge itself
         m_Listener.AuthenticationSchemeSelectorDelegate = delegate( HttpListenerRequest request )
         {
            return request.Headers["Authorization"] == null ? AuthenticationSchemes.Anonymous : AuthenticationSchemes.Basic;
         };
         m_Listener.Start();
         m_Thread = new Thread( new ThreadStart( ReceiveLoop ) );
         m_Thread.IsBackground = true;
         m_Thread.Name = "QuoteServer reports";
         m_Thread.Start();
         QuoteServerHost.Write( "exception reports on http://" + m_Settings.Address + ":" + Port + "/, stored in " + ReportsFolder );
      }

      public void Stop()
      {
         m_Listener.Close();
      }

      private void ReceiveLoop()
      {
         while ( true )
         {
            HttpListenerContext context;
            try
            {
               context = m_Listener.GetContext();
            }
            catch ( Exception )
            {
               // 监听已停止
               return;
            }
            try
            {
               Receive( context );
            }
            catch ( Exception ex )
            {
               context.Response.StatusCode = 500;
               QuoteServerHost.Write( "report failed: " + ex.Message );
            }
            context.Response.Close();
         }
      }

      private void Receive( HttpListenerContext context )
      {
         // 没有 Authorization 的请求（User 为 null）以 401 质询
         HttpListenerBasicIdentity identity = context.User == null ? null : (HttpListenerBasicIdentity)context.User.Identity;
         if ( identity == null || identity.Name != m_Settings.ReportUser || identity.Password != m_Settings.ReportPassword )
         {
            context.Response.StatusCode = 401;
            context.Response.AddHeader( "WWW-Authenticate", "Basic realm=\"ExceptionReport\"" );
            if ( identity != null )
            {
               QuoteServerHost.Write( "report refused for user '" + identity.Name + "'" );
            }
            return;
         }
         if ( context.Request.HttpMethod != "POST" )
         {
            context.Response.StatusCode = 405;
            return;
         }
         string report;
         using ( StreamReader reader = new StreamReader( context.Request.InputStream, Encoding.UTF8 ) )
         {
            report = reader.ReadToEnd();
         }
         Directory.CreateDirectory( ReportsFolder );
         string file = Path.Combine( ReportsFolder, "report-" + DateTime.Now.ToString( "yyyyMMdd-HHmmss-fff" ) + ".txt" );
         File.WriteAllText( file, report, Encoding.UTF8 );
         QuoteServerHost.Write( "report stored in " + file );
      }
   }
}
