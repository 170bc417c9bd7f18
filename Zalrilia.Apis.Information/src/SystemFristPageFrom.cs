/*
 * A black window without an icon, filled by a single WebContent. Url forwards straight to that
 * control, so setting it navigates the embedded page. The constructor runs InitializeComponent
 * first, so Url always has a control to use.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zalrilia.Apis.CommonControl;

namespace Zalrilia.Apis.Information
{
   /// <summary>
   /// 首页窗口: shows one page (InfoManager.OpenNagetive) in a WebContent. The title is the one
   /// the caller sets.
   /// </summary>
   public class SystemFristPageFrom : Form
   {
      private System.ComponentModel.IContainer components = null;
      /// <summary>
      /// Not added to components; it is disposed with the form as a child in its Controls
      /// collection.
      /// </summary>
      private WebContent webBrowser;

      public SystemFristPageFrom()
      {
         InitializeComponent();
      }

      [Category( "Data" )]
      [Description( "获取或设置当前文档的 URL。" )]
      public Uri Url
      {
         get { return webBrowser.Url; }
         set { webBrowser.Url = value; }
      }

      protected override void Dispose( bool disposing )
      {
         // Nothing in this class creates components, so here only base.Dispose runs, and that
         // disposes the WebContent.
         if ( disposing && (components != null) )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      private void InitializeComponent()
      {
         this.webBrowser = new WebContent();
         this.SuspendLayout();
         // 
         // webBrowser
         // 
         this.webBrowser.Dock = DockStyle.Fill;
         this.webBrowser.Location = new Point( 0, 0 );
         this.webBrowser.Name = "webBrowser";
         this.webBrowser.Size = new Size( 800, 560 );
         this.webBrowser.TabIndex = 0;
         // 
         // SystemFristPageFrom
         // 
         this.AutoScaleDimensions = new SizeF( 6F, 12F );
         this.AutoScaleMode = AutoScaleMode.Font;
         this.BackColor = Color.Black;
         this.ClientSize = new Size( 800, 560 );
         this.Controls.Add( this.webBrowser );
         this.Name = "SystemFristPageFrom";
         this.ShowIcon = false;
         this.Text = "SystemFristPageFrom";
         this.ResumeLayout( false );
      }
   }
}
