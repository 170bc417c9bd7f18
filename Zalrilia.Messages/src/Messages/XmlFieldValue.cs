/*
 * Holds one message field and converts its value to and from XML text. ToText writes DateTime
 * values in a fixed format and numbers in the invariant culture. FromText restores the value by
 * the declared type. When the text does not parse, the text string itself is kept, so Value may
 * not match Type.
 */
using System;
using System.Globalization;

namespace Zalrilia.Messages
{
   /// <summary>
   /// 报文中的一个字段：名称、值与值类型。
   /// 构造时的值原样保存；从 XML 读回的值按值类型还原（Int→int，Integer→long，Short→short，
   /// Datetime→DateTime，String→string），文本不能按类型解析时保留文本。
   /// </summary>
   public class XmlFieldValue
   {
      /// <summary>XML 中日期时间的格式</summary>
      internal const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";

      public XmlFieldValue( string key, FieldValueType type, object value )
      {
         Key = key;
         Type = type;
         Value = value;
      }

      /// <summary>
      /// The same as the first constructor with the last two arguments swapped.
      /// </summary>
      public XmlFieldValue( string key, object value, FieldValueType type )
         : this( key, type, value )
      {
      }

      /// <summary>字段名</summary>
      public string Key { get; private set; }

      /// <summary>值类型</summary>
      public FieldValueType Type { get; private set; }

      /// <summary>字段值</summary>
      public object Value { get; set; }

      /// <summary>写入 XML 的文本</summary>
      internal string ToText()
      {
         // Null is written as empty text. Read back as Int, Integer, Short or Datetime, "" fails
         // to parse and stays the string "".
         if ( Value == null )
         {
            return "";
         }
         if ( Value is DateTime )
         {
            // Written as, for example, 2020-01-02 03:04:05 and without fractions of a second, so
            // milliseconds are lost on the round trip.
            return ( (DateTime)Value ).ToString( DateTimeFormat, CultureInfo.InvariantCulture );
         }
         IFormattable formattable = Value as IFormattable;
         if ( formattable != null )
         {
            // The invariant culture gives a '.' decimal point and no group separators, whatever
            // the machine's culture.
            return formattable.ToString( null, CultureInfo.InvariantCulture );
         }
         return Value.ToString();
      }

      /// <summary>由 XML 文本按值类型还原字段</summary>
      internal static XmlFieldValue FromText( string key, FieldValueType type, string text )
      {
         // The fallback: the text stays as the value for String fields and whenever a parse below
         // fails.
         object value = text;
         switch ( type )
         {
            case FieldValueType.Int:
               int i;
               // "12" becomes an int 12, while "12.5" or "abc" stay as strings.
               if ( int.TryParse( text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i ) )
                  value = i;
               break;
            case FieldValueType.Integer:
               long l;
               if ( long.TryParse( text, NumberStyles.Integer, CultureInfo.InvariantCulture, out l ) )
                  value = l;
               break;
            case FieldValueType.Short:
               short s;
               if ( short.TryParse( text, NumberStyles.Integer, CultureInfo.InvariantCulture, out s ) )
                  value = s;
               break;
            case FieldValueType.Datetime:
               DateTime d;
               // The invariant culture reads the yyyy-MM-dd HH:mm:ss text that ToText writes.
               if ( DateTime.TryParse( text, CultureInfo.InvariantCulture, DateTimeStyles.None, out d ) )
                  value = d;
               break;
         }
         return new XmlFieldValue( key, type, value );
      }
   }
}
