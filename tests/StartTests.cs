using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zalrilia.Apis;
using Zalrilia.Apis.CommBiz;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.Communication;

namespace Zalrilia.Tests
{
   /// <summary>
   /// The start of the client (login window, main window, password change, update) against the
   /// stand-in server. Each test runs its body in a fresh process whose program folder is a copy
   /// of the console runner beside the shipped Config\ and Update.exe, as the client's folder is:
   /// Application.StartupPath then holds the configuration, LinkerManager's statics start empty
   /// and an update may end the process.
   /// </summary>
   // Not beside the in-process servers of the other tests: a child restarts its server on the port
   // it had, which one of theirs (the first free port from 9100) would take meanwhile.
   [Collection( "LinkerManager" )]
   public class StartTests
   {
      /// <summary>Set in the child process: its program folder.</summary>
      private const string FolderVariable = "ZALRILIA_CLIENT_FOLDER";

      [Fact]
      public void LogOnOpensTheMainWindowOnlyForTheRightPassword()
      {
         if ( !InClient( "LogOnOpensTheMainWindowOnlyForTheRightPassword" ) )
         {
            return;
         }
         int port = StartServer( 0 );
         QuoteServer.QuoteServerHost.Stop();
         UserCustomConfig menu = Program.LoadConfig();

         LoginForm login = new LoginForm();
         login.Show();
         login.LogOn();
         Assert.Equal( "请输入用户名。", login.Message );
         Assert.Equal( "无法连接到服务器，请检查网络。", LogOn( login, "demo", "demo123" ) );

         StartServer( port );
         Assert.Equal( "用户名或密码错误。", LogOn( login, "demo", "wrong" ) );
         Assert.False( login.IsDisposed );
         LogOn( login, "demo", "demo123" );
         Assert.Equal( DialogResult.OK, login.DialogResult );
         Assert.True( LinkerManager.IsEnabled() );

         MainForm main = new MainForm( login.UserName, menu );
         main.Show();
         Assert.Equal( "Zalrilia 行情", main.Text );
         Assert.True( WaitFor( delegate { return main.LinkStatusText.Contains( "港股行情:已连接" ); }, 15000 ), main.LinkStatusText );
         Assert.Contains( "应用服务:已登录", main.LinkStatusText );
         main.Close();
      }

      [Fact]
      public void PasswordChangedLoggedOnOpensTheNextLogOn()
      {
         if ( !InClient( "PasswordChangedLoggedOnOpensTheNextLogOn" ) )
         {
            return;
         }
         int port = StartServer( 0 );
         Program.LoadConfig();
         LoginForm login = new LoginForm();
         login.Show();
         LogOn( login, "demo", "demo123" );
         Assert.Equal( DialogResult.OK, login.DialogResult );

         ModifyPasswordForm form = new ModifyPasswordForm( "demo", true );
         form.Show();
         form.OldPassword = "wrong";
         form.NewPassword = form.ConfirmPassword = "demo456";
         form.Submit();
         Assert.Equal( "原密码错误。", form.Message );
         form.OldPassword = "demo123";
         form.Submit();
         Assert.True( WaitFor( delegate { return form.IsDisposed; }, 10000 ), form.Message );
         Assert.Equal( DialogResult.OK, form.DialogResult );

         // a dropped link, once back, logs in again with the new password (the server's log)
         QuoteServer.QuoteServerHost.Stop();
         Assert.True( WaitFor( delegate { return !LinkerManager.IsEnabled(); }, 10000 ), "no drop" );
         StringWriter server = new StringWriter();
         QuoteServer.QuoteServerHost.Log = server;
         StartServer( port );
         Assert.True( WaitFor( delegate { TcpLink.CheckAndRepairLink(); lock ( server ) return server.ToString().Contains( "] login" ); }, 15000 ), "no relogin" );
         QuoteServer.QuoteServerHost.Log = null;
         Assert.Contains( "] login (relogin)", server.ToString() );

         // the next start of the program
         LinkerManager.CloseAllLinker();
         NetLinker.ApplicotionLogOn = false;
         login = new LoginForm();
         login.Show();
         Assert.Equal( "用户名或密码错误。", LogOn( login, "demo", "demo123" ) );
         LogOn( login, "demo", "demo456" );
         Assert.Equal( DialogResult.OK, login.DialogResult );
         LinkerManager.CloseAllLinker();
      }

      /// <summary>
      /// A newer version (logon reply Version 1) that the user agrees to, and a forced one
      /// (Version 2, state Removed), start Update.exe beside the program, which then ends.
      /// </summary>
      [Fact]
      public void NewerVersionStartsTheUpdater()
      {
         if ( Environment.GetEnvironmentVariable( FolderVariable ) != null )
         {
            UpdateLogOn();
            return;
         }
         foreach ( string mode in new string[] { "1", "2" } )
         {
            string folder = RunClient( "NewerVersionStartsTheUpdater", mode );
            string[] args = File.ReadAllLines( Path.Combine( folder, "Update.args.txt" ) );
            Assert.Equal( new string[] { Path.Combine( folder, "xunit.console.exe" ), mode == "1" ? "Auto=False" : "Auto=True", "Param=AutoRun" }, args );
            Directory.Delete( folder, true );
         }
      }

      /// <summary>
      /// Child: logs in while the server offers (1) or forces (2) a new version, agreeing when
      /// asked; the process must end by starting the updater.
      /// </summary>
      private static void UpdateLogOn()
      {
         string folder = Environment.GetEnvironmentVariable( FolderVariable );
         string logon = Path.Combine( folder, @"QuoteServer\logon.xml" );
         File.WriteAllText( logon, File.ReadAllText( logon ).Replace( "<Version>0</Version>", "<Version>" + Environment.GetEnvironmentVariable( "ZALRILIA_UPDATE_MODE" ) + "</Version>" ).Replace( "<MaxVersion>1.0.0.0", "<MaxVersion>1.1.0.0" ) );
         StartServer( 0 );
         Program.LoadConfig();
         LoginForm login = new LoginForm();
         login.Show();
         // 是否升级: yes; the forced update's message: OK
         System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
         answer.Interval = 100;
         answer.Tick += delegate
         {
            Button yes = null;
            foreach ( Form form in Application.OpenForms )
            {
               foreach ( Control control in form.Controls )
               {
                  if ( form != login && control is Button && ( control.Text == "Yes" || control.Text == "OK" ) )
                  {
                     yes = (Button)control;
                  }
               }
            }
            if ( yes != null )
            {
               yes.PerformClick();
            }
         };
         answer.Start();
         string message = LogOn( login, "demo", "demo123" );
         Assert.True( false, "still running after the logon: " + message );
      }

      /// <summary>
      /// In the child process: true (run the body). In the test process: runs the test in a
      /// child and fails with its output when it fails; false.
      /// </summary>
      private static bool InClient( string method )
      {
         if ( Environment.GetEnvironmentVariable( FolderVariable ) != null )
         {
            return true;
         }
         Directory.Delete( RunClient( method, null ), true );
         return false;
      }

      /// <summary>
      /// Runs one test of this class in a new process from a new program folder; returns the folder.
      /// </summary>
      private static string RunClient( string method, string updateMode )
      {
         string bin = Path.GetDirectoryName( typeof( StartTests ).Assembly.Location );
         string folder = Path.Combine( Path.GetTempPath(), "zalrilia-client-" + Guid.NewGuid().ToString( "N" ) );
         CopyFiles( Path.GetDirectoryName( Application.ExecutablePath ), folder );
         CopyFiles( Path.Combine( bin, "Config" ), Path.Combine( folder, "Config" ) );
         CopyFiles( Path.Combine( bin, "QuoteServer" ), Path.Combine( folder, "QuoteServer" ) );
         File.Copy( Path.Combine( bin, "Update.exe" ), Path.Combine( folder, "Update.exe" ), true );
         // the report receiver on a free port too, so a restart on the server's port meets no other one on 9101
         File.WriteAllText( Path.Combine( folder, "QuoteServer.config" ), File.ReadAllText( Path.Combine( bin, "QuoteServer.config" ) ).Replace( "<Port>9100</Port>", "<Port>0</Port>" ).Replace( "<ReportPort>9101</ReportPort>", "<ReportPort>0</ReportPort>" ) );

         ProcessStartInfo start = new ProcessStartInfo( "mono", "\"" + Path.Combine( folder, "xunit.console.exe" ) + "\" \"" + typeof( StartTests ).Assembly.Location
            + "\" -noappdomain -noshadow -method Zalrilia.Tests.StartTests." + method );
         start.UseShellExecute = false;
         start.RedirectStandardOutput = true;
         start.WorkingDirectory = folder;
         start.EnvironmentVariables[FolderVariable] = folder;
         if ( updateMode != null )
         {
            start.EnvironmentVariables["ZALRILIA_UPDATE_MODE"] = updateMode;
         }
         using ( Process child = Process.Start( start ) )
         {
            System.Threading.Tasks.Task<string> output = child.StandardOutput.ReadToEndAsync();
            if ( !child.WaitForExit( 120000 ) )
            {
               child.Kill();
               Assert.True( false, "the client did not end" );
            }
            Assert.True( child.ExitCode == 0, output.Result );
         }
         return folder;
      }

      private static void CopyFiles( string from, string to )
      {
         Directory.CreateDirectory( to );
         foreach ( string file in Directory.GetFiles( from ) )
         {
            File.Copy( file, Path.Combine( to, Path.GetFileName( file ) ), true );
         }
      }

      /// <summary>
      /// Child: starts the stand-in server on the program folder's data (port 0: a free one) and
      /// points Config\ServerList.xml at it; returns the port.
      /// </summary>
      private static int StartServer( int port )
      {
         string folder = Environment.GetEnvironmentVariable( FolderVariable );
         string config = Path.Combine( folder, "QuoteServer.config" );
         if ( port != 0 )
         {
            File.WriteAllText( config, File.ReadAllText( config ).Replace( "<Port>0</Port>", "<Port>" + port + "</Port>" ) );
         }
         port = QuoteServer.QuoteServerHost.Start( config );
         string servers = Path.Combine( folder, @"Config\ServerList.xml" );
         File.WriteAllText( servers, Regex.Replace( File.ReadAllText( servers ), "Port=\"[0-9]+\"", "Port=\"" + port + "\"" ) );
         return port;
      }

      /// <summary>
      /// Logs in from the login window and waits until it closes or shows a message; returns the message.
      /// </summary>
      private static string LogOn( LoginForm login, string userName, string password )
      {
         login.UserName = userName;
         login.Password = password;
         login.LogOn();
         Assert.True( WaitFor( delegate { return login.IsDisposed || login.Message.Length > 0; }, 20000 ), "no logon reply" );
         return login.Message;
      }

      private static bool WaitFor( Func<bool> condition, int milliseconds )
      {
         DateTime end = DateTime.Now.AddMilliseconds( milliseconds );
         while ( !condition() && DateTime.Now < end )
         {
            Application.DoEvents();
            Thread.Sleep( 20 );
         }
         return condition();
      }
   }
}
