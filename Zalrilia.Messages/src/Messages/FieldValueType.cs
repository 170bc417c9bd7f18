using System;

namespace Zalrilia.Messages
{
   /// <summary>
   /// 报文字段的值类型，随字段写入 XML，读回时按它还原值（见 XmlFieldValue）
   /// </summary>
   public enum FieldValueType
   {
      /// <summary>32 位整数（int）</summary>
      Int,
      /// <summary>文本（string）</summary>
      String,
      /// <summary>日期时间（DateTime）</summary>
      Datetime,
      /// <summary>64 位整数（long）</summary>
      Integer,
      /// <summary>16 位整数（short）</summary>
      Short
   }
}
