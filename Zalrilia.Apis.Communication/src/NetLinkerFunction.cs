/*
 * Turns a field layout, a dictionary from field name to FieldValueType, plus positional string
 * values into an XmlDataRow, pairing the i-th value with the i-th entry in the dictionary's
 * enumeration order. BuildXmlDataRow lets errors propagate, while BuildRow logs them and returns
 * null.
 */
using System;
using System.Collections.Generic;
using Zalrilia.Communication;
using Zalrilia.Messages;
using Zalrilia.Quote.Messages;
using Zalrilia.Diagnostics;

namespace Zalrilia.Apis.Communication
{
    public static class NetLinkerFunction
    {
        private static int nRowID = 0;

        #region 构建报文

        /// <summary> 
        /// 根据报文结构和数据构建XmlDataRow对象
        /// </summary> 
        /// <param name="packtype">报文结构</param> 
        /// <param name="values">参数列表,所有参数类型均为string,序号与报文结构顺序一致</param> 
        /// <returns>返回XmlDataRow对象</returns> 
        public static XmlDataRow BuildXmlDataRow(Dictionary<string, FieldValueType> packtype, params string[] values)
        {
            XmlDataRow row = new XmlDataRow();
            int i = 0;
            // Fields are added only while values remain. With three layout entries and values
            // ("a", null), the row gets two fields, the first "a" and the second "", and the third
            // entry is left out. Values beyond the layout's size are ignored.
            int j = values.Length;
            foreach (KeyValuePair<string, FieldValueType> pair in packtype)
            {
                if (i >= j)
                {
                    return row;
                }
                if (values[i] == null)
                {
                    // The null is replaced in the caller's array itself, so a caller that passes
                    // an array directly, not separate arguments, sees the empty string afterwards.
                    values[i] = "";
                }
                row.Add(new XmlFieldValue(pair.Key, pair.Value, values[i]));
                i++;
            }
            return row;
        }

        /// <summary> 
        /// 根据报文结构和数据构建行对象
        /// </summary> 
        /// <param name="packtype">报文结构</param> 
        /// <param name="values">参数列表,所有参数类型均为string,序号与报文结构顺序一致</param> 
        /// <returns>返回行对象</returns> 
        public static XmlDataRow BuildRow(Dictionary<string, FieldValueType> packtype, params string[] values)
        {
            // Pairs the same way as BuildXmlDataRow. The difference is the failure handling below:
            // for example, a null values array fails at values.Length, is logged, and gives null.
            try
            {
                XmlDataRow row = new XmlDataRow();
                int i = 0;
                int j = values.Length;
                foreach (KeyValuePair<string, FieldValueType> pair in packtype)
                {
                    if (i >= j)
                    {
                        break;
                    }
                    if (values[i] == null)
                    {
                        values[i] = "";
                    }
                    row.Add(new XmlFieldValue(pair.Key, pair.Value, values[i]));
                    i++;
                }
                return row;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                AddinConsole.FileLog.Write(ex);
            }
            catch (Exception ex)
            {
                AddinConsole.FileLog.Write(ex); 
            }
            return null;
        }

        #endregion
    }
}
