// Stand-in server: stands in for the application and quote server the client logs in to.
// User handlers: login (the link's validation and the logon reply), logout, password change, and
// the "logged in elsewhere" notice to a user's earlier application link.
using System;
using System.Globalization;
using System.Text;
using System.Xml;
using Zalrilia.Apis.Messages;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.CommResponse;
using Zalrilia.Communication;
using Zalrilia.Messages;

namespace QuoteServer.Handlers
{
   /// <summary>
   /// 用户管理：登录、退出、修改密码
   /// </summary>
   internal static class UserHandlers
   {
      public static void Register( Dispatcher dispatcher )
      {
         dispatcher.Add( (int)ControlFunction.LoginValidateFuncCode, (int)ControlFunction.LoginValidate, Login );
         dispatcher.Add( (int)ControlFunction.LoginValidateFuncCode, (int)ControlFunction.DisConnect, Logout );
         // 修改密码的请求不设子功能号
         dispatcher.Add( (int)ControlFunction.ModifyPassWord, Dispatcher.AnyTag2, ModifyPassword );
      }

      /// <summary>
      /// 登录（RequestLogOnItems：FuncCode、UID、PWD、Version、RemoteIp、RemotePort、ReLogin）。只有应用链路
      /// （及改密码的临时链路）登录，行情链路不登录（QuoteLinker）。应答 Tag=UserManagement、
      /// Tag2=LoginValidate（即 AppFunction.LogOn），一个报文既确认链路又带登录数据；
      /// 用户不存在或密码不对时只带 RetCode=Error。
      /// </summary>
      private static void Login( Session session, Datagram datagram )
      {
         Server server = session.Server;
         XmlDataRow request = ReadPrimary( datagram );
         string user = Text( request, "UID" );
         bool relogin = Text( request, "ReLogin" ) == "1";

         if ( !server.Users.CheckPassword( user, Text( request, "PWD" ) ) )
         {
            QuoteServerHost.Write( session + " login refused for user '" + user + "'" );
            XmlDataRow refusal = new XmlDataRow();
            refusal.Add( new XmlFieldValue( "RetCode", FieldValueType.Int, (int)LogOnState.Error ) );
            session.SendXml( PrimaryFunction.UserManagement, (int)ControlFunction.LoginValidate, refusal );
            return;
         }

         session.User = user;
         // 同一用户再次登录（不是断线重登）时，通知其先前的应用链路：用户已在别处登录
         // （ExecResult 的 Tag2 为原样的 NetLinkerStatus）
         Session previous = server.SetAppSession( user, session );
         if ( previous != null && !relogin )
         {
            QuoteServerHost.Write( previous + " logged in elsewhere" );
            previous.SendRaw( PrimaryFunction.ExecResult, (int)NetLinkerStatus.UserAlreadyLogOn, new byte[0] );
         }
         QuoteServerHost.Write( session + " login" + ( relogin ? " (relogin)" : "" ) );
         session.SendXml( PrimaryFunction.UserManagement, (int)ControlFunction.LoginValidate, LogonReply( session, user ) );
      }

      /// <summary>
      /// 登录成功的应答字段（LinkerManager.ResponseLogOn 读取的 ParamaterDictionary）
      /// </summary>
      private static XmlDataRow LogonReply( Session session, string user )
      {
         Server server = session.Server;
         XmlElement logon = server.Logon.DocumentElement;
         XmlDataRow row = new XmlDataRow();
         row.Add( new XmlFieldValue( "RetCode", FieldValueType.Int, (int)LogOnState.Success ) );
         row.Add( new XmlFieldValue( "Version", FieldValueType.Int, int.Parse( logon.SelectSingleNode( "Version" ).InnerText.Trim(), CultureInfo.InvariantCulture ) ) );
         row.Add( new XmlFieldValue( "MaxVersion", FieldValueType.String, logon.SelectSingleNode( "MaxVersion" ).InnerText.Trim() ) );
         AddUserField( row, server, user, "UserType", FieldValueType.String );
         AddUserField( row, server, user, "UserGroupCode", FieldValueType.String );
         AddUserField( row, server, user, "Hq", FieldValueType.String );
         row.Add( new XmlFieldValue( "HqCheck", FieldValueType.String, server.GetCheckCode( user ) ) );
         row.Add( new XmlFieldValue( "Server", FieldValueType.String, ServerList( server, user ) ) );
         AddUserField( row, server, user, "IMenu", FieldValueType.Int );
         AddUserField( row, server, user, "Mod", FieldValueType.String );
         AddUserField( row, server, user, "NewsMod", FieldValueType.String );
         AddUserField( row, server, user, "ExpireDate", FieldValueType.Datetime );
         // 报价交易：名义交易所、其标签名与交易系统的注册表位置
         AddUserField( row, server, user, "TradeExchangeCode", FieldValueType.String );
         AddUserField( row, server, user, "TradeHqName", FieldValueType.String );
         AddUserField( row, server, user, "Position", FieldValueType.String );
         row.Add( new XmlFieldValue( "ServerTime", FieldValueType.Datetime, DateTime.Now ) );
         return row;
      }

      /// <summary>用户文件中有该属性时加入应答</summary>
      private static void AddUserField( XmlDataRow row, Server server, string user, string key, FieldValueType type )
      {
         string text = server.Users.Get( user, key );
         if ( text == null )
         {
            return;
         }
         object value = text;
         if ( type == FieldValueType.Int )
         {
            value = int.Parse( text, CultureInfo.InvariantCulture );
         }
         else if ( type == FieldValueType.Datetime )
         {
            value = DateTime.Parse( text, CultureInfo.InvariantCulture );
         }
         row.Add( new XmlFieldValue( key, type, value ) );
      }

      /// <summary>
      /// 服务器列表 "类型_地址:端口_级别_名称,..."：logon.xml 的各 Server 项，地址与端口缺省为本服务器的；
      /// 名义行情服务器（Undefined）只给有名义交易所（TradeExchangeCode）的用户
      /// </summary>
      private static string ServerList( Server server, string user )
      {
         StringBuilder list = new StringBuilder();
         foreach ( XmlElement element in server.Logon.DocumentElement.SelectNodes( "Server" ) )
         {
            ServerType type = (ServerType)Enum.Parse( typeof( ServerType ), element.GetAttribute( "Type" ) );
            if ( type == ServerType.Undefined && server.Users.Get( user, "TradeExchangeCode" ) == null )
            {
               continue;
            }
            string host = element.HasAttribute( "Host" ) ? element.GetAttribute( "Host" ) : "{host}";
            string port = element.HasAttribute( "Port" ) ? element.GetAttribute( "Port" ) : "{port}";
            string level = element.HasAttribute( "Level" ) ? element.GetAttribute( "Level" ) : ( (int)ServerLevel.Basal ).ToString();
            string entry = (int)type + "_" + host + ":" + port + "_" + level + "_" + element.GetAttribute( "Name" );
            if ( list.Length > 0 )
            {
               list.Append( ',' );
            }
            list.Append( entry.Replace( "{host}", server.Settings.Address ).Replace( "{port}", server.Port.ToString( CultureInfo.InvariantCulture ) )
               .Replace( "{reportport}", server.Settings.ReportPort.ToString( CultureInfo.InvariantCulture ) )
               .Replace( "{reportuser}", server.Settings.ReportUser ).Replace( "{reportpassword}", server.Settings.ReportPassword ) );
         }
         return list.ToString();
      }

      /// <summary>退出登录（Tag2=DisConnect）：关闭该会话</summary>
      private static void Logout( Session session, Datagram datagram )
      {
         QuoteServerHost.Write( session + " logout" );
         session.Close();
      }

      /// <summary>
      /// 修改密码（RequestModifyPassword：FuncCode、UID、OLDPWD、NEWPWD）。
      /// 应答 Tag2=38，RetCode 1 成功（已写回用户文件）、2 不允许（用户不存在、原密码不对或新密码为空）
      /// </summary>
      private static void ModifyPassword( Session session, Datagram datagram )
      {
         XmlDataRow request = ReadPrimary( datagram );
         string user = Text( request, "UID" );
         bool changed = session.Server.Users.ChangePassword( user, Text( request, "OLDPWD" ), Text( request, "NEWPWD" ) );
         QuoteServerHost.Write( session + " password change for '" + user + "' " + ( changed ? "done" : "not allowed" ) );
         XmlDataRow reply = new XmlDataRow();
         reply.Add( new XmlFieldValue( "RetCode", FieldValueType.Int, changed ? 1 : 2 ) );
         session.SendXml( PrimaryFunction.UserManagement, (int)ControlFunction.ModifyPassWord, reply );
      }

      private static XmlDataRow ReadPrimary( Datagram datagram )
      {
         return MessageDataResolver.ToXmlDataSet( MessageDataResolver.FromDatagram( datagram ) ).Primary;
      }

      /// <summary>字段的文本，没有该字段时为空串</summary>
      private static string Text( XmlDataRow row, string key )
      {
         XmlFieldValue field = row[key];
         return field == null || field.Value == null ? "" : field.Value.ToString();
      }
   }
}
