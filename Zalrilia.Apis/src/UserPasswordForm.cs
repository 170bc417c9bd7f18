using System;
using System.Drawing;
using System.Windows.Forms;
using Zalrilia.Apis.CommBiz;

namespace Zalrilia.Apis
{
   /// <summary>
   /// 用户与密码的对话框 (LoginForm, ModifyPasswordForm): a fixed dialog with the user name, a red
   /// message line, a timer for the reply and the replies of LinkerManager.Response while it is open.
   /// </summary>
   public abstract class UserPasswordForm : Form
   {
      protected TextBox txtUserName;
      protected Label lblMessage;
      protected readonly System.Windows.Forms.Timer timeoutTimer = new System.Windows.Forms.Timer();
      /// <summary>
      /// 等待应答中 (the timer runs)
      /// </summary>
      protected bool waiting;

      protected UserPasswordForm()
      {
         this.FormBorderStyle = FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         LinkerManager.Response += new EventHandler<ResponseEventArgs>( LinkerManager_Response );
      }

      /// <summary>
      /// 用户名
      /// </summary>
      public string UserName
      {
         get { return txtUserName.Text.Trim(); }
         set { txtUserName.Text = value; }
      }

      /// <summary>
      /// 提示信息 (失败的原因)
      /// </summary>
      public string Message
      {
         get { return lblMessage.Text; }
      }

      protected abstract void LinkerManager_Response( object sender, ResponseEventArgs e );

      /// <summary>
      /// Starts or ends the wait for a reply; the timer runs while waiting.
      /// </summary>
      protected virtual void SetWaiting( bool value )
      {
         waiting = value;
         timeoutTimer.Enabled = value;
      }

      /// <summary>
      /// The wait ends with success: the dialog closes with DialogResult.OK.
      /// </summary>
      protected void Succeeded()
      {
         SetWaiting( false );
         this.DialogResult = DialogResult.OK;
         Close();
      }

      /// <summary>
      /// The wait ends without success and the message line tells why; false when nothing was
      /// awaited.
      /// </summary>
      protected bool Failed( string message )
      {
         if ( !waiting )
         {
            return false;
         }
         SetWaiting( false );
         lblMessage.Text = message;
         return true;
      }

      protected override void OnFormClosed( FormClosedEventArgs e )
      {
         LinkerManager.Response -= new EventHandler<ResponseEventArgs>( LinkerManager_Response );
         timeoutTimer.Dispose();
         base.OnFormClosed( e );
      }

      /// <summary>
      /// The message line: red, one line high, at the place given.
      /// </summary>
      protected void AddMessageLine( Control parent, int left, int top, int width )
      {
         lblMessage = new Label();
         lblMessage.ForeColor = Color.Red;
         lblMessage.Location = new Point( left, top );
         lblMessage.Size = new Size( width, 18 );
         parent.Controls.Add( lblMessage );
      }

      /// <summary>
      /// A labelled text box: the label at labelLeft, the box at boxLeft with the width given.
      /// </summary>
      protected static TextBox AddField( Control parent, string text, int labelLeft, int boxLeft, int top, int width )
      {
         Label label = new Label();
         label.Text = text;
         label.Location = new Point( labelLeft, top + 3 );
         label.AutoSize = true;
         TextBox box = new TextBox();
         box.Location = new Point( boxLeft, top );
         box.Width = width;
         parent.Controls.Add( label );
         parent.Controls.Add( box );
         return box;
      }
   }
}
