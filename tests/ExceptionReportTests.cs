using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zalrilia.Diagnostics;

namespace Zalrilia.Tests
{
   /// <summary>
   /// AddinConsole.EnableExceptionCaught: an exception in a window's message handling opens the report
   /// dialog, whose "send" uploads the report to the stand-in server's report receiver (started
   /// in-process from a temporary copy of its settings and data).
   /// </summary>
   [Collection( "LinkerManager" )]
   public class ExceptionReportTests : IDisposable
   {
      private readonly string m_Reports;
      private readonly Uri m_Server;

      public ExceptionReportTests()
      {
         string dir = Path.Combine( Path.GetTempPath(), "quoteserver-" + Guid.NewGuid().ToString( "N" ) );
         Directory.CreateDirectory( Path.Combine( dir, "QuoteServer" ) );
         string config = Path.Combine( dir, "QuoteServer.config" );
         File.WriteAllText( config, File.ReadAllText( QuoteServer.QuoteServerHost.DefaultConfigFile ).Replace( "<Port>9100</Port>", "<Port>0</Port>" ) );
         foreach ( string file in Directory.GetFiles( Path.Combine( Path.GetDirectoryName( QuoteServer.QuoteServerHost.DefaultConfigFile ), "QuoteServer" ) ) )
         {
            File.Copy( file, Path.Combine( dir, "QuoteServer", Path.GetFileName( file ) ) );
         }
         QuoteServer.QuoteServerHost.Start( config );
         m_Reports = Path.Combine( dir, "QuoteServer", "Reports" );
         m_Server = new Uri( "http://127.0.0.1:" + QuoteServer.QuoteServerHost.ReportPort );
      }

      public void Dispose()
      {
         QuoteServer.QuoteServerHost.Stop();
      }

      [Fact]
      public void AnExceptionOnTheUIThreadIsReportedAndTheSentReportIsStored()
      {
         AddinConsole.EnableExceptionCaught( m_Server, new NetworkCredential( "report", "report123" ) );
         string title;
         Assert.True( RaiseAndSend( "paint failed 4711", out title ) );

         Assert.Equal( "错误报告", title );
         string[] reports = Directory.GetFiles( m_Reports );
         Assert.Single( reports );
         string report = File.ReadAllText( reports[0] );
         Assert.Contains( "System.InvalidOperationException: paint failed 4711", report );
         Assert.Contains( "[运行环境]", report );
         Assert.Contains( "OS: ", report );
         // the log's tail holds the entry written for the exception
         Assert.Matches( "\\[运行日志\\][\\s\\S]*<!\\[CDATA\\[paint failed 4711", report );
         Assert.Contains( "[操作描述]", report );
      }

      [Fact]
      public void AWrongCredentialIsRefused()
      {
         AddinConsole.EnableExceptionCaught( m_Server, new NetworkCredential( "report", "wrong" ) );
         string title;
         Assert.False( RaiseAndSend( "paint failed 4712", out title ) );
         Assert.Equal( "错误报告", title );
         Assert.False( Directory.Exists( m_Reports ) );
      }

      /// <summary>
      /// Shows a window whose first paint throws; in the report dialog presses "send" (its accept
      /// button), then "try to continue" (its cancel button). Returns whether the send succeeded
      /// (the send button is then disabled); title is the dialog's title (null if none opened).
      /// </summary>
      private static bool RaiseAndSend( string message, out string title )
      {
         string dialogTitle = null;
         bool sent = false;
         Thread ui = new Thread( delegate()
         {
            Form host = new Form();
            bool thrown = false;
            host.Paint += delegate
            {
               if ( !thrown )
               {
                  thrown = true;
                  throw new InvalidOperationException( message );
               }
            };
            int ticks = 0;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
               Form dialog = null;
               foreach ( Form form in Application.OpenForms )
               {
                  if ( form.GetType().Name == "ExceptionReportForm" )
                  {
                     dialog = form;
                  }
               }
               if ( dialog != null && dialogTitle == null )
               {
                  dialogTitle = dialog.Text;
                  dialog.AcceptButton.PerformClick();
                  sent = !( (Button)dialog.AcceptButton ).Enabled;
                  dialog.CancelButton.PerformClick();
               }
               else if ( dialog == null && ( dialogTitle != null || ++ticks > 100 ) )
               {
                  timer.Stop();
                  host.Close();
               }
            };
            timer.Start();
            Application.Run( host );
         } );
         ui.IsBackground = true;
         ui.SetApartmentState( ApartmentState.STA );
         ui.Start();
         Assert.True( ui.Join( 30000 ) );
         title = dialogTitle;
         return sent;
      }
   }
}
