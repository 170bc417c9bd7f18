using System;
using System.IO;
using System.Windows.Forms;
using Zalrilia.Apis.Communication;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Diagnostics;

namespace Zalrilia.Apis
{
   /// <summary>
   /// 程序入口: reads the configuration in Config\, shows the login window and, once logged in,
   /// the main window.
   /// </summary>
   internal static class Program
   {
      [STAThread]
      private static void Main()
      {
         AddinConsole.FileLog.Write( EntryType.Information, "Program", Application.ProductName + " start" );
         Application.EnableVisualStyles();
         Application.SetCompatibleTextRenderingDefault( false );

         UserCustomConfig menuConfig = LoadConfig();

         string userName;
         using ( LoginForm login = new LoginForm() )
         {
            if ( login.ShowDialog() != DialogResult.OK )
            {
               return;
            }
            userName = login.UserName;
         }
         // 断线重连 (TcpLink's repair check); the links log in again themselves
         TcpLink.StartLinkRepair();
         Application.Run( new MainForm( userName, menuConfig ) );
      }

      /// <summary>
      /// 读取配置 (Config\ under the program folder); Nominal.config and ServerList.xml are read
      /// by ApplicationParamater on first use. Returns the user menu.
      /// </summary>
      internal static UserCustomConfig LoadConfig()
      {
         string folder = Path.Combine( Application.StartupPath, "Config" );
         UpdateManager.Load( Path.Combine( folder, "Update.config" ) );
         GroupConfigManager.InitNominalGroupConfig( Path.Combine( folder, "GoodsGroup.config" ) );
         PriceSources.Load( Path.Combine( folder, "PriceSources.config" ) );
         ThemesManager.ReadThemesByFile( Path.Combine( folder, "Themes.config" ) );
         SystemFirstPageExtendConfig.ReadExtendInfromForXmlFile( Path.Combine( folder, "FirstPage.config" ) );
         UserCustomConfig menuConfig = new UserCustomConfig();
         menuConfig.ReadMenuExtentFile( Path.Combine( folder, "Menu.config" ) );
         return menuConfig;
      }
   }
}
