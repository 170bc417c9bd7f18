/*
 * Holds a message's data as one primary row plus named tables, and moves it between three forms.
 * ToXml writes the XML text carried in datagrams, with Primary first and then each table's rows.
 * FromXml reads that text back, and field types are restored through XmlFieldValue.FromText.
 * ToDataSet copies the contents into a System.Data.DataSet, with object-typed columns, for callers
 * that want tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;

namespace Zalrilia.Messages
{
   /// <summary>
   /// XML 报文的数据集：一行主数据 Primary 与若干具名表。
   /// 报文文本的格式：
   /// &lt;XmlDataSet&gt;
   ///   &lt;Primary&gt;&lt;Field Key="RetCode" Type="Int"&gt;1&lt;/Field&gt;...&lt;/Primary&gt;
   ///   &lt;Table Name="..."&gt;&lt;Row&gt;&lt;Field Key=".." Type=".."&gt;..&lt;/Field&gt;&lt;/Row&gt;...&lt;/Table&gt;...
   /// &lt;/XmlDataSet&gt;
   /// </summary>
   public class XmlDataSet
   {
      private List<XmlDataTable> m_Tables = new List<XmlDataTable>();

      public XmlDataSet( XmlDataRow primary )
      {
         Primary = primary;
      }

      /// <summary>主数据行</summary>
      public XmlDataRow Primary { get; private set; }

      /// <summary>表的个数（不含 Primary）</summary>
      public int Count
      {
         // Counts the named tables only, so a set built from just a row reports 0.
         get { return m_Tables.Count; }
      }

      public XmlDataTable this[int index]
      {
         get { return m_Tables[index]; }
      }

      public void Add( XmlDataTable table )
      {
         m_Tables.Add( table );
      }

      /// <summary>
      /// 转为 DataSet：各表按顺序成为 Tables[0..Count-1]，最后一张表 "Primary" 只有一行主数据。
      /// 列为各行字段名的并集（类型 object），行中缺少的字段为 DBNull。
      /// 所以不带表的应答（如登录、改密码）其 Tables[0] 即主数据。
      /// </summary>
      public static DataSet ToDataSet( XmlDataSet xmlDataSet )
      {
         // Null gives null, which matches MessageDataResolver returning null for empty text.
         if ( xmlDataSet == null )
         {
            return null;
         }
         DataSet dataSet = new DataSet();
         foreach ( XmlDataTable table in xmlDataSet.m_Tables )
         {
            dataSet.Tables.Add( ToDataTable( table.Name, table ) );
         }
         // The primary row is wrapped as a one-row table and added last. With two named tables,
         // Primary becomes Tables[2].
         XmlDataTable primary = new XmlDataTable( "Primary" );
         primary.Add( xmlDataSet.Primary );
         dataSet.Tables.Add( ToDataTable( primary.Name, primary ) );
         return dataSet;
      }

      private static DataTable ToDataTable( string name, XmlDataTable table )
      {
         DataTable dataTable = new DataTable( name );
         foreach ( XmlDataRow row in table )
         {
            foreach ( XmlFieldValue field in row )
            {
               // The first pass gathers the union of keys in first-seen order. Rows with keys a
               // and b, then b and c, give the columns a, b and c.
               if ( !dataTable.Columns.Contains( field.Key ) )
               {
                  dataTable.Columns.Add( field.Key, typeof( object ) );
               }
            }
         }
         foreach ( XmlDataRow row in table )
         {
            DataRow dataRow = dataTable.NewRow();
            foreach ( XmlFieldValue field in row )
            {
               // Null values become DBNull, and columns the row never set also stay DBNull. With
               // duplicate keys in a row, the last value is kept.
               dataRow[field.Key] = field.Value == null ? DBNull.Value : field.Value;
            }
            dataTable.Rows.Add( dataRow );
         }
         return dataTable;
      }

      /// <summary>写成报文文本</summary>
      internal string ToXml()
      {
         XmlDocument document = new XmlDocument();
         XmlElement root = document.CreateElement( "XmlDataSet" );
         document.AppendChild( root );
         // Primary is written first, then the tables in the order they were added; FromXml reads
         // them back in the same order.
         root.AppendChild( WriteRow( document, "Primary", Primary ) );
         foreach ( XmlDataTable table in m_Tables )
         {
            XmlElement tableElement = document.CreateElement( "Table" );
            tableElement.SetAttribute( "Name", table.Name );
            foreach ( XmlDataRow row in table )
            {
               tableElement.AppendChild( WriteRow( document, "Row", row ) );
            }
            root.AppendChild( tableElement );
         }
         return document.OuterXml;
      }

      private static XmlElement WriteRow( XmlDocument document, string elementName, XmlDataRow row )
      {
         XmlElement rowElement = document.CreateElement( elementName );
         foreach ( XmlFieldValue field in row )
         {
            XmlElement fieldElement = document.CreateElement( "Field" );
            fieldElement.SetAttribute( "Key", field.Key );
            // The enum name is written, such as "Int", so Enum.Parse in ReadRow can map it back.
            fieldElement.SetAttribute( "Type", field.Type.ToString() );
            fieldElement.InnerText = field.ToText();
            rowElement.AppendChild( fieldElement );
         }
         return rowElement;
      }

      /// <summary>由报文文本读回数据集</summary>
      internal static XmlDataSet FromXml( string xml )
      {
         XmlDocument document = new XmlDocument();
         // LoadXml throws on text that is not well-formed XML.
         document.LoadXml( xml );
         XmlElement root = document.DocumentElement;
         // The selection is relative to the root, so only a direct child named Primary is read.
         XmlDataSet dataSet = new XmlDataSet( ReadRow( (XmlElement)root.SelectSingleNode( "Primary" ) ) );
         foreach ( XmlElement tableElement in root.SelectNodes( "Table" ) )
         {
            XmlDataTable table = new XmlDataTable( tableElement.GetAttribute( "Name" ) );
            foreach ( XmlElement rowElement in tableElement.SelectNodes( "Row" ) )
            {
               table.Add( ReadRow( rowElement ) );
            }
            dataSet.Add( table );
         }
         return dataSet;
      }

      private static XmlDataRow ReadRow( XmlElement rowElement )
      {
         XmlDataRow row = new XmlDataRow();
         foreach ( XmlElement fieldElement in rowElement.SelectNodes( "Field" ) )
         {
            // Enum.Parse is case-sensitive here and throws on a name FieldValueType does not
            // define.
            FieldValueType type = (FieldValueType)Enum.Parse( typeof( FieldValueType ), fieldElement.GetAttribute( "Type" ) );
            row.Add( XmlFieldValue.FromText( fieldElement.GetAttribute( "Key" ), type, fieldElement.InnerText ) );
         }
         return row;
      }
   }
}
