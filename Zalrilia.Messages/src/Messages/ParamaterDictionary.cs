/*
 * A Dictionary whose string indexer returns null for a missing key instead of throwing.
 */
using System;
using System.Collections.Generic;

namespace Zalrilia.Messages
{
   /// <summary>
   /// 报文主数据的字段表：字段名 → 按值类型还原的值（Int 字段为装箱的 int）。
   /// 取不存在的字段时返回 null。
   /// </summary>
   public class ParamaterDictionary : Dictionary<string, object>
   {
      public new object this[string key]
      {
         get
         {
            object value;
            // When the key is missing, TryGetValue leaves value at null, and that null is
            // returned.
            TryGetValue( key, out value );
            return value;
         }
         set { base[key] = value; }
      }
   }
}
