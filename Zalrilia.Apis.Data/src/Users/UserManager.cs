/*
 * Process-wide holder for the current user's custom plates and password-change server, kept as
 * plain static fields.
 */
using System;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.Users
{
   /// <summary>
   /// 当前用户的数据：自定义板块和登录回应给出的密码修改服务器。
   /// </summary>
   public static class UserManager
   {
      /// <summary>
      /// Starts null and stays null until a caller assigns it; nothing in this class loads or
      /// clears it.
      /// </summary>
      private static PlateCollection m_CustomPlate;
      /// <summary>
      /// Likewise null until the login reply is applied, so a password change before login must
      /// check it.
      /// </summary>
      private static ServerInfo m_PasswordServer;

      /// <summary>
      /// 用户的自定义板块；未载入时为 null。
      /// </summary>
      public static PlateCollection CustomPlate
      {
         get { return m_CustomPlate; }
         set { m_CustomPlate = value; }
      }

      /// <summary>
      /// 密码修改服务器（登录回应中 Basal 级别的 PasswordService），登录前修改密码时连接它。
      /// </summary>
      public static ServerInfo PasswordServer
      {
         get { return m_PasswordServer; }
         set { m_PasswordServer = value; }
      }
   }
}
