using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Zalrilia.Apis.CommBiz;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Users;

namespace Zalrilia.Apis
{
   /// <summary>
   /// 修改密码: old, new and confirmed password. Logged in, the change goes over the application
   /// link (LinkerManager.ModifyPassword); before login, over a temporary link to the password
   /// server. Closes with DialogResult.OK when the reply (function 38) says Success, otherwise
   /// stays and shows the reason in its message line.
   /// </summary>
   public class ModifyPasswordForm : UserPasswordForm
   {
      /// <summary>
      /// 等待应答的时间 (毫秒)
      /// </summary>
      private const int ReplyTimeout = 10000;

      private readonly bool loggedOn;
      private TextBox txtOldPassword;
      private TextBox txtNewPassword;
      private TextBox txtConfirm;
      private Button btnOK;
      private string oldPassword;
      private string newPassword;

      /// <param name="userName">当前用户</param>
      /// <param name="loggedOn">已登录时经应用链路修改，否则经密码服务器的临时链路</param>
      public ModifyPasswordForm( string userName, bool loggedOn )
      {
         this.loggedOn = loggedOn;
         this.Text = "修改密码";
         this.ShowInTaskbar = false;
         this.StartPosition = FormStartPosition.CenterParent;
         this.ClientSize = new Size( 320, 200 );

         txtUserName = AddField( "用户名:", 12 );
         txtUserName.Text = userName;
         txtUserName.ReadOnly = loggedOn;
         txtOldPassword = AddField( "原密码:", 42 );
         txtNewPassword = AddField( "新密码:", 72 );
         txtConfirm = AddField( "确认新密码:", 102 );

         AddMessageLine( this, 12, 134, 296 );

         btnOK = new Button();
         btnOK.Text = "确定";
         btnOK.Location = new Point( 126, 162 );
         btnOK.Click += delegate { Submit(); };
         this.Controls.Add( btnOK );
         Button btnCancel = new Button();
         btnCancel.Text = "取消";
         btnCancel.Location = new Point( 222, 162 );
         btnCancel.DialogResult = DialogResult.Cancel;
         this.Controls.Add( btnCancel );
         this.AcceptButton = btnOK;
         this.CancelButton = btnCancel;

         timeoutTimer.Interval = ReplyTimeout;
         timeoutTimer.Tick += delegate { Failed( loggedOn ? "密码服务无响应，请稍后再试。" : "原密码错误或无法连接密码服务器。" ); };
         LinkerManager.TempResponse += new EventHandler( LinkerManager_TempResponse );
      }

      public string OldPassword
      {
         get { return txtOldPassword.Text; }
         set { txtOldPassword.Text = value; }
      }

      public string NewPassword
      {
         get { return txtNewPassword.Text; }
         set { txtNewPassword.Text = value; }
      }

      public string ConfirmPassword
      {
         get { return txtConfirm.Text; }
         set { txtConfirm.Text = value; }
      }

      protected override void OnFormClosed( FormClosedEventArgs e )
      {
         LinkerManager.TempResponse -= new EventHandler( LinkerManager_TempResponse );
         if ( waiting && !loggedOn )
         {
            LinkerManager.CloseTempLinke();
         }
         base.OnFormClosed( e );
      }

      /// <summary>
      /// 提交修改: checks the input (logged in, also the old password against the one the
      /// logon used) and sends the change.
      /// </summary>
      public void Submit()
      {
         if ( waiting )
         {
            return;
         }
         string userName = UserName;
         oldPassword = txtOldPassword.Text;
         newPassword = txtNewPassword.Text;
         if ( userName.Length == 0 )
         {
            lblMessage.Text = "请输入用户名。";
            return;
         }
         if ( newPassword.Length == 0 )
         {
            lblMessage.Text = "请输入新密码。";
            return;
         }
         if ( newPassword != txtConfirm.Text )
         {
            lblMessage.Text = "两次输入的新密码不一致。";
            return;
         }
         if ( loggedOn && !LinkerManager.IsPassWord( oldPassword ) )
         {
            lblMessage.Text = "原密码错误。";
            return;
         }
         SetWaiting( true );
         lblMessage.Text = string.Empty;
         if ( loggedOn )
         {
            LinkerManager.ModifyPassword( userName, oldPassword, newPassword );
            return;
         }
         // 登录前: a temporary link to the password server; the change is sent once it has
         // accepted the user (TempResponse).
         ServerInfo server = PasswordServer();
         ThreadPool.QueueUserWorkItem( delegate
         {
            try
            {
               LinkerManager.CreateTempAppLink( server );
               // once the temporary link has accepted the user, TempResponse sends the change
               LinkerManager.TempLogin( userName, oldPassword );
            }
            catch ( Exception ex )
            {
               BeginInvoke( new MethodInvoker( delegate { Failed( "无法连接密码服务器：" + ex.Message ); } ) );
            }
         } );
      }

      /// <summary>
      /// 密码服务器: the one the last logon reply named, else the first application server.
      /// </summary>
      private static ServerInfo PasswordServer()
      {
         if ( UserManager.PasswordServer != null )
         {
            return UserManager.PasswordServer;
         }
         Uri service = ApplicationParamater.PassWordService;
         if ( service != null )
         {
            return new ServerInfo( ServerType.PasswordService, service.Host, (short)service.Port, ServerLevel.Basal );
         }
         return ApplicationParamater.ServerList[0];
      }

      private void LinkerManager_TempResponse( object sender, EventArgs e )
      {
         if ( waiting && !loggedOn )
         {
            LinkerManager.ModifyTempServerPassWord( UserName, oldPassword, newPassword );
         }
      }

      protected override void LinkerManager_Response( object sender, ResponseEventArgs e )
      {
         if ( e.FunCode != (int)AppFunction.ModifyPassword || !( e.Data is ModifyPasswordState ) )
         {
            return;
         }
         if ( e.ServerType != ( loggedOn ? ServerType.App : ServerType.PasswordMobidy ) )
         {
            return;
         }
         ModifyPasswordState state = (ModifyPasswordState)e.Data;
         BeginInvoke( new MethodInvoker( delegate { Replied( state ); } ) );
      }

      private void Replied( ModifyPasswordState state )
      {
         if ( !waiting )
         {
            return;
         }
         switch ( state )
         {
            case ModifyPasswordState.Success:
               Succeeded();
               break;
            case ModifyPasswordState.NotAllowed:
               Failed( "服务器不允许修改密码，请检查原密码。" );
               break;
            default:
               Failed( "密码修改失败。" );
               break;
         }
      }

      /// <summary>
      /// The end of a wait also closes the temporary link (before login).
      /// </summary>
      protected override void SetWaiting( bool value )
      {
         base.SetWaiting( value );
         btnOK.Enabled = !value;
         if ( !value && !loggedOn )
         {
            LinkerManager.CloseTempLinke();
         }
      }

      private TextBox AddField( string text, int top )
      {
         TextBox box = AddField( this, text, 12, 100, top, 208 );
         if ( top > 12 )
         {
            box.PasswordChar = '*';
         }
         return box;
      }
   }
}
