/*
 * Holds one message row as an ordered list of fields. Fields can be added and read back by
 * position or by name, and enumeration keeps the order they were added in.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zalrilia.Messages
{
   /// <summary>
   /// 报文中的一行：按加入顺序排列的字段
   /// </summary>
   public class XmlDataRow : IEnumerable<XmlFieldValue>
   {
      private List<XmlFieldValue> m_Fields = new List<XmlFieldValue>();

      public XmlDataRow()
      {
      }

      /// <summary>字段数</summary>
      public int Count
      {
         get { return m_Fields.Count; }
      }

      /// <summary>按名称取字段，没有时为 null</summary>
      public XmlFieldValue this[string key]
      {
         // A linear search by exact, case-sensitive name. With duplicate keys, the first field
         // added wins, and the result is null when nothing matches.
         get { return m_Fields.Find( delegate( XmlFieldValue field ) { return field.Key == key; } ); }
      }

      /// <summary>按位置取字段</summary>
      public XmlFieldValue this[int index]
      {
         get { return m_Fields[index]; }
      }

      /// <summary>
      /// Duplicates are not checked, so the same key can appear twice in the row and in the XML.
      /// </summary>
      public void Add( XmlFieldValue field )
      {
         m_Fields.Add( field );
      }

      /// <summary>是否有该名称的字段</summary>
      public bool Contains( string key )
      {
         // Uses the name indexer, so a row holding only a field that matches is enough to return
         // true.
         return this[key] != null;
      }

      public IEnumerator<XmlFieldValue> GetEnumerator()
      {
         return m_Fields.GetEnumerator();
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }
   }
}
