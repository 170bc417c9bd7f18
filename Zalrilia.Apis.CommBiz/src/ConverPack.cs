/*
 * Turns request objects into XmlDataRow or XmlDataSet payloads by pairing an ordered field schema
 * from CreatePack.CreateRequestPack with values given by position. Each ReqHis method copies its
 * request's properties into a string array in schema order and hands it to BuildRow. The pairing
 * relies on the dictionary enumerating fields in the order CreatePack added them. Pairing stops
 * when either the schema or the values run out, and null values become empty strings. BuildRow
 * logs any exception and returns null; BuildXmlDataSet does the same pairing without a catch and
 * wraps the row in a one-row set.
 */
using System;
using System.Collections.Generic;
using Zalrilia.Messages;

namespace Zalrilia.Apis.CommBiz
{
    public class ConverPack
    {
        /// <summary>
        /// 建立XmlDataSet数据集
        /// </summary>
        /// <param name="packtype"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public XmlDataSet BuildXmlDataSet(Dictionary<string, FieldValueType> packtype, params object[] values)
        {
            XmlDataRow row = new XmlDataRow();
            int index = 0;
            int count = values.Length;
            // Example: a six-field schema with three values yields a three-field row; thirteen
            // values against six fields yields six fields, and the rest are ignored.
            foreach (KeyValuePair<string, FieldValueType> pair in packtype)
            {
                if (index >= count)
                    break;
                // The null is replaced inside the caller's own array, because params hands an
                // existing array through as the same object.
                if (values[index] == null)
                    values[index] = "";
                row.Add(new XmlFieldValue(pair.Key, pair.Value, values[index]));
                index++;
            }
            return new XmlDataSet(row);
        }

        /// <summary>
        /// 历史行情tik
        /// </summary>
        /// <param name="reqdata"></param>
        public XmlDataRow ReqHisQuoteTikToRow(ReqHisQuoteTik reqdata)
        {
            // The schema is ExchangeId, GoodsCode, Type, and the three values fill it in that
            // order.
            Dictionary<string, FieldValueType> packtype = CreatePack.CreateRequestPack(PackType.RequestHisQuoteTick);
            string[] values = new string[3];
            values[0] = reqdata.ExchangeId;
            values[1] = reqdata.GoodsCode;
            values[2] = reqdata.Type;

            return BuildRow(packtype, values);
        }

        /// <summary>
        /// 历史多行情数据(获取量能图数据)
        /// </summary>
        /// <param name="reqdata"></param>
        public XmlDataRow ReqHisQuoteMultiLineToRow(ReqHisQuoteMultiLine reqdata)
        {
            // Six values map to ExchangeId, GoodsCode, Type, DataLen, StartTime and EndTime; the
            // request's Sort property is not sent.
            Dictionary<string, FieldValueType> packtype = CreatePack.CreateRequestPack(PackType.RequestHisQuoteMultiLine);
            string[] values = new string[6];
            values[0] = reqdata.ExchangeId;
            values[1] = reqdata.GoodsCode;
            values[2] = reqdata.Type;

            values[3] = reqdata.DataLen;
            values[4] = reqdata.StartTime;
            values[5] = reqdata.EndTime;

            return BuildRow(packtype, values);
        }

        /// <summary>
        /// 历史行情分组排序(以商品为维度)
        /// </summary>
        /// <param name="reqdata"></param>
        public XmlDataRow ReqHisQuoteSortCodeToRow(ReqHisQuoteSort reqdata)
        {
            // GoodsCode goes in the second slot, where the group conversions put Sort; SortType
            // fills the schema field named Type.
            Dictionary<string, FieldValueType> packtype = CreatePack.CreateRequestPack(PackType.RequestHisQuoteSortGoodsCode);
            string[] values = new string[6];
            values[0] = reqdata.ExchangeId;
            values[1] = reqdata.GoodsCode;
            values[2] = reqdata.SortType;

            values[3] = reqdata.Column1;
            values[4] = reqdata.Column2;
            values[5] = reqdata.Column3;

            return BuildRow(packtype, values);
        }
        /// <summary>
        /// 历史行情分组排序(以分组GP为维度)
        /// </summary>
        /// <param name="reqdata"></param>
        public XmlDataRow ReqHisQuoteSortGroupToRow(ReqHisQuoteSort reqdata)
        {
            // Sort fills the schema's GoodsGroupId slot; GoodsCode is not sent.
            Dictionary<string, FieldValueType> packtype = CreatePack.CreateRequestPack(PackType.RequestHisQuoteSortGoodsGroup);
            string[] values = new string[6];
            values[0] = reqdata.ExchangeId;
            values[1] = reqdata.Sort;
            values[2] = reqdata.SortType;

            values[3] = reqdata.Column1;
            values[4] = reqdata.Column2;
            values[5] = reqdata.Column3;

            return BuildRow(packtype, values);
        }

        /// <summary>
        /// 历史行情分组排序(以分组GP为维度)  多行同时往外传输
        /// </summary>
        /// <param name="reqdata"></param>
        public XmlDataRow ReqHisQuoteSortGroupToRowMultiCol(ReqHisQuoteSort reqdata)
        {
            // Thirteen values, one per schema field: exchange, group, type, then Column1 through
            // Column10, so nothing is dropped.
            Dictionary<string, FieldValueType> packtype = CreatePack.CreateRequestPack(PackType.RequestHisQuoteSortGoodsGroupMultiCol);
            string[] values = new string[13];
            values[0] = reqdata.ExchangeId;
            values[1] = reqdata.Sort;
            values[2] = reqdata.SortType;

            values[3] = reqdata.Column1;
            values[4] = reqdata.Column2;
            values[5] = reqdata.Column3;

            values[6] = reqdata.Column4;
            values[7] = reqdata.Column5;
            values[8] = reqdata.Column6;

            values[9] = reqdata.Column7;
            values[10] = reqdata.Column8;
            values[11] = reqdata.Column9;
            values[12] = reqdata.Column10;

            return BuildRow(packtype, values);
        }


        /// <summary>
        /// 建立XmlDataRow数据行
        /// </summary>
        /// <param name="packtype"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public XmlDataRow BuildRow(Dictionary<string, FieldValueType> packtype, params string[] values)
        {
            try
            {
                XmlDataRow row = new XmlDataRow();
                int index = 0;
                int count = values.Length;
                // Each value is tagged with the FieldValueType of its schema entry; the strings
                // themselves are passed unchanged.
                foreach (KeyValuePair<string, FieldValueType> pair in packtype)
                {
                    if (index >= count)
                        break;
                    if (values[index] == null)
                        values[index] = "";
                    row.Add(new XmlFieldValue(pair.Key, pair.Value, values[index]));
                    index++;
                }
                return row;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                Zalrilia.Diagnostics.AddinConsole.FileLog.Write(ex);
            }
            catch (Exception ex)
            {
                Zalrilia.Diagnostics.AddinConsole.FileLog.Write(ex);
            }
            // This line is reached only after a logged exception, so callers receive null instead
            // of a row.
            return null;
        }
    }
}
