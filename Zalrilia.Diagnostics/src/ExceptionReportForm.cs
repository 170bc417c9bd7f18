/*
 * Builds the report's fixed text once, when the dialog is constructed, from the exception, the
 * runtime environment and the last bytes of the program log, and lays out the controls in code at
 * fixed pixel positions. The Report property joins that fixed text with whatever the description
 * box holds at the moment it is read, so the viewer link and the send button both use the current
 * description. Sending goes through AddinConsole.SendReport. The continue and close buttons only
 * set DialogResult, which ShowDialog hands back to AddinConsole.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Zalrilia.Diagnostics.Properties;

namespace Zalrilia.Diagnostics
{
   /// <summary>
   /// 异常报告对话框：程序遇到未处理的异常时由 AddinConsole 弹出。报告内容为异常、运行环境
   /// （系统、运行库、程序版本、时间）、运行日志的末尾和用户填写的操作描述。
   /// “发送报告”上传到异常报告服务器；“尝试继续”关闭对话框（DialogResult.Ignore），
   /// “关闭程序”返回 DialogResult.Abort。
   /// </summary>
   internal class ExceptionReportForm : Form
   {
      /// <summary>
      /// 报告中运行日志末尾的长度（字节）
      /// </summary>
      private const int LogTailLength = 8192;

      /// <summary>
      /// The fixed text is captured at construction, so log writes made while the dialog is open
      /// don't change it.
      /// </summary>
      private readonly string m_Content;
      private TextBox m_Description;
      private Label m_Status;
      private Button m_SendButton;

      public ExceptionReportForm( Exception ex, bool canContinue )
      {
         // 报告的固定部分在出错时取定：异常、运行环境、运行日志
         StringBuilder content = new StringBuilder();
         // Exception.ToString gives the type, message, stack trace and any inner exceptions.
         content.AppendLine( ex.ToString() );
         content.AppendLine();
         content.AppendLine( "[" + Resources.CaptionEnvironment + "]" );
         // This is local time in year-month-day order, to the second.
         content.AppendLine( "Time: " + DateTime.Now.ToString( "yyyy-MM-dd HH:mm:ss" ) );
         content.AppendLine( "Program: " + Application.ProductName + " " + Application.ProductVersion );
         content.AppendLine( "OS: " + Environment.OSVersion );
         content.AppendLine( "CLR: " + Environment.Version );
         content.AppendLine();
         content.AppendLine( "[" + Resources.CaptionLog + "]" );
         // The log is read here rather than at send time, so the section shows the log as it was
         // when the dialog opened.
         content.AppendLine( ReadLogTail() );
         m_Content = content.ToString();

         Text = Resources.ReportTitle;
         Icon = Icon.FromHandle( Resources.bug.GetHicon() );
         FormBorderStyle = FormBorderStyle.FixedDialog;
         MaximizeBox = false;
         MinimizeBox = false;
         ShowInTaskbar = false;
         StartPosition = FormStartPosition.CenterScreen;
         ClientSize = new Size( 470, 330 );

         PictureBox picture = new PictureBox();
         picture.Image = Resources.error;
         picture.SizeMode = PictureBoxSizeMode.Zoom;
         picture.Bounds = new Rectangle( 12, 12, 32, 32 );

         Label needClose = new Label();
         needClose.Text = Resources.NeedCloseTitle;
         needClose.Font = new Font( Font, FontStyle.Bold );
         needClose.Bounds = new Rectangle( 56, 12, 400, 20 );

         Label sendToUs = new Label();
         sendToUs.Text = Resources.SendToUsTitle;
         sendToUs.Bounds = new Rectangle( 56, 34, 400, 34 );

         GroupBox operate = new GroupBox();
         operate.Text = Resources.CaptionOperateDescription;
         operate.Bounds = new Rectangle( 12, 76, 446, 150 );
         Label lostDescription = new Label();
         lostDescription.Text = Resources.LostDescrptionTitle;
         lostDescription.Bounds = new Rectangle( 10, 20, 426, 18 );
         m_Description = new TextBox();
         m_Description.Multiline = true;
         m_Description.ScrollBars = ScrollBars.Vertical;
         m_Description.Bounds = new Rectangle( 10, 40, 426, 100 );
         operate.Controls.Add( lostDescription );
         operate.Controls.Add( m_Description );

         LinkLabel clickHere = new LinkLabel();
         clickHere.Text = Resources.ClickHereTitle;
         clickHere.Bounds = new Rectangle( 12, 234, 300, 18 );
         clickHere.LinkClicked += new LinkLabelLinkClickedEventHandler( ClickHere_LinkClicked );

         m_Status = new Label();
         m_Status.ForeColor = Color.Red;
         m_Status.Bounds = new Rectangle( 12, 256, 446, 30 );

         m_SendButton = new Button();
         m_SendButton.Text = Resources.CaptionSendReport;
         m_SendButton.Bounds = new Rectangle( 140, 294, 100, 26 );
         m_SendButton.Click += new EventHandler( SendButton_Click );

         Button continueButton = new Button();
         continueButton.Text = Resources.CaptionTryContinue;
         continueButton.DialogResult = DialogResult.Ignore;
         continueButton.Bounds = new Rectangle( 248, 294, 100, 26 );
         // 异常将结束进程时（非界面线程）不能继续
         continueButton.Visible = canContinue;

         Button closeButton = new Button();
         closeButton.Text = Resources.CaptionClose;
         closeButton.DialogResult = DialogResult.Abort;
         closeButton.Bounds = new Rectangle( 356, 294, 100, 26 );

         Controls.AddRange( new Control[] { picture, needClose, sendToUs, operate, clickHere, m_Status, m_SendButton, continueButton, closeButton } );
         // Enter presses send, and Escape presses the continue button, which returns
         // DialogResult.Ignore.
         AcceptButton = m_SendButton;
         CancelButton = continueButton;
      }

      /// <summary>
      /// 报告全文：异常、运行环境、运行日志，以及当前填写的操作描述
      /// </summary>
      public string Report
      {
         get
         {
            // The order is title, then the fixed text, then the description section last. An empty
            // description leaves the heading followed by an empty line.
            return Resources.ReportTitle + Environment.NewLine + m_Content + Environment.NewLine
               + "[" + Resources.CaptionOperateDescription + "]" + Environment.NewLine + m_Description.Text + Environment.NewLine;
         }
      }

      /// <summary>
      /// 程序日志文件的末尾 LogTailLength 字节（日志文件不存在时为空）
      /// </summary>
      private static string ReadLogTail()
      {
         string fileName = AddinConsole.FileLog.FileName;
         // A missing log file gives an empty log section instead of an error.
         if ( !File.Exists( fileName ) )
         {
            return String.Empty;
         }
         // FileShare.ReadWrite lets the file open while the log writer still holds it open for
         // writing.
         using ( FileStream stream = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite ) )
         {
            // For a 20000-byte log, this seeks to 11808 and reads the last 8192 bytes. For a
            // 3000-byte log, Max(0, -5192) is 0, so the whole file is read.
            stream.Seek( Math.Max( 0, stream.Length - LogTailLength ), SeekOrigin.Begin );
            using ( StreamReader reader = new StreamReader( stream, Encoding.UTF8 ) )
            {
               return reader.ReadToEnd();
            }
         }
      }

      private void SendButton_Click( object sender, EventArgs e )
      {
         // 上传失败只写日志并显示原因，可以再发
         try
         {
            // Report is read at click time, so a description edited after a failed send goes out
            // with the retry.
            AddinConsole.SendReport( Report );
            // Disabling the button after a successful send stops the same report going twice, and
            // clearing the status line removes the text of any earlier failure.
            m_SendButton.Enabled = false;
            m_Status.Text = String.Empty;
         }
         catch ( Exception ex )
         {
            // A failed upload is caught and logged as an error, so it can't raise another
            // unhandled exception from inside the report dialog.
            AddinConsole.FileLog.Write( EntryType.Error, "AddinConsole", "异常报告上传失败：" + ex.Message );
            m_Status.Text = ex.Message;
         }
      }

      /// <summary>
      /// 查看报告内容
      /// </summary>
      private void ClickHere_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
      {
         using ( Form viewer = new Form() )
         {
            viewer.Text = Resources.ViewContentTitle;
            viewer.Icon = Icon;
            viewer.ShowInTaskbar = false;
            viewer.StartPosition = FormStartPosition.CenterParent;
            viewer.ClientSize = new Size( 560, 400 );
            Label caption = new Label();
            caption.Text = Resources.CaptionContentTitle;
            caption.Dock = DockStyle.Top;
            TextBox content = new TextBox();
            content.Multiline = true;
            content.ReadOnly = true;
            content.WordWrap = false;
            content.ScrollBars = ScrollBars.Both;
            content.Dock = DockStyle.Fill;
            // The viewer shows the text that would be sent right now, including the current
            // description.
            content.Text = Report;
            // The fill box is added before the top label because docking lays out the last-added
            // control first. In the other order, the label would cover the top of the box.
            viewer.Controls.Add( content );
            viewer.Controls.Add( caption );
            viewer.ShowDialog( this );
         }
      }
   }
}
