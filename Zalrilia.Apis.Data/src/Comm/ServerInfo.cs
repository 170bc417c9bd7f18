using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 一台服务器：类型、地址、端口、级别和名称（登录回应 Server 键的一项 "类型_地址:端口_级别_名称"）。
   /// </summary>
   public class ServerInfo
   {
      private readonly ServerType m_ServerType;
      private readonly string m_Address;
      private readonly short m_Port;
      private readonly ServerLevel m_Level;

      public ServerInfo( ServerType serverType, string address, short port, ServerLevel level )
      {
         m_ServerType = serverType;
         m_Address = address;
         m_Port = port;
         m_Level = level;
      }

      /// <summary>
      /// 服务器类型
      /// </summary>
      public ServerType ServerType
      {
         get { return m_ServerType; }
      }

      /// <summary>
      /// 地址（链路按字面 IP 比对远端地址，见 NetLinker.GetServerInfoByAdress）
      /// </summary>
      public string Address
      {
         get { return m_Address; }
      }

      /// <summary>
      /// 端口
      /// </summary>
      public short Port
      {
         get { return m_Port; }
      }

      /// <summary>
      /// 级别
      /// </summary>
      public ServerLevel Level
      {
         get { return m_Level; }
      }

      /// <summary>
      /// 名称
      /// </summary>
      public string Name { get; set; }
   }
}
