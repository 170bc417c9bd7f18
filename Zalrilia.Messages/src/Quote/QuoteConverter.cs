/*
 * Converts between QuoteTik objects and the byte layout described below. FromBuffer reads records
 * until the buffer ends, and ToBuffer writes them in the same order. Field values go out as
 * invariant-culture text and come back as strings, so their original types are not restored.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Zalrilia.Quote
{
   /// <summary>
   /// 实时行情推送（PrimaryFunction.Quote2 报文的数据）与 QuoteTik 的互转。
   /// 数据为若干条记录首尾相接（小端，BinaryWriter/BinaryReader，字符串为 UTF-8 带长度前缀）：
   /// 交易所(byte) 品种代码(string) 时间(long，DateTime.Ticks，0 为无) 字段数(byte)
   /// 之后每个字段：字段号(byte) 值(string)。
   /// </summary>
   public static class QuoteConverter
   {
      /// <summary>解析推送数据</summary>
      public static QuoteTik[] FromBuffer( byte[] buffer )
      {
         List<QuoteTik> tiks = new List<QuoteTik>();
         using ( BinaryReader reader = new BinaryReader( new MemoryStream( buffer ), Encoding.UTF8 ) )
         {
            // Records follow one another with no count. A buffer that ends partway through a
            // record throws EndOfStreamException.
            while ( reader.BaseStream.Position < reader.BaseStream.Length )
            {
               QuoteTik tik = new QuoteTik();
               tik.ExchangeCode = reader.ReadByte();
               tik.GoodsCode = reader.ReadString();
               // A tick count of 0 gives DateTime.MinValue, the "no time" value.
               tik.AtTime = new DateTime( reader.ReadInt64() );
               int count = reader.ReadByte();
               for ( int i = 0; i < count; i++ )
               {
                  // Any byte is cast, even one QuoteTikPart does not define. A repeated field
                  // number overwrites the earlier value.
                  QuoteTikPart part = (QuoteTikPart)reader.ReadByte();
                  tik.Fields[part] = reader.ReadString();
               }
               tiks.Add( tik );
            }
         }
         return tiks.ToArray();
      }

      /// <summary>生成推送数据（服务端用），字段值按不变区域格式写成文本</summary>
      public static byte[] ToBuffer( QuoteTik[] tiks )
      {
         using ( MemoryStream stream = new MemoryStream() )
         {
            BinaryWriter writer = new BinaryWriter( stream, Encoding.UTF8 );
            foreach ( QuoteTik tik in tiks )
            {
               // Only the low 8 bits are written, so ExchangeCode must be in 0..255 to come back
               // unchanged.
               writer.Write( (byte)tik.ExchangeCode );
               writer.Write( tik.GoodsCode );
               writer.Write( tik.AtTime.Ticks );
               // The count is a single byte.
               writer.Write( (byte)tik.Fields.Count );
               foreach ( KeyValuePair<QuoteTikPart, object> field in tik.Fields )
               {
                  writer.Write( (byte)field.Key );
                  // The invariant culture writes decimals with '.', and a null value is written as
                  // "".
                  writer.Write( Convert.ToString( field.Value, CultureInfo.InvariantCulture ) );
               }
            }
            // Flush before ToArray so no written bytes are left buffered in the writer.
            writer.Flush();
            return stream.ToArray();
         }
      }
   }
}
