using System;
using System.Windows.Forms;

namespace Zalrilia.Apis
{
   /// <summary>
   /// 主窗口。
   /// </summary>
   public class MainForm : Form
   {
      public MainForm()
      {
         this.Text = Application.ProductName;
         this.ClientSize = new System.Drawing.Size( 800, 600 );
         this.StartPosition = FormStartPosition.CenterScreen;
      }
   }
}
