// Stand-in server: stands in for the application and quote server the client logs in to.
// The users file (users.xml): one User element per user with its password and the per-user fields
// of the logon reply. A password change is written back to the file.
using System;
using System.Text;
using System.Xml;

namespace QuoteServer
{
   /// <summary>
   /// 用户文件
   /// </summary>
   internal class UserStore
   {
      private string m_File;
      private XmlDocument m_Document = new XmlDocument();

      public UserStore( string file )
      {
         m_File = file;
         // 保留原有的空白，写回时文件只有密码一处变化
         m_Document.PreserveWhitespace = true;
         m_Document.Load( file );
      }

      /// <summary>用户的某项属性，没有该用户或该属性时为 null</summary>
      public string Get( string user, string attribute )
      {
         lock ( m_Document )
         {
            XmlElement element = Find( user );
            if ( element == null || !element.HasAttribute( attribute ) )
            {
               return null;
            }
            return element.GetAttribute( attribute );
         }
      }

      /// <summary>用户存在且密码正确</summary>
      public bool CheckPassword( string user, string password )
      {
         string stored = Get( user, "Password" );
         return stored != null && stored == password;
      }

      /// <summary>
      /// 原密码正确时改为新密码并写回用户文件；用户不存在、原密码不对或新密码为空时返回 false
      /// </summary>
      public bool ChangePassword( string user, string oldPassword, string newPassword )
      {
         lock ( m_Document )
         {
            XmlElement element = Find( user );
            if ( element == null || element.GetAttribute( "Password" ) != oldPassword || string.IsNullOrEmpty( newPassword ) )
            {
               return false;
            }
            element.SetAttribute( "Password", newPassword );
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding( false );
            settings.OmitXmlDeclaration = true;
            using ( XmlWriter writer = XmlWriter.Create( m_File, settings ) )
            {
               m_Document.Save( writer );
            }
            return true;
         }
      }

      private XmlElement Find( string user )
      {
         if ( string.IsNullOrEmpty( user ) )
         {
            return null;
         }
         foreach ( XmlElement element in m_Document.DocumentElement.SelectNodes( "User" ) )
         {
            if ( element.GetAttribute( "Name" ) == user )
            {
               return element;
            }
         }
         return null;
      }
   }
}
