using System;
using System.Windows.Forms;

namespace Zalrilia.Apis.CommonControl
{
   /// <summary>
   /// 消息对话框: the application's message box.
   /// </summary>
   public static class MessageDialog
   {
      /// <summary>
      /// Shows the message in front of owner (none when owner is null) and returns the button
      /// the user chose.
      /// </summary>
      public static DialogResult Show( IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon )
      {
         return MessageBox.Show( owner, text, caption, buttons, icon );
      }
   }
}
