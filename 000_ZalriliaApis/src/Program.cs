using System;
using System.Windows.Forms;
using Zalrilia.Diagnostics;

namespace Zalrilia.Apis
{
   /// <summary>
   /// 程序入口。
   /// </summary>
   internal static class Program
   {
      [STAThread]
      private static void Main()
      {
         AddinConsole.FileLog.Write( EntryType.Information, "Program", Application.ProductName + " start" );
         Application.EnableVisualStyles();
         Application.SetCompatibleTextRenderingDefault( false );
         Application.Run( new MainForm() );
      }
   }
}
