/*
 * Builds an outgoing Datagram from a stored Tag, Tag2 and either a single row or a full
 * XmlDataSet. The setters only store values. Each Make method then turns a data set into XML and
 * stores its UTF-8 bytes as the datagram data.
 */
using System;
using System.Text;
using Zalrilia.Communication;

namespace Zalrilia.Messages
{
   /// <summary>
   /// XML 报文的组包：设置功能号与数据后生成 Datagram，数据为 XmlDataSet 的 UTF-8 文本
   /// </summary>
   public class DatagramPack
   {
      private byte m_Tag;
      private ushort m_Tag2;
      private XmlDataRow m_DataRow;
      private XmlDataSet m_DataSet;

      /// <summary>设置主功能号</summary>
      public void SetFunctionTag( byte tag )
      {
         m_Tag = tag;
      }

      /// <summary>设置主功能号</summary>
      public void SetFunctionTag( int tag )
      {
         // The unchecked cast keeps only the low 8 bits, so 266 becomes 10.
         m_Tag = (byte)tag;
      }

      /// <summary>设置子功能号</summary>
      public void SetFunctionTag2( ushort tag2 )
      {
         m_Tag2 = tag2;
      }

      /// <summary>设置子功能号</summary>
      public void SetFunctionTag2( int tag2 )
      {
         // Likewise keeps the low 16 bits, so 65536 becomes 0.
         m_Tag2 = (ushort)tag2;
      }

      /// <summary>设置数据行（作为数据集的主数据）</summary>
      public void SetDataRow( XmlDataRow row )
      {
         m_DataRow = row;
      }

      /// <summary>设置数据集</summary>
      public void SetDataSet( XmlDataSet dataSet )
      {
         m_DataSet = dataSet;
      }

      /// <summary>以数据行为主数据生成报文</summary>
      public Datagram MakeDatagramByDataRow()
      {
         // Wraps the row in a new data set that has no tables, so the XML holds only a Primary
         // element.
         return MakeDatagram( new XmlDataSet( m_DataRow ) );
      }

      /// <summary>以数据集生成报文</summary>
      public Datagram MakeDatagramByDataSet()
      {
         return MakeDatagram( m_DataSet );
      }

      private Datagram MakeDatagram( XmlDataSet dataSet )
      {
         Datagram datagram = new Datagram();
         datagram.Tag = m_Tag;
         datagram.Tag2 = m_Tag2;
         // Mode and SessionId are left at their default of 0 on the new datagram.
         datagram.SetData( Encoding.UTF8.GetBytes( dataSet.ToXml() ) );
         return datagram;
      }
   }
}
