using System;
using System.Drawing;
using System.Windows.Forms;
using Zalrilia.Apis.CommonControl;

namespace Zalrilia.Apis.Information
{
   /// <summary>
   /// 经济指标窗口 (InfoManager.OpenEconomyIndex): shows the economy-index page of its IndexType
   /// in a WebContent, relative to ApplicationParamater.InformationRoot:
   ///   MultilateraIndex  EconomyIndex/MultilateralIndex.aspx  多边指数
   ///   Single            EconomyIndex/SingleIndex.aspx        单项指数
   /// </summary>
   public class MultilateralIndexForm : Form
   {
      private System.ComponentModel.IContainer components = null;
      private WebContent webBrowser;
      private IndexType m_IndexType;

      public MultilateralIndexForm( IndexType type )
      {
         InitializeComponent();
         m_IndexType = type;
         switch ( type )
         {
            case IndexType.MultilateraIndex:
               Text = "多边指数";
               break;
            case IndexType.Single:
               Text = "单项指数";
               break;
         }
      }

      /// <summary>
      /// Navigates back to the default page of the index type.
      /// </summary>
      public void IniDefultPage()
      {
         switch ( m_IndexType )
         {
            case IndexType.MultilateraIndex:
               webBrowser.Url = new Uri( ApplicationParamater.InformationRoot, "EconomyIndex/MultilateralIndex.aspx" );
               break;
            case IndexType.Single:
               webBrowser.Url = new Uri( ApplicationParamater.InformationRoot, "EconomyIndex/SingleIndex.aspx" );
               break;
         }
      }

      protected override void Dispose( bool disposing )
      {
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
         // MultilateralIndexForm
         // 
         this.AutoScaleDimensions = new SizeF( 6F, 12F );
         this.AutoScaleMode = AutoScaleMode.Font;
         this.BackColor = Color.Black;
         this.ClientSize = new Size( 800, 560 );
         this.Controls.Add( this.webBrowser );
         this.Name = "MultilateralIndexForm";
         this.ShowIcon = false;
         this.ResumeLayout( false );
      }
   }
}
