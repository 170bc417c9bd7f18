/*
 * Holds a named, ordered list of rows. The name is fixed at construction; rows are added and then
 * read by index or enumerated in the order they were added.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zalrilia.Messages
{
   /// <summary>
   /// 报文中的一张具名表：若干行
   /// </summary>
   public class XmlDataTable : IEnumerable<XmlDataRow>
   {
      private List<XmlDataRow> m_Rows = new List<XmlDataRow>();

      public XmlDataTable( string name )
      {
         // Written to XML as the Name attribute and used as the DataTable name in ToDataSet.
         Name = name;
      }

      /// <summary>表名</summary>
      public string Name { get; private set; }

      /// <summary>行数</summary>
      public int Count
      {
         get { return m_Rows.Count; }
      }

      public XmlDataRow this[int index]
      {
         get { return m_Rows[index]; }
      }

      public void Add( XmlDataRow row )
      {
         // Rows need not share the same fields; ToDataSet builds the column union across them.
         m_Rows.Add( row );
      }

      public IEnumerator<XmlDataRow> GetEnumerator()
      {
         return m_Rows.GetEnumerator();
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }
   }
}
