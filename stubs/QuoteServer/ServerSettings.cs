// Stand-in server: stands in for the application and quote server the client logs in to.
// Its settings file (QuoteServer.config): listening address and port, data folder, client maximum,
// the exception report port, user and password.
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace QuoteServer
{
   /// <summary>
   /// 替身服务器的设置
   /// </summary>
   internal class ServerSettings
   {
      /// <summary>监听地址（也是登录应答服务器列表中各服务的地址）</summary>
      public string Address { get; set; }

      /// <summary>监听端口；0 表示从缺省端口 9100 起找一个空闲端口</summary>
      public int Port { get; set; }

      /// <summary>数据文件所在目录（绝对路径）</summary>
      public string DataFolder { get; set; }

      /// <summary>Ping 应答中的最大客户数</summary>
      public int MaxClients { get; set; }

      /// <summary>异常报告的 HTTP 端口；0 表示一个空闲端口</summary>
      public int ReportPort { get; set; }

      /// <summary>异常报告的账号（Basic 认证，也写入登录应答的 ExceptionReport 项）</summary>
      public string ReportUser { get; set; }

      /// <summary>异常报告账号的密码</summary>
      public string ReportPassword { get; set; }

      public static ServerSettings Load( string configFile )
      {
         configFile = Path.GetFullPath( configFile );
         XmlDocument document = new XmlDocument();
         document.Load( configFile );
         XmlElement root = document.DocumentElement;

         ServerSettings settings = new ServerSettings();
         settings.Address = Text( root, "Address", "127.0.0.1" );
         settings.Port = int.Parse( Text( root, "Port", "9100" ), CultureInfo.InvariantCulture );
         settings.DataFolder = Path.Combine( Path.GetDirectoryName( configFile ), Text( root, "DataFolder", "QuoteServer" ) );
         settings.MaxClients = int.Parse( Text( root, "MaxClients", "4000" ), CultureInfo.InvariantCulture );
         settings.ReportPort = int.Parse( Text( root, "ReportPort", "9101" ), CultureInfo.InvariantCulture );
         settings.ReportUser = Text( root, "ReportUser", "report" );
         settings.ReportPassword = Text( root, "ReportPassword", "report123" );
         return settings;
      }

      private static string Text( XmlElement root, string name, string defaultValue )
      {
         XmlNode node = root.SelectSingleNode( name );
         return node == null ? defaultValue : node.InnerText.Trim();
      }
   }
}
