using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.CommonControl
{
   /// <summary>
   /// 应用程序运行参数: the values the logon reply sets (service roots, licence kind, server
   /// time, application server list) and the ones read from the machine and the Config folder
   /// (UI scale, nominal configuration).
   /// </summary>
   public static class ApplicationParamater
   {
      /// <summary>
      /// Config\ServerList.xml under the program folder:
      /// &lt;ServerList&gt;&lt;Server Type="App" Address="127.0.0.1" Port="9000" Level="Basal" Name="..." /&gt;&lt;/ServerList&gt;.
      /// Type and Level hold ServerType and ServerLevel names (numbers are read too).
      /// </summary>
      private const string ServerListFile = @"Config\ServerList.xml";

      /// <summary>
      /// Config\Nominal.config under the program folder, the file LinkerManager also edits.
      /// </summary>
      private const string NominalFile = @"Config\Nominal.config";

      private static readonly DateTime basicDateTime = new DateTime( 1970, 1, 1, 8, 0, 0 );

      /// <summary>
      /// Server time minus local time, set by SetServerTime.
      /// </summary>
      private static TimeSpan serverTimeOffset = TimeSpan.Zero;

      private static bool scaleRead;
      private static PointF scaleUI = new PointF( 1f, 1f );

      private static Nominal nominalInfo;
      private static Collection<ServerInfo> serverList;

      /// <summary>
      /// 界面缩放比例: the screen's DPI over 96 (X horizontal, Y vertical), read once.
      /// </summary>
      public static PointF ScaleUI
      {
         get
         {
            if ( !scaleRead )
            {
               // A control's graphics carry the screen DPI (Graphics.FromHwnd(IntPtr.Zero) needs
               // the window system already started under Mono).
               using ( Control control = new Control() )
               using ( Graphics g = control.CreateGraphics() )
               {
                  scaleUI = new PointF( g.DpiX / 96f, g.DpiY / 96f );
               }
               scaleRead = true;
            }
            return scaleUI;
         }
      }

      /// <summary>
      /// 时间基准: the wire's seconds count from 1970-01-01 08:00 (UTC+8).
      /// </summary>
      public static DateTime BasicDateTime
      {
         get { return basicDateTime; }
      }

      /// <summary>
      /// 服务器当前时间: the local clock moved by the offset SetServerTime recorded.
      /// </summary>
      public static DateTime ServerTimeNow
      {
         get { return DateTime.Now + serverTimeOffset; }
      }

      /// <summary>
      /// 设置服务器时间: keeps the difference to the local clock, so ServerTimeNow runs on
      /// from the given time.
      /// </summary>
      public static void SetServerTime( DateTime serverTime )
      {
         serverTimeOffset = serverTime - DateTime.Now;
      }

      /// <summary>
      /// 是否多用户许可 (logon reply UserType "Group").
      /// </summary>
      public static bool IsMultiLisence
      {
         get;
         set;
      }

      /// <summary>
      /// 资讯服务根地址 (DataAccess server); null until the logon reply names one.
      /// </summary>
      public static Uri InformationRoot
      {
         get;
         set;
      }

      /// <summary>
      /// 我的资讯服务根地址 (GridDataAccess server).
      /// </summary>
      public static Uri MyInfromationRoot
      {
         get;
         set;
      }

      /// <summary>
      /// 综合新闻服务根地址 (NewsAddress server).
      /// </summary>
      public static Uri NewsAddressRoot
      {
         get;
         set;
      }

      /// <summary>
      /// 密码修改服务地址 (PasswordService server).
      /// </summary>
      public static Uri PassWordService
      {
         get;
         set;
      }

      /// <summary>
      /// 标称信息: Config\Nominal.config, loaded on first use. Without the file the Nominal
      /// keeps its defaults (CurrentCulture falls back to the application culture).
      /// </summary>
      public static Nominal NominalInfo
      {
         get
         {
            if ( nominalInfo == null )
            {
               Nominal nominal = new Nominal();
               string fileName = Path.Combine( Application.StartupPath, NominalFile );
               if ( File.Exists( fileName ) )
               {
                  nominal.Load( fileName );
               }
               nominalInfo = nominal;
            }
            return nominalInfo;
         }
      }

      /// <summary>
      /// 应用服务器列表: read from Config\ServerList.xml on first use (empty without the
      /// file); LinkerManager refills it from the logon reply and SaveServerList writes it back.
      /// </summary>
      public static Collection<ServerInfo> ServerList
      {
         get
         {
            if ( serverList == null )
            {
               serverList = LoadServerList( Path.Combine( Application.StartupPath, ServerListFile ) );
            }
            return serverList;
         }
      }

      /// <summary>
      /// 保存服务器列表 to Config\ServerList.xml.
      /// </summary>
      public static void SaveServerList()
      {
         string fileName = Path.Combine( Application.StartupPath, ServerListFile );
         Directory.CreateDirectory( Path.GetDirectoryName( fileName ) );
         XmlDocument doc = new XmlDocument();
         doc.AppendChild( doc.CreateXmlDeclaration( "1.0", "utf-8", null ) );
         XmlElement root = doc.CreateElement( "ServerList" );
         doc.AppendChild( root );
         foreach ( ServerInfo server in ServerList )
         {
            XmlElement node = doc.CreateElement( "Server" );
            node.SetAttribute( "Type", server.ServerType.ToString() );
            node.SetAttribute( "Address", server.Address );
            node.SetAttribute( "Port", server.Port.ToString() );
            node.SetAttribute( "Level", server.Level.ToString() );
            node.SetAttribute( "Name", server.Name );
            root.AppendChild( node );
         }
         doc.Save( fileName );
      }

      private static Collection<ServerInfo> LoadServerList( string fileName )
      {
         Collection<ServerInfo> servers = new Collection<ServerInfo>();
         if ( File.Exists( fileName ) )
         {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load( fileName );
            foreach ( XmlNode node in doc.DocumentElement.SelectNodes( "Server" ) )
            {
               ServerType type = (ServerType)Enum.Parse( typeof( ServerType ), node.Attributes["Type"].Value, true );
               ServerLevel level = (ServerLevel)Enum.Parse( typeof( ServerLevel ), node.Attributes["Level"].Value, true );
               short port = 0;
               short.TryParse( node.Attributes["Port"].Value, out port );
               ServerInfo server = new ServerInfo( type, node.Attributes["Address"].Value, port, level );
               XmlAttribute name = node.Attributes["Name"];
               if ( name != null )
               {
                  server.Name = name.Value;
               }
               servers.Add( server );
            }
         }
         return servers;
      }
   }
}
