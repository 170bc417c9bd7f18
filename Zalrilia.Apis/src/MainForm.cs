/*
 * Builds the main window from a user menu configuration and keeps a status bar of link states,
 * user name and server time. The constructor turns each menu entry into a menu item tagged with
 * its action string, and only leaf items get a click handler. MenuItem_Click runs the built-in
 * actions itself and looks every other action up in the actions dictionary, which the Init*
 * methods fill. Link events arrive on the network thread: each one updates linkTexts under its
 * lock and then posts the label refresh to the UI thread. Links are opened off the UI thread once
 * the window is shown, and on close the form unsubscribes before it closes all links.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Zalrilia.Apis.CommBiz;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis
{
   /// <summary>
   /// 主窗口: the user menu (Config\Menu.config) and a status bar with the state of each link
   /// (LinkerManager.NetEvents) and the server time. Opens the quote links when shown and closes
   /// every link when closed.
   /// </summary>
   public partial class MainForm : Form
   {
      /// <summary>
      /// 菜单动作 (UserCustomMenuDate.Action)
      /// </summary>
      private const string ActionAbout = "About";
      private const string ActionModifyPassword = "ModifyPassword";
      private const string ActionExit = "Exit";

      /// <summary>
      /// 其它功能的菜单动作 (action name → handler), registered by the other parts of the main
      /// window (MainForm.*.cs) in their Init* methods
      /// </summary>
      private readonly Dictionary<string, MethodInvoker> actions = new Dictionary<string, MethodInvoker>();

      /// <summary>
      /// A partial method with no implementing declaration turns its call in the constructor into
      /// nothing, so any of these Init* methods may be left out.
      /// </summary>
      partial void InitQuote();
      partial void InitInformation();
      partial void InitRequests();

      /// <summary>
      /// Kept for the status bar and for the password dialog, which opens with this user filled in.
      /// </summary>
      private readonly string userName;
      private MenuStrip menuStrip;
      private ToolStripStatusLabel lblLink;
      private ToolStripStatusLabel lblServerTime;
      /// <summary>
      /// A Windows Forms timer ticks on the UI thread, so ShowServerTime can set the label directly
      /// without BeginInvoke.
      /// </summary>
      private System.Windows.Forms.Timer clockTimer;

      /// <summary>
      /// 各链路的状态文字, by server type
      /// </summary>
      private SortedDictionary<ServerType, string> linkTexts = new SortedDictionary<ServerType, string>();

      public MainForm( string userName, UserCustomConfig menuConfig )
      {
         this.userName = userName;
         Nominal nominal = ApplicationParamater.NominalInfo;
         this.Text = nominal.MainFormText;
         if ( nominal.ApplicationIcon != null )
         {
            this.Icon = nominal.ApplicationIcon;
         }
         this.ClientSize = new Size( 800, 600 );
         this.StartPosition = FormStartPosition.CenterScreen;

         menuStrip = new MenuStrip();
         foreach ( UserCustomMenuDate menu in menuConfig.UserCustomMenu )
         {
            menuStrip.Items.Add( CreateMenuItem( menu ) );
         }
         this.MainMenuStrip = menuStrip;

         // the parts go on as many rows as the window's width needs, so each can be read
         StatusStrip statusStrip = new StatusStrip();
         statusStrip.LayoutStyle = ToolStripLayoutStyle.Flow;
         lblLink = new ToolStripStatusLabel();
         lblLink.TextAlign = ContentAlignment.MiddleLeft;
         ToolStripStatusLabel lblUser = new ToolStripStatusLabel( "用户: " + userName );
         lblServerTime = new ToolStripStatusLabel();
         statusStrip.Items.AddRange( new ToolStripItem[] { lblLink, lblUser, lblServerTime } );

         this.Controls.Add( statusStrip );
         this.Controls.Add( menuStrip );

         clockTimer = new System.Windows.Forms.Timer();
         // The clock refreshes once a second. ShowServerTime is also called once straight away, so
         // the label is filled before the first tick.
         clockTimer.Interval = 1000;
         clockTimer.Tick += delegate { ShowServerTime(); };
         ShowServerTime();

         LinkerManager.NetEvents += new EventHandler<ClientNetEventArgs>( LinkerManager_NetEvents );
         // The application link starts out as "已登录" before any event for it arrives. The quote
         // links only gain entries when their own events come in.
         linkTexts[ServerType.App] = LinkText( ServerType.App, "已登录" );
         lblLink.Text = LinkStatusText;

         // These calls run after the menu is built. That still works because MenuItem_Click looks
         // actions up at click time, not when the menu is created.
         InitQuote();
         InitInformation();
         InitRequests();
      }

      /// <summary>
      /// 状态栏的链路状态
      /// </summary>
      public string LinkStatusText
      {
         get
         {
            // The lock is needed because LinkerManager_NetEvents writes linkTexts from the network
            // thread. The SortedDictionary keeps the entries in ServerType order, so they always
            // appear in the same order. For example, two entries give "名称:已登录  名称:已连接".
            lock ( linkTexts )
            {
               return string.Join( "  ", new List<string>( linkTexts.Values ).ToArray() );
            }
         }
      }

      protected override void OnShown( EventArgs e )
      {
         base.OnShown( e );
         // The clock only starts once the window is shown.
         clockTimer.Start();
         // 打开行情链路 (connecting waits on each server, so not on this thread)
         ThreadPool.QueueUserWorkItem( delegate { LinkerManager.CreateQuoteLinker(); } );
      }

      protected override void OnFormClosed( FormClosedEventArgs e )
      {
         // Removing a new delegate instance works because delegates compare equal by target and
         // method.
         LinkerManager.NetEvents -= new EventHandler<ClientNetEventArgs>( LinkerManager_NetEvents );
         clockTimer.Dispose();
         // Unsubscribing first means the disconnect events raised while the links close do not
         // reach this closing form.
         LinkerManager.CloseAllLinker();
         base.OnFormClosed( e );
      }

      private ToolStripMenuItem CreateMenuItem( UserCustomMenuDate menu )
      {
         ToolStripMenuItem item = new ToolStripMenuItem( menu.Name );
         item.Visible = menu.Visible;
         // The action string is read back from Tag in MenuItem_Click.
         item.Tag = menu.Action;
         if ( menu.image != null )
         {
            item.Image = menu.image.ToBitmap();
         }
         if ( menu.Action == ActionAbout )
         {
            // 关于: text and presence from the nominal about box
            NominalAboutBox about = ApplicationParamater.NominalInfo.AboutBox;
            // The About item is hidden whenever the nominal about box is missing or disabled, even
            // if the menu entry itself is visible.
            item.Visible = menu.Visible && about != null && about.Enabled;
            if ( about != null && !string.IsNullOrEmpty( about.MenuItemText ) )
            {
               item.Text = about.MenuItemText;
            }
         }
         foreach ( UserCustomMenuDate sub in menu.lstSubCateMenuData )
         {
            item.DropDownItems.Add( CreateMenuItem( sub ) );
         }
         // Only leaf items run actions. An item with children just opens its drop-down.
         if ( item.DropDownItems.Count == 0 )
         {
            item.Click += new EventHandler( MenuItem_Click );
         }
         return item;
      }

      /// <summary>
      /// 执行菜单动作
      /// </summary>
      private void MenuItem_Click( object sender, EventArgs e )
      {
         switch ( (string)( (ToolStripItem)sender ).Tag )
         {
            case ActionAbout:
               ShowAbout();
               break;
            case ActionModifyPassword:
               // Passing true makes the dialog send the change over the application link, and the
               // user name cannot be edited.
               using ( ModifyPasswordForm form = new ModifyPasswordForm( userName, true ) )
               {
                  if ( form.ShowDialog( this ) == DialogResult.OK )
                  {
                     MessageDialog.Show( this, "密码修改成功。", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Information );
                  }
               }
               break;
            case ActionExit:
               Close();
               break;
            default:
               MethodInvoker action;
               // Any action with no registered handler does nothing when clicked.
               if ( actions.TryGetValue( (string)( (ToolStripItem)sender ).Tag, out action ) )
               {
                  action();
               }
               break;
         }
      }

      /// <summary>
      /// 关于: the nominal about box's lines, with the program's assemblies when DllShow is set.
      /// </summary>
      private void ShowAbout()
      {
         NominalAboutBox about = ApplicationParamater.NominalInfo.AboutBox;
         StringBuilder text = new StringBuilder();
         // Empty or null lines are skipped, so the dialog has no blank gaps.
         foreach ( string line in new string[] { about.TextLine, about.TextLine2, about.TextLine3, about.TextLine4, about.Description } )
         {
            if ( !string.IsNullOrEmpty( line ) )
            {
               text.AppendLine( line );
            }
         }
         if ( about.DllShow )
         {
            text.AppendLine();
            foreach ( Assembly assembly in AppDomain.CurrentDomain.GetAssemblies() )
            {
               AssemblyName name = assembly.GetName();
               // Only assemblies whose names start with "Zalrilia" are listed, each as its name
               // followed by its version.
               if ( name.Name.StartsWith( "Zalrilia" ) )
               {
                  text.AppendLine( name.Name + " " + name.Version );
               }
            }
         }
         MessageDialog.Show( this, text.ToString(), about.Text, MessageBoxButtons.OK, MessageBoxIcon.Information );
      }

      /// <summary>
      /// 链路状态 (network thread)
      /// </summary>
      private void LinkerManager_NetEvents( object sender, ClientNetEventArgs e )
      {
         // Events that carry no server information cannot be matched to a link, so they are
         // ignored.
         if ( e.ServerInfo == null )
         {
            return;
         }
         string state;
         switch ( e.ClientNetState )
         {
            case ClientNetState.Attempt:
               state = "正在连接";
               break;
            case ClientNetState.Enabled:
               state = "已连接";
               break;
            case ClientNetState.Disabled:
               state = "已断开";
               break;
            case ClientNetState.ConnectTimeout:
               state = "连接超时";
               break;
            case ClientNetState.ReLoginSusscess:
               state = "已重新登录";
               break;
            default:
               // Any other state leaves the link's current text unchanged.
               return;
         }
         lock ( linkTexts )
         {
            linkTexts[e.ServerInfo.ServerType] = LinkText( e.ServerInfo.ServerType, state );
         }
         // Before the window handle exists BeginInvoke cannot be used. The new state is still
         // stored in linkTexts and shows up with the next refresh.
         if ( IsHandleCreated )
         {
            // BeginInvoke does not block the network thread. LinkStatusText is read when the
            // delegate runs, so the label shows the latest state of every link.
            BeginInvoke( new MethodInvoker( delegate { lblLink.Text = LinkStatusText; } ) );
         }
      }

      /// <summary>
      /// "名称:状态", with LinkerManager's name of the link when it has one.
      /// </summary>
      private static string LinkText( ServerType type, string state )
      {
         LinkerStatus status;
         string name = type.ToString();
         // linkerStatus is keyed by the int value of the server type. When no status or name is
         // registered, the enum name is used instead, giving for example "App:已连接".
         if ( LinkerManager.linkerStatus.TryGetValue( (int)type, out status ) && status != null )
         {
            name = status.Name;
         }
         return name + ":" + state;
      }

      private void ShowServerTime()
      {
         lblServerTime.Text = "服务器时间 " + ApplicationParamater.ServerTimeNow.ToString( "yyyy-MM-dd HH:mm:ss" );
      }
   }
}
