/*
 * Builds a login dialog whose layout, icon and texts come from ApplicationParamater.NominalInfo,
 * listing each configured server with a speed and state column. When shown, and again on every
 * logon attempt, a thread-pool worker tests the servers one after another and posts each result
 * back to the window's thread. A logon runs on a pool thread: it stops if no server is usable,
 * otherwise it opens the application link and sends the credentials. The reply arrives through the
 * LinkerManager_Response override on a network thread, and LogOnReplied handles it on the window's
 * thread. The inherited waiting flag, set through SetWaiting, blocks a second attempt and drops
 * replies that arrive when no logon is pending.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Zalrilia.Apis.CommBiz;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.CommResponse;

namespace Zalrilia.Apis
{
   /// <summary>
   /// 登录窗口: user name, password and the application servers (Config\ServerList.xml) with their
   /// speed and state from AppTestLinker's ping. Logs in through LinkerManager and closes with
   /// DialogResult.OK when the logon reply says Success; otherwise it stays and shows the reason in
   /// its message line.
   /// </summary>
   public class LoginForm : UserPasswordForm
   {
      /// <summary>
      /// 等待登录应答的时间 (毫秒)
      /// </summary>
      private const int LogOnTimeout = 15000;

      /// <summary>
      /// 等待测速结果的时间 (毫秒): the tester's connect alone may wait 4 s
      /// </summary>
      private const int SpeedTestTimeout = 8000;

      /// <summary>
      /// LinkerUseStatus 的文字
      /// </summary>
      private static readonly string[] UseStatusTexts = { "可用", "繁忙", "不可用" };

      private TextBox txtPassword;
      private ListView lvServers;
      private Button btnLogOn;
      private Button btnModifyPassword;
      private Button btnCancel;
      private ProgressBar progress;

      public LoginForm()
      {
         Nominal nominal = ApplicationParamater.NominalInfo;
         this.Text = nominal.LogOnFormText;
         if ( nominal.ApplicationIcon != null )
         {
            this.Icon = nominal.ApplicationIcon;
         }
         this.BackgroundImage = nominal.LogOnImage;
         this.StartPosition = FormStartPosition.CenterScreen;
         // The width leaves the same margin on each side of the 380-pixel panel, e.g. X 40 gives
         // 460. The height runs to 40 pixels past the progress bar's top.
         this.ClientSize = new Size( nominal.LoginPanelLocation.X * 2 + 380, nominal.ProgressLocation.Y + 40 );

         Panel panel = new Panel();
         panel.BackColor = Color.Transparent;
         panel.ForeColor = nominal.LoginFormTextColor;
         panel.Location = nominal.LoginPanelLocation;
         // The panel ends where the progress bar begins, so the bar is drawn below it, not over
         // it.
         panel.Size = new Size( 380, nominal.ProgressLocation.Y - nominal.LoginPanelLocation.Y );

         txtUserName = AddField( panel, "用户名:", 0, 70, 0, 310 );
         txtPassword = AddField( panel, "密  码:", 0, 70, 30, 310 );
         txtPassword.PasswordChar = '*';

         Label lblServer = new Label();
         lblServer.Text = "服务器:";
         lblServer.Location = new Point( 0, 63 );
         lblServer.AutoSize = true;
         panel.Controls.Add( lblServer );
         lvServers = new ListView();
         lvServers.View = View.Details;
         lvServers.FullRowSelect = true;
         lvServers.HeaderStyle = ColumnHeaderStyle.Nonclickable;
         lvServers.Location = new Point( 70, 60 );
         // The four column widths add up to 306, which fits inside the 310-pixel list.
         lvServers.Size = new Size( 310, 70 );
         lvServers.Columns.Add( "名称", 80 );
         lvServers.Columns.Add( "地址", 110 );
         lvServers.Columns.Add( "速度(毫秒)", 70 );
         lvServers.Columns.Add( "状态", 46 );
         foreach ( ServerInfo server in ApplicationParamater.ServerList )
         {
            ListViewItem item = new ListViewItem( new string[] { server.Name, server.Address + ":" + server.Port, "", "" } );
            // ShowSpeed finds a row by this reference, so the same ServerInfo objects must be used
            // later.
            item.Tag = server;
            lvServers.Items.Add( item );
         }
         panel.Controls.Add( lvServers );

         if ( nominal.ShowDisclaimer )
         {
            Label lblDeclare = new Label();
            lblDeclare.Text = nominal.DeclareContent;
            lblDeclare.Location = new Point( 0, 137 );
            lblDeclare.Size = new Size( 380, 32 );
            panel.Controls.Add( lblDeclare );
         }

         btnLogOn = AddButton( panel, "登录(&L)", 70 );
         btnModifyPassword = AddButton( panel, "修改密码(&P)", 175 );
         btnCancel = AddButton( panel, "退出(&X)", 280 );
         btnLogOn.Click += delegate { LogOn(); };
         btnModifyPassword.Click += new EventHandler( btnModifyPassword_Click );
         btnCancel.DialogResult = DialogResult.Cancel;
         this.AcceptButton = btnLogOn;
         this.CancelButton = btnCancel;

         // The message line sits in the panel's last 18 pixels, below the buttons at y 175.
         AddMessageLine( panel, 0, panel.Height - 18, 380 );
         this.Controls.Add( panel );

         progress = new ProgressBar();
         progress.Style = ProgressBarStyle.Marquee;
         progress.Location = nominal.ProgressLocation;
         progress.Size = new Size( 380, 14 );
         progress.Visible = false;
         this.Controls.Add( progress );

         timeoutTimer.Interval = LogOnTimeout;
         // If the logon reply does not come within LogOnTimeout, this fails the attempt with the
         // no-response message.
         timeoutTimer.Tick += delegate { LogOnFailed( "服务器无响应，请稍后再试。" ); };
      }

      /// <summary>
      /// 密码
      /// </summary>
      public string Password
      {
         get { return txtPassword.Text; }
         set { txtPassword.Text = value; }
      }

      protected override void OnShown( EventArgs e )
      {
         base.OnShown( e );
         txtUserName.Focus();
         // The test can wait up to 8 s per server, so it runs off the window's thread. Its result
         // only fills the list's speed and state columns.
         ThreadPool.QueueUserWorkItem( delegate { TestServerSpeed(); } );
      }

      /// <summary>
      /// 登录: an empty user name is refused here; otherwise the servers are tested, the
      /// application link is opened on them and the logon is sent. The reply comes through
      /// LinkerManager.Response.
      /// </summary>
      public void LogOn()
      {
         // Enter triggers the AcceptButton, so this guard stops a second logon while one is
         // pending.
         if ( waiting )
         {
            return;
         }
         // The credentials are read here on the window's thread, before the worker starts, because
         // controls must not be touched from a pool thread.
         string userName = UserName;
         string password = Password;
         if ( userName.Length == 0 )
         {
            ShowMessage( "请输入用户名。" );
            txtUserName.Focus();
            return;
         }
         SetWaiting( true );
         ShowMessage( string.Empty );
         ThreadPool.QueueUserWorkItem( delegate
         {
            try
            {
               if ( !TestServerSpeed() )
               {
                  // The worker cannot call the form directly, so every failure is posted back with
                  // BeginInvoke.
                  BeginInvoke( new MethodInvoker( delegate { LogOnFailed( "无法连接到服务器，请检查网络。" ); } ) );
                  return;
               }
               LinkerManager.InitAppLinker( ApplicationParamater.ServerList );
               // On success nothing more happens here. The outcome comes through
               // LinkerManager_Response, or through the timeout timer.
               LinkerManager.Login( userName, password );
            }
            catch ( Exception ex )
            {
               BeginInvoke( new MethodInvoker( delegate { LogOnFailed( "登录失败：" + ex.Message ); } ) );
            }
         } );
      }

      /// <summary>
      /// 测试各服务器的速度 (AppTestLinker: connect and ping) and shows the speed and state it
      /// reports; true when at least one is usable. A server that does not report in time is unusable.
      /// </summary>
      private bool TestServerSpeed()
      {
         bool usable = false;
         foreach ( ServerInfo server in ApplicationParamater.ServerList )
         {
            LinkerUseStatus status = LinkerUseStatus.Unuseable;
            // These defaults stand when no report arrives in time: the row shows 8000 and 不可用.
            int speed = SpeedTestTimeout;
            ManualResetEvent reported = new ManualResetEvent( false );
            AppTestLinker tester = new AppTestLinker( server );
            // This callback runs on the tester's thread and hands its values to the loop through
            // the captured locals and the event.
            tester.ResponseTest = delegate( string address, LinkerUseStatus useStatus, int milliseconds )
            {
               status = useStatus;
               speed = milliseconds;
               reported.Set();
            };
            tester.TestSpeed();
            // A report or the timeout ends the wait, so each server takes at most
            // SpeedTestTimeout. With three silent servers, that is 24 s.
            reported.WaitOne( SpeedTestTimeout );
            tester.Dispose();
            usable |= status != LinkerUseStatus.Unuseable;
            // The text is chosen by the enum's integer value, so LinkerUseStatus must map 0, 1 and
            // 2 in the order of UseStatusTexts.
            string[] texts = { speed.ToString(), UseStatusTexts[(int)status] };
            BeginInvoke( new MethodInvoker( delegate { ShowSpeed( server, texts ); } ) );
         }
         return usable;
      }

      private void ShowSpeed( ServerInfo server, string[] texts )
      {
         foreach ( ListViewItem item in lvServers.Items )
         {
            if ( item.Tag == server )
            {
               item.SubItems[2].Text = texts[0];
               item.SubItems[3].Text = texts[1];
            }
         }
      }

      /// <summary>
      /// 登录应答 (network thread). An offered update is accepted here, before LinkerManager goes
      /// on, when the user agrees; the final reply is handled on the window's thread.
      /// </summary>
      protected override void LinkerManager_Response( object sender, Zalrilia.Apis.CommBiz.ResponseEventArgs e )
      {
         // Only the App server's logon reply is handled. Every other response is ignored.
         if ( e.ServerType != ServerType.App || e.FunCode != (int)AppFunction.LogOn )
         {
            return;
         }
         LogOnResponseData data = e.Data as LogOnResponseData;
         // A reply that arrives after a failure or timeout has cleared waiting is ignored.
         if ( data == null || !waiting )
         {
            return;
         }
         if ( data.State == LogOnState.Success && data.UpdateMode == UpdateMode.Soft )
         {
            // Invoke, not BeginInvoke, blocks this network thread until the user answers, so
            // data.Update is set before the handler returns. This event does not finish the logon.
            Invoke( new MethodInvoker( delegate
            {
               data.Update = MessageDialog.Show( this, "发现新版本 " + data.MaxVersion + "，是否现在升级？", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes;
            } ) );
            return;
         }
         BeginInvoke( new MethodInvoker( delegate { LogOnReplied( data ); } ) );
      }

      private void LogOnReplied( LogOnResponseData data )
      {
         switch ( data.State )
         {
            case LogOnState.Success:
               Succeeded();
               break;
            case LogOnState.Error:
               LogOnFailed( "用户名或密码错误。" );
               break;
            case LogOnState.Removed:
               // 强制升级: the message is shown, then the updater downloads and installs, and this
               // program ends.
               string message = "当前版本已停止使用，请升级到 " + data.MaxVersion + " 版本。";
               // The form leaves the waiting state first. The warning is modal, so the update
               // starts only after it is dismissed.
               LogOnFailed( message );
               MessageDialog.Show( this, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
               UpdateManager.Update( data.UpdateMode );
               break;
            default:
               LogOnFailed( "登录失败。" );
               break;
         }
      }

      private void LogOnFailed( string message )
      {
         // The password is focused and selected only when the inherited Failed returns true, so
         // the user can retype it at once.
         if ( Failed( message ) )
         {
            txtPassword.Focus();
            txtPassword.SelectAll();
         }
      }

      private void btnModifyPassword_Click( object sender, EventArgs e )
      {
         // The dialog gets the name currently typed in. Passing false is kept as it stands.
         using ( ModifyPasswordForm form = new ModifyPasswordForm( UserName, false ) )
         {
            if ( form.ShowDialog( this ) == DialogResult.OK )
            {
               // After a change, the old password is cleared so it is not sent again.
               Password = string.Empty;
               ShowMessage( "密码修改成功，请用新密码登录。" );
            }
         }
      }

      protected override void SetWaiting( bool busy )
      {
         base.SetWaiting( busy );
         // Cancel is left enabled, so the user can still quit while a logon or timeout is pending.
         progress.Visible = busy;
         btnLogOn.Enabled = !busy;
         btnModifyPassword.Enabled = !busy;
         txtUserName.Enabled = !busy;
         txtPassword.Enabled = !busy;
      }

      private void ShowMessage( string message )
      {
         lblMessage.Text = message;
      }

      private static Button AddButton( Panel panel, string text, int left )
      {
         Button button = new Button();
         button.Text = text;
         // All buttons share one row. Lefts of 70, 175 and 280 with a width of 100 leave 5-pixel
         // gaps, and the last button ends at the panel's 380-pixel edge.
         button.Location = new Point( left, 175 );
         button.Size = new Size( 100, 26 );
         button.BackColor = SystemColors.Control;
         button.ForeColor = SystemColors.ControlText;
         panel.Controls.Add( button );
         return button;
      }
   }
}
