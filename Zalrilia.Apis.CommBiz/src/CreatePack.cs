/*
 * Maps each PackType to an ordered schema of field names and FieldValueType values, which
 * ConverPack pairs by position with request values. A fresh dictionary is built on every call, so
 * callers may change the result without affecting later calls. Field order is the order of the Add
 * calls, and the pairing depends on it: inserting a field shifts every later value by one. Most
 * request schemas begin with FuncCode as an Int, but the historical-quote schemas do not. A
 * PackType with no case returns an empty dictionary, and BuildRow then produces an empty row.
 */
using System;
using System.Collections.Generic;
using Zalrilia.Messages;

namespace Zalrilia.Apis.CommBiz
{
    /// <summary>
    /// 创建数据包
    /// </summary>
    public static class CreatePack
    {
        public static Dictionary<string, FieldValueType> CreateRequestPack(PackType type)
        {
            // Created anew on each call; the Clear in each case works on this still-empty
            // dictionary.
            Dictionary<string, FieldValueType> packtype = new Dictionary<string, FieldValueType>();

            switch (type)
            {
                //最新登录信息
                case PackType.RequestLoginItems:
                    // Six fields. A caller supplying fewer values leaves trailing fields, such as
                    // RemoteIp and RemotePort, out of the row.
                    packtype.Clear();
                    packtype.Add("FuncCode", FieldValueType.Int);
                    packtype.Add("UID", FieldValueType.String);  
                    packtype.Add("PWD", FieldValueType.String);
                    packtype.Add("Version", FieldValueType.String);
                    packtype.Add("RemoteIp", FieldValueType.String);
                    packtype.Add("RemotePort", FieldValueType.String);
                    break;

                //修改密码信息
                case PackType.RequestModifyPassword:
                    packtype.Clear();
                    // Four fields in order: function code, user id, old password and new password.
                    packtype.Add("FuncCode", FieldValueType.Int);
                    packtype.Add("UID", FieldValueType.String);
                    packtype.Add("OLDPWD", FieldValueType.String);
                    packtype.Add("NEWPWD", FieldValueType.String);
                    break;
                //最新资讯
                case PackType.RequestNews:
                    packtype.Clear();
                    // DataLen and Sort are typed Int; Exchange and SecCode are strings.
                    packtype.Add("FuncCode", FieldValueType.Int);
                    packtype.Add("Exchange", FieldValueType.String);
                    packtype.Add("SecCode", FieldValueType.String);
                    packtype.Add("DataLen", FieldValueType.Int);
                    packtype.Add("Sort", FieldValueType.Int);
                    break;
                 //最新资讯
                case PackType.RequestNewsByRolling:
                    packtype.Clear();
                    // Same length as the news schema but keyed by module code and date, ending
                    // with a string Mark.
                    packtype.Add("FuncCode", FieldValueType.Int);
                    packtype.Add("ModCode", FieldValueType.String);
                    packtype.Add("MDate", FieldValueType.String);
                    packtype.Add("DataLen", FieldValueType.Int);
                    packtype.Add("Mark", FieldValueType.String); 
                    break;
                //只有功能号
                case PackType.RequestOnlyFunCode:
                    packtype.Clear();
                    // The smallest schema: a row built from it carries only the function code.
                    packtype.Add("FuncCode", FieldValueType.Int);
                    break;
					//大陆动态
                case PackType.RequestXXDL:
                    packtype.Clear();
                    // Start and End are strings; Sort is the only Int besides FuncCode.
                    packtype.Add("FuncCode", FieldValueType.Int);
                    packtype.Add("Exchange", FieldValueType.String);
                    packtype.Add("SecCode", FieldValueType.String);
                    packtype.Add("Start", FieldValueType.String);
                    packtype.Add("End", FieldValueType.String);
                    packtype.Add("Sort", FieldValueType.Int);
                    break;

                 //历史数据(tik)
                case PackType.RequestHisQuoteTick:
                    packtype.Clear();
                    // No FuncCode here, so the first value is the exchange id;
                    // ConverPack.ReqHisQuoteTikToRow fills these three fields.
                    packtype.Add("ExchangeId", FieldValueType.String);
                    packtype.Add("GoodsCode", FieldValueType.String);
                    packtype.Add("Type", FieldValueType.Datetime);
                    break;
                //历史数据(分组排序)多列数据
                case PackType.RequestHisQuoteSortGoodsGroupMultiCol:
                    packtype.Clear();
                    // Thirteen fields, matched one to one by
                    // ConverPack.ReqHisQuoteSortGroupToRowMultiCol.
                    packtype.Add("ExchangeId", FieldValueType.Datetime);
                    packtype.Add("GoodsGroupId", FieldValueType.Datetime);
                    packtype.Add("Type", FieldValueType.Datetime);
                    packtype.Add("Column1", FieldValueType.Int);
                    packtype.Add("Column2", FieldValueType.Int);
                    packtype.Add("Column3", FieldValueType.Int);
                    packtype.Add("Column4", FieldValueType.Int);
                    packtype.Add("Column5", FieldValueType.Int);
                    packtype.Add("Column6", FieldValueType.Int);

                    packtype.Add("Column7", FieldValueType.Int);
                    packtype.Add("Column8", FieldValueType.Int);
                    packtype.Add("Column9", FieldValueType.Int);
                    packtype.Add("Column10", FieldValueType.Int);
                    break;

                //历史数据(分组排序)
                case PackType.RequestHisQuoteSortGoodsGroup:
                    packtype.Clear();
                    // These are the first six fields of the multi-column schema, with the same
                    // names, order and types.
                    packtype.Add("ExchangeId", FieldValueType.Datetime);
                    packtype.Add("GoodsGroupId", FieldValueType.Datetime);
                    packtype.Add("Type", FieldValueType.Datetime);
                    packtype.Add("Column1", FieldValueType.Int);
                    packtype.Add("Column2", FieldValueType.Int);
                    packtype.Add("Column3", FieldValueType.Int);
                    break;

               //历史数据(分组排序)(以商品为维度)返回的列数据范围由客户端控制
                case PackType.RequestHisQuoteSortGoodsCode:
                    packtype.Clear();
                    // Differs from the group schema only in its second field, GoodsCode, which is
                    // typed String.
                    packtype.Add("ExchangeId", FieldValueType.Datetime);
                    packtype.Add("GoodsCode", FieldValueType.String);
                    packtype.Add("Type", FieldValueType.Datetime);
                    packtype.Add("Column1", FieldValueType.Int);
                    packtype.Add("Column2", FieldValueType.Int);
                    packtype.Add("Column3", FieldValueType.Int);
                    break;

                //历史行情多行数据（用于获取量能图）
                case PackType.RequestHisQuoteMultiLine:
                    packtype.Clear(); 
                    // Six fields, matching the six values of ConverPack.ReqHisQuoteMultiLineToRow.
                    packtype.Add("ExchangeId", FieldValueType.Datetime);
                    packtype.Add("GoodsCode", FieldValueType.String);
                    packtype.Add("Type", FieldValueType.Datetime);
                    packtype.Add("DataLen", FieldValueType.Int);
                    packtype.Add("StartTime", FieldValueType.Int);
                    packtype.Add("EndTime", FieldValueType.Int);
                    break;

                //财务指标
                case PackType.RequestFinanceData:
                    packtype.Clear();
                    // Two string date fields follow the function code.
                    packtype.Add("FuncCode", FieldValueType.Int);
                    packtype.Add("MDATE", FieldValueType.String);
                    packtype.Add("MDATE1", FieldValueType.String);
                    break;

                //经济指标
                case PackType.RequestEconomyIndex:
                    packtype.Clear();
                    // A single string LastTime follows the function code.
                    packtype.Add("FuncCode", FieldValueType.Int);
                    packtype.Add("LastTime", FieldValueType.String);
                    break;

                //要求缓存数据
                case PackType.RequestCacheData:
                    packtype.Clear();
                    // One string MDATE follows the function code.
                    packtype.Add("FuncCode", FieldValueType.Int);
                    packtype.Add("MDATE", FieldValueType.String);
                    break;

                    

                //按交易所和交易品种代码获取缓存
                case PackType.RequestByExchangeWrtCodes:
                    packtype.Clear();
                    // Exchange and WrtCodes are both strings after the function code.
                    packtype.Add("FuncCode", FieldValueType.Int);
                    packtype.Add("Exchange", FieldValueType.String);
                    packtype.Add("WrtCodes", FieldValueType.String);
                    break;
                //按交易所和合约代码获取缓存
                case PackType.RequestByExchangeSecCode:
                    packtype.Clear(); 
                    // Replaces the dictionary created at the top with another empty one; the
                    // resulting schema is the same.
                    packtype = new Dictionary<string, FieldValueType>();
                    packtype.Add("FuncCode", FieldValueType.Int);
                    packtype.Add("Exchange", FieldValueType.String);
                    packtype.Add("SecCode", FieldValueType.String);
                    break;

                //公告
                case PackType.RequestNotice:
                    packtype.Clear();
                    packtype = new Dictionary<string, FieldValueType>();
                    packtype.Add("FuncCode", FieldValueType.Int);
                    packtype.Add("GroupCode", FieldValueType.String);
                    // MDATE is typed Short here, whereas the finance and cache schemas type MDATE
                    // as String.
                    packtype.Add("MDATE", FieldValueType.Short);
                    break;

            }
            // Empty when type matched no case.
            return packtype;
        }
    }
}
