/*
 * Turns received datagram data back into XML text, then into an XmlDataSet or into a dictionary of
 * its primary fields. Each step feeds the next: bytes, then UTF-8 text, then XmlDataSet.FromXml,
 * then the dictionary.
 */
using System;
using System.Text;
using Zalrilia.Communication;

namespace Zalrilia.Messages
{
   /// <summary>
   /// 报文数据的解析：XML 报文的数据为 UTF-8 文本（格式见 XmlDataSet）
   /// </summary>
   public static class MessageDataResolver
   {
      /// <summary>取报文所带的原始字节</summary>
      public static byte[] ByteArrayFromDatagram( Datagram datagram )
      {
         return datagram.GetData();
      }

      /// <summary>取报文所带的 XML 文本</summary>
      public static string FromDatagram( Datagram datagram )
      {
         return Encoding.UTF8.GetString( datagram.GetData() );
      }

      /// <summary>由 XML 文本读回数据集；文本为空时返回 null</summary>
      public static XmlDataSet ToXmlDataSet( string xml )
      {
         // Null and "" both give null rather than an XML parse error.
         if ( string.IsNullOrEmpty( xml ) )
         {
            return null;
         }
         return XmlDataSet.FromXml( xml );
      }

      /// <summary>由 XML 文本取主数据的字段表；文本为空时返回 null</summary>
      public static ParamaterDictionary ToParamaterDictionary( string xml )
      {
         XmlDataSet dataSet = ToXmlDataSet( xml );
         if ( dataSet == null )
         {
            return null;
         }
         ParamaterDictionary dictionary = new ParamaterDictionary();
         // Values have already been restored to their typed form by FromText. If a key appears
         // twice, the later field overwrites the earlier one.
         foreach ( XmlFieldValue field in dataSet.Primary )
         {
            dictionary[field.Key] = field.Value;
         }
         return dictionary;
      }
   }
}
