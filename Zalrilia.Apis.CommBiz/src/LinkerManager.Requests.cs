/*
 * Builds request packets for quote and application data and sends them by one of two paths.
 * Requests that go to a quote server look up a server index in the quote permission string
 * (GetServerIndex) and send through the matching QuoteLinker in netlinkerList; a missing index or
 * linker usually drops the request without any error. All other requests go through
 * AppLink.RequestData under an AppFunction code, with ConverPack and CreatePack building the rows.
 * Ranking requests are collected into one XmlDataTable per server and then sent once per server.
 * AppProxy stores proxy settings in the shared _Proxy field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Zalrilia.Messages;
using Zalrilia.Apis.Communication;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.CommResponse;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.CommonControl.Quote;
using System.Windows.Forms;
using Zalrilia.Diagnostics;

namespace Zalrilia.Apis.CommBiz
{
    /// <summary>
    /// 提供向行情服务器请求/发送数据方法接口.
    /// </summary>	 
    public static partial class LinkerManager
    {
        /// <summary>
        /// 向行情服务器请求商品排行数据.
        /// </summary>
        /// <param name="bCode">true:按商品请求;false:按group请求.</param>
        /// <param name="data">请求条件</param>
        /// <param name="bIsMultiCol">是否给予排行字段</param>
        public static void RequestHisQuoteSortCode(bool bCode, ICollection<ReqHisQuoteSort> data, bool bIsMultiCol)
        {
            // One table of request rows per server index; the calls that receive requestList fill
            // it, and the loops at the end send each entry once.
            Dictionary<int, XmlDataTable> requestList = new Dictionary<int, XmlDataTable>();
            ConverPack packProvider = new ConverPack();                //产生数据请求包对象

            int serverId;

            // In code mode every item is added whatever its server index is. The group branch
            // below skips items whose server has no linker, but RequestHisQuote checks the linker
            // again before sending.
            if (bCode)
            {
                foreach (ReqHisQuoteSort sortItem in data)
                {
                    //获取服务器编号
                    serverId = GetServerIndex(sortItem.ExchangeId, sortItem.Sort);

                    //组合数据
                    AddSendQuest(serverId, packProvider.ReqHisQuoteSortCodeToRow(sortItem), requestList);
                }
            }
            else
            {
                foreach (ReqHisQuoteSort sortItem in data)
                {
                    //获取服务器编号
                    serverId = GetServerIndex(sortItem.ExchangeId, sortItem.Sort);

                    //组合
                    if (netlinkerList.ContainsKey(serverId))
                    {
                        // bIsMultiCol picks both the row layout in group mode and the request code
                        // used when sending. In code mode the row layout stays the same and only
                        // the request code changes.
                        if (bIsMultiCol)
                        {
                            AddSendQuest(serverId, packProvider.ReqHisQuoteSortGroupToRowMultiCol(sortItem), requestList);
                        }
                        else
                        {
                            AddSendQuest(serverId, packProvider.ReqHisQuoteSortGroupToRow(sortItem), requestList);
                        }
                    }
                }
            }

            //获取
            if (bIsMultiCol)
            {
                foreach (KeyValuePair<int, XmlDataTable> kvp in requestList)
                {
                    RequestHisQuote(ReqHisQuote.ReqHisQuoteSortMultiCol, kvp.Value, kvp.Key);
                }
            }
            else
            {
                foreach (KeyValuePair<int, XmlDataTable> kvp in requestList)
                {
                    RequestHisQuote(ReqHisQuote.ReqHisQuoteSort, kvp.Value, kvp.Key);
                }
            }
        }

        /// <summary>
        /// 向历史行情服务器请求商品排行数据.
        /// </summary>
        private static void RequestHisQuote(ReqHisQuote reqCode, XmlDataTable rows, int serverId)
        {
            // An unknown serverId, including 0 from GetServerIndex, means the rows are dropped
            // without any error.
            if (netlinkerList.ContainsKey(serverId))
            {
                QuoteLinker svr = netlinkerList[serverId];
                svr.RequestQuoteData(reqCode, rows);
            }
        }      

        /// <summary>
        /// 请求历史行情数据.
        /// </summary>
        /// <param name="hisArgs">K线模块依赖于器材的属性以及他们与k线流程紧密相关e应该属性所有权在视图中，PointThisArgs请求数据的参数类</param>
        public static void RequestHisQuoteChart(ReqViewHisArgs hisArgs)
        {
            // A result of 0 means the exchange and sort pair has no entry in the permission
            // string, so nothing is sent.
            int serverId = GetServerIndex(hisArgs.ExchangeCode, hisArgs.WareSort);
            if (serverId == 0) return;
            if (!netlinkerList.ContainsKey(serverId)) return;
            QuoteLinker link = netlinkerList[serverId];

            // This swaps the exchange only for nominal-exchange goods whose index equals
            // ServerType.Undefined, and never for exchange "250". The linker was already chosen
            // above, so the request still goes to the original server, but it carries the goods'
            // SectorCode. hisArgs is changed in place, so the caller sees the new ExchangeCode.
            if(hisArgs.ExchangeCode == QuoteCategoryManager.NominalExchangeCode && serverId == (int)ServerType.Undefined && hisArgs.ExchangeCode != "250")
            {
                //请求沪伦行情历史数据特殊处理
                QuoteGoods goods = QuoteCategoryManager.FindGoods(hisArgs.ExchangeCode, hisArgs.WareCode);
                if(goods != null && !string.IsNullOrEmpty(goods.SectorCode) && !string.IsNullOrEmpty(goods.RelevanceCode) )
                {
                    hisArgs.ExchangeCode = goods.SectorCode;
                 }
            }
            if (link == null)
                return;
            // ReqType is compared with the lowercased type strings. The FB and FJ builders then
            // send the type string without lowercasing it; every other type passes ReqType through
            // unchanged.
            if (hisArgs.ReqType == EnumTypeToString.GetStringQuoteHistoryRequestType(QuoteHistoryRequestType.FB_B).ToLower())
                link.ReQuestMuHisQuote(GetReqHisQuoteFB(hisArgs));
            else if (hisArgs.ReqType == EnumTypeToString.GetStringQuoteHistoryRequestType(QuoteHistoryRequestType.FJ_D).ToLower())
                link.ReQuestMuHisQuote(GetReqHisQuoteFJ(hisArgs));
            else
                link.ReQuestMuHisQuote(GetReqHisQuoteChart(hisArgs));
        }

        /// <summary>
        /// 生成请求分时数据的参数
        /// </summary>
        /// <param name="args">历史数据请求参数类</param>
        /// <returns>请求参数对象</returns>
        private static ReqHisQuoteMultiLine GetReqHisQuoteChart(ReqViewHisArgs args)
        {
            // DataLen is sent as text; all other fields are copied from args as they are.
            return GetReqHisQuoteMultiLine(args.ExchangeCode, args.WareCode, args.WareSort, args.ReqType, args.DataLen.ToString(), args.StartTime, args.EndTime);            
        }

        //分布请求参数
        private static ReqHisQuoteMultiLine GetReqHisQuoteFB(ReqViewHisArgs args)
        { 
            // Same fields as GetReqHisQuoteChart, except the type is fixed to the FB_B string.
            return GetReqHisQuoteMultiLine(args.ExchangeCode, args.WareCode, args.WareSort, EnumTypeToString.GetStringQuoteHistoryRequestType(QuoteHistoryRequestType.FB_B), args.DataLen.ToString(), args.StartTime, args.EndTime);
        }

        //分价请求参数
        private static ReqHisQuoteMultiLine GetReqHisQuoteFJ(ReqViewHisArgs args)
        {
            return GetReqHisQuoteMultiLine(args.ExchangeCode, args.WareCode, args.WareSort, EnumTypeToString.GetStringQuoteHistoryRequestType(QuoteHistoryRequestType.FJ_D), args.DataLen.ToString(), args.StartTime, args.EndTime);
        }

        /// <summary>
        /// Copies the seven values into a new ReqHisQuoteMultiLine with no checks, so null or empty
        /// strings are passed on unchanged.
        /// </summary>
        private static ReqHisQuoteMultiLine GetReqHisQuoteMultiLine(string ExchangeId, string GoodsCode, string Sort, string Type,
            string DataLen, string StartTime, string EndTime)
        {
            ReqHisQuoteMultiLine lineParam = new ReqHisQuoteMultiLine();
            lineParam.ExchangeId = ExchangeId;
            lineParam.GoodsCode = GoodsCode;
            lineParam.Sort = Sort;
            lineParam.Type = Type;
            lineParam.DataLen = DataLen;
            lineParam.StartTime = StartTime;
            lineParam.EndTime = EndTime;

            return lineParam;
        }

        /// <summary>
        /// 传进交易所代码，返回行情服务器的序号
        /// </summary>
        private static int GetServerIndex(string exchange, string sort)
        {
            // Stays 0 whenever the permission string has no match or the server text does not
            // parse.
            int serverIndex = 0;
            // A null or empty sort is treated as "0", so the check below is in effect only sort ==
            // "0".
            if (string.IsNullOrEmpty(sort))
                sort = "0";
            // The permission text is made of underscore-separated fields that are matched by plain
            // substring search.
            string premission = PremissionHelper.QuotePremission;           
            string signQuote = "";
            bool isBelongSort = false;
            if (string.IsNullOrEmpty(sort) || sort == "0")
            {
                signQuote = exchange + "_";
                isBelongSort = true;
            }
            else
            {
                signQuote = exchange + "_" + sort + "_";
            }

            int foundIndex = premission.IndexOf(signQuote);
            //如果找不到权限进行第二次找如sector.1也需要转换到958的行情服务器上去
            if (foundIndex < 0 && sort != "0") 
            {
                signQuote = exchange + "_";
                isBelongSort = true;
                foundIndex = premission.IndexOf(signQuote);
            }
            // Not in the permission string: no server.
            if (foundIndex < 0) return serverIndex;

            // Worked example with a permission string of "81_3_12_". For exchange "81" and sort
            // "3", signQuote is "81_3_" and is found at 0. The next "_" after index 5 is at 7, so
            // serverText = Substring(5, 2) = "12". For sort "0", signQuote is "81_". The scan skips to
            // the "_" at 4, then to the one at 7, and again gives "12".
            int endIndex = premission.IndexOf("_", foundIndex + 1);
            // With an exchange-only match the field right after the exchange is skipped, and the
            // server number is read from the next field.
            if (isBelongSort)
            {
                foundIndex = premission.IndexOf("_", foundIndex + signQuote.Length);
                endIndex = premission.IndexOf("_", foundIndex + 1);
            }
            else
            { 
                // For a sort-specific match the server number is the field that directly follows
                // "exchange_sort_".
                foundIndex = premission.IndexOf(signQuote);
                endIndex = premission.IndexOf("_", foundIndex + signQuote.Length);
            }

            string serverText = null;
            if (isBelongSort)
            {
                serverText = premission.Substring(foundIndex + 1, endIndex - foundIndex - 1);
            }
            else
            {
                serverText = premission.Substring(foundIndex + signQuote.Length, endIndex - foundIndex - signQuote.Length);
            }
            // If serverText does not parse, serverIndex stays 0. Callers treat 0 as "no server", and
            // RequestHisQuoteChart returns early on it.
            Int32.TryParse(serverText, out serverIndex);
            return serverIndex;
        }

        /// <summary>
        /// 请求自选股
        /// </summary>
        /// <param name="hisArgs">需要请求的自选股</param>
        public static void RequestMine(ReqViewHisArgs hisArgs)
        {
            // If the goods cannot be found, sort stays 0 and is still sent.
            QuoteGoods goods = QuoteCategoryManager.FindGoods(hisArgs.ExchangeCode, hisArgs.WareCode);
            int sort = 0;
            if (goods != null)
                sort = (int)goods.Sort;

            // One builder serves all three requests; each call builds its own data set.
            ConverPack builder = new ConverPack();
            //分时
            AppLink.RequestData((int)AppFunction.MineTimeShare, builder.BuildXmlDataSet(
                CreatePack.CreateRequestPack(PackType.RequestXXDL),
                ((int)AppFunction.MineTimeShare).ToString(), 
                hisArgs.ExchangeCode, 
                hisArgs.WareCode,
                hisArgs.StartTime,
                hisArgs.EndTime,
                sort.ToString()));

            //股票和外盘需要请求分笔数据
            if (hisArgs.ExchangeCode == "81" ||
                hisArgs.ExchangeCode == "17" ||
                hisArgs.ExchangeCode == "18")
            {
                // Only exchanges "81", "17" and "18" also get tick data and broker bid/ask
                // requests; every other exchange gets only the time-share request.
                AppLink.RequestData((int)AppFunction.MineTick,
                    builder.BuildXmlDataSet(
                    CreatePack.CreateRequestPack(PackType.RequestXXDL),
                    ((int)AppFunction.MineTick).ToString(),
                    hisArgs.ExchangeCode,
                    hisArgs.WareCode,
                    hisArgs.StartTime,
                    hisArgs.EndTime,
                    sort.ToString()));

                //请求经济人买卖盘请求
                AppLink.RequestData((int)AppFunction.MineMarketMakerInfo,
                    builder.BuildXmlDataSet(
                    CreatePack.CreateRequestPack(PackType.RequestXXDL),
                    ((int)AppFunction.MineMarketMakerInfo).ToString(),
                    hisArgs.ExchangeCode,
                    hisArgs.WareCode,
                    hisArgs.StartTime,
                    hisArgs.EndTime,
                    sort.ToString()));
            }
        }

        /// <summary>
        /// 请求条件选股指标内容
        /// </summary>
        /// <param name="time"></param>
        public static void RequestConditionIndex(string time)
        {
            // The factor list is requested as cacheable data with the given time. The option list
            // carries only its function code.
            ConverPack conv = new ConverPack();
            //请求请求selector列表
            AppLink.RequestData(
                (int)AppFunction.FactorList,
                conv.BuildXmlDataSet(
                CreatePack.CreateRequestPack(PackType.RequestCacheData),
                EnumTypeToString.GetStringAppFunctionCode(AppFunction.FactorList), time));

            //请求请求selector option列表
            AppLink.RequestData(
                (int)AppFunction.FactorOption,
                conv.BuildXmlDataSet(
                CreatePack.CreateRequestPack(PackType.RequestOnlyFunCode),
                EnumTypeToString.GetStringAppFunctionCode(AppFunction.FactorOption)));
        }

        /// <summary>
        /// The first table row is a header: its ID column becomes IsSort and its Compare column
        /// becomes Range. Only rows 1 and later become content rows. The table therefore needs
        /// columns named ID and Compare, and a table with a single row sends a condition with an
        /// empty content table.
        /// </summary>
        public static void RequestIndexContent(DataTable table)
        {
            if (table == null) return;
            if (table.Rows.Count == 0) return;

            XmlDataSet dataSet = null;
            XmlDataRow conditionRow = new XmlDataRow();

            conditionRow.Add(new XmlFieldValue("FuncCode", ((int)AppFunction.FactorData).ToString(), FieldValueType.String));
            DataRow firstRow = table.Rows[0];
            conditionRow.Add(new XmlFieldValue("IsSort", firstRow["ID"].ToString(), FieldValueType.Integer));
            conditionRow.Add(new XmlFieldValue("Range", firstRow["Compare"].ToString(), FieldValueType.Integer));
            dataSet = new XmlDataSet(conditionRow);
            
            // The content table gets a fresh GUID as its name on every call.
            XmlDataTable contentTable = new XmlDataTable(Guid.NewGuid().ToString());
            for (int rowIndex = 1; rowIndex < table.Rows.Count; rowIndex++)
            {
                DataRow selectorDataRow = table.Rows[rowIndex];
                XmlDataRow xmlDataRow = new XmlDataRow();
                // Every column of each row is sent under its column name and typed as Integer,
                // whatever the source column's data type is.
                for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
                {
                    xmlDataRow.Add(new XmlFieldValue(
                        table.Columns[colIndex].ColumnName,
                        FieldValueType.Integer,
                        selectorDataRow[colIndex].ToString()));
                }
                contentTable.Add(xmlDataRow);
            }

            dataSet.Add(contentTable);
            AppLink.RequestData(
                (int)AppFunction.FactorData,
                dataSet);
        }

        /// <summary>
        /// 请求指标数据清单 
        /// </summary>
        /// <param name="time"></param>
        public static void RequestDataDistillCatalog(string time)
        {
            // Same cacheable pattern as RequestConditionIndex: the function code plus the caller's
            // time.
            ConverPack conv = new ConverPack();
            AppLink.RequestData(
            (int)AppFunction.DataExtractorList,
            conv.BuildXmlDataSet(
                CreatePack.CreateRequestPack(PackType.RequestCacheData),
                EnumTypeToString.GetStringAppFunctionCode(AppFunction.DataExtractorList),
                time));
        }

        /// <summary>
        /// Unlike RequestIndexContent, every row here is content, including the first, and
        /// goodsList becomes Range. Nothing is sent if the rows are null or empty or if goodsList
        /// is empty.
        /// </summary>
        public static void RequestDistllContent(DataRow[] dtRows, string goodsList)
        {
            if (dtRows == null) return;
            if (string.IsNullOrEmpty(goodsList)) return;
            if (dtRows.Length < 1) return;

            XmlDataSet dataSet = null;
            XmlDataRow conditionRow = new XmlDataRow();

            conditionRow.Add(new XmlFieldValue("FuncCode", Convert.ToString((int)AppFunction.DataExtractorData), FieldValueType.String));
            conditionRow.Add(new XmlFieldValue("Range", goodsList, FieldValueType.Integer));
            dataSet = new XmlDataSet(conditionRow);

            XmlDataTable contentTable = new XmlDataTable(Guid.NewGuid().ToString());
            for (int i = 0; i < dtRows.Length; i++)
            {
                DataRow selectorDataRow = dtRows[i];
                XmlDataRow xmlDataRow = new XmlDataRow();
                // Column names come from each row's own Table, so rows from different tables may
                // carry different fields.
                for (int colIndex = 0; colIndex < selectorDataRow.Table.Columns.Count; colIndex++)
                {
                    xmlDataRow.Add(new XmlFieldValue(
                        selectorDataRow.Table.Columns[colIndex].ColumnName,
                        FieldValueType.Integer,
                        selectorDataRow[colIndex].ToString()));
                }
                contentTable.Add(xmlDataRow);
            }

            dataSet.Add(contentTable);
            AppLink.RequestData((int)AppFunction.DataExtractorData, dataSet);
        }

        /// <summary>
        /// 请求快讯
        /// </summary>
        /// <param name="goodsNews">请求新闻的品种</param>
        /// <param name="length">请求新闻的条数</param>
        /// <param name="newKind">新闻类别</param>
        public static void RequestGoodsNews(GoodsBase goodsNews, int length, NewsKind newKind)
        {
            // The cast requires goodsNews to be a QuoteGoods. goods is read only for Sort in the
            // non-VIP branch.
            QuoteGoods goods = (QuoteGoods)goodsNews;
            AppFunction func;
            ConverPack builder = new ConverPack();
            // VIP news goes out as a rolling-news request using the nominal news permission and
            // the goods Id, not its exchange and code.
            if (newKind == NewsKind.VipNews)
            {
                func = AppFunction.RollingNews;
                AppLink.RequestData((int)func, builder.BuildXmlDataSet(
                    CreatePack.CreateRequestPack(PackType.RequestNewsByRolling),
                    ((int)func).ToString(), 
                    PremissionHelper.NominalNewsPremission,
                    string.Empty,
                    length.ToString(),
                    goodsNews.Id
                    ));
                // A logging failure is swallowed, so it cannot stop the request that has already
                // been sent.
                try
                {
                    AddinConsole.FileLog.Write("请求会员金评" + goodsNews + ":" + length + "条");
                }
                catch { }
            }
            else
            {
                // NewsList is the default for every kind except Company and Finance.
                func = AppFunction.NewsList;
                if (newKind == NewsKind.Company)
                    func = AppFunction.CompanyNews;
                else if (newKind == NewsKind.Finance)
                    func = AppFunction.FinanceNews;

                AppLink.RequestData((int)func, builder.BuildXmlDataSet(
                    CreatePack.CreateRequestPack(PackType.RequestNews),
                    ((int)func).ToString(),
                    goodsNews.ExchangeCode,
                    goodsNews.GoodsCode,
                    length.ToString(),
                    ((int)goods.Sort).ToString()));
            }
            
        }

        /// <summary>
        /// 请求品种值数据
        /// </summary>
        /// <param name="goods"></param>
        public static void RequestGoodsValueData(QuoteGoods goods)
        {
            // One row carries the function code, exchange and goods code; the result arrives under
            // ExchangeClassPrice.
            AppLink.RequestData(
                (int)AppFunction.ExchangeClassPrice,
                new XmlDataSet(NetLinkerFunction.BuildXmlDataRow(
                RequestItemsType.RequestByExchangeSecCode,
                ((int)AppFunction.ExchangeClassPrice).ToString(),
                goods.ExchangeCode,
                goods.GoodsCode)));

            AddinConsole.FileLog.Write("请求" + goods + "价值数据");
        }

        /// <summary>
        /// 请求港股经纪人库存.
        /// </summary>
        /// <param name="goods"></param>
        public static void RequestHKBroker(QuoteGoods goods)
        {
            ConverPack conv = new ConverPack();
            QuoteCategory cate = goods.Category;
            // Only the five Hong Kong categories send anything; HsiJkForward and all other
            // categories do nothing.
            switch (cate)
            {
                case QuoteCategory.HsiGoods:
                case QuoteCategory.HsiIndex:
                case QuoteCategory.HscGoods:
                case QuoteCategory.HscIndex:
                case QuoteCategory.EqHkGoods:
                    // The sort is passed as its integer text, so a goods sort of 0 takes
                    // GetServerIndex's exchange-only path.
                    int serverId = GetServerIndex(goods.ExchangeCode, ((int)goods.Sort).ToString());
                    if (netlinkerList.ContainsKey(serverId))
                    {
                        AddinConsole.FileLog.Write("请求港股经纪人:" + goods);
                        QuoteLinker link = netlinkerList[serverId];
                        // The tick request is sent straight to the quote linker with the fixed
                        // argument "t", not through AppLink.
                        link.RequestQuoteData(ReqHisQuote.ReqHisQuoteTik, conv.BuildRow(
                            CreatePack.CreateRequestPack(PackType.RequestHisQuoteTick),
                            goods.ExchangeCode,
                            goods.GoodsCode,
                            "t"));
                        AddinConsole.FileLog.Write("请求" + goods + "经纪人");
                    }
                    break;
                case QuoteCategory.HsiJkForward:
                default:
                    break;
            }
        }

        /// <summary>
        /// 组合历史行情排行请求条件,可多个条件组合一起请求
        /// </summary>
        public static int RequestQuoteSort(List<GoodsSortInfo> lstArgs)
        {
            // Returns 0 without sending when there is no condition or when there is more than one.
            if (lstArgs == null || lstArgs.Count == 0)
                return 0;
            if (lstArgs.Count > 1)//为了以防万一,超出1个多个条件请求以后可能会需要过滤
                return 0;
            // The result is the number of servers the group ranking was sent to.
            return RequestHistorySortGroup(GetRequestSortGroup(lstArgs[0], false));       
        }

        /// <summary>
        /// 按照分组方式请求历史行情排行
        /// </summary>
        private static int RequestHistorySortGroup(ReqHisQuoteSort[] reqHisQuoteSort)
        {
            // Rows are grouped by server index, so the count returned below is the number of
            // distinct servers, not the number of items.
            Dictionary<int, XmlDataTable> requestList = new Dictionary<int, XmlDataTable>();
            foreach (ReqHisQuoteSort sortItem in reqHisQuoteSort)
            {
                //获取服务器编号
                int serverId = GetServerIndex(sortItem.ExchangeId, sortItem.Sort);
                //组合数据
                AddAndSendRequest(serverId, RequestHisQuoteSortToRow(sortItem), ReqHisQuote.ReqHisQuoteSort, requestList);
            }

            foreach (KeyValuePair<int, XmlDataTable> kvp in requestList)
            {
                RequestHisQuote(ReqHisQuote.ReqHisQuoteSort, kvp.Value, kvp.Key);
            }
            return requestList.Count;
        }

        private static XmlDataRow RequestHisQuoteSortToRow(ReqHisQuoteSort data)
        {
            // Only Column1 to Column3 go into the row, even though ComboRequestSort can fill up to
            // ten columns.
            ConverPack builder = new ConverPack();
            return builder.BuildRow(
                CreatePack.CreateRequestPack(PackType.RequestHisQuoteSortGoodsGroup),
                data.ExchangeId,
                data.Sort,
                data.SortType,
                data.Column1,
                data.Column2,
                data.Column3);
        }

        /// <summary>
        /// 请求公告
        /// </summary>
        /// <param name="userGroupId">用户组ID</param>
        /// <param name="dt">公告发布的最后一条时间</param>
        public static void RequestNotice(string userGroupId, DateTime dt)
        {
            // An empty or null userGroupId falls back to PremissionHelper.UserGroupCode.
            ConverPack conv = new ConverPack();
            AppFunction appFunc = AppFunction.NoticePublishRequest;
            //请求公告 
            AppLink.RequestData((int)appFunc, conv.BuildXmlDataSet(
                CreatePack.CreateRequestPack(PackType.RequestNotice),
                ((int)appFunc).ToString(),
                string.IsNullOrEmpty(userGroupId) ? PremissionHelper.UserGroupCode : userGroupId,
                dt), PrimaryFunction.Notice);
            // The log line is inside try/catch so a logging failure is ignored after the notice
            // request is sent.
            try
            {
                AddinConsole.FileLog.Write("请求公告：" + dt.ToString("yyyy-MM-dd HH:mm"));
            }
            catch { }
        }

        #region 排行辅助方法

        /// <summary>
        /// 根据转入的参数组合为代码排行请求
        /// </summary>
        private static ReqHisQuoteSort[] GetRequestSortCode(List<GoodsSortInfo> lstArgs)
        {
            // lstArgs must not be empty, because lstArgs[0] is read before the loop.
            List<ReqHisQuoteSort> ret = new List<ReqHisQuoteSort>();
            // The price columns of the first entry are applied to every entry in the list.
            string[] needs1 = lstArgs[0].NeedDataColumn.Split(',');//分组排行的价格字段只是用第一组
            char func = '8';//代码排行

            for (int i = 0; i < lstArgs.Count; i++)
            {
                ret.Add(ComboRequestSort(lstArgs[i].ExchangeCode, lstArgs[i].GoodsSort, lstArgs[i].GoodsCode, func, needs1));
            }
            return ret.ToArray();
        }
        //按行情服务器的最后路由参数拼出需要发送的请求数据
        //按交易所请求板块或者分组排行
        private static ReqHisQuoteSort[] GetRequestSortGroup(GoodsSortInfo goodsSortInfo, bool multi)
        {
            // Builds one item for each non-empty exchange and sort pair. For ExchangeCode "81,17"
            // and GoodsSort "1,2" it yields four items: 81/1, 81/2, 17/1 and 17/2. All four share
            // the same needs and the goods code is empty.
            string[] exchanges = goodsSortInfo.ExchangeCode.Split(',');
            string[] sorts = goodsSortInfo.GoodsSort.Split(',');
            string[] needs = goodsSortInfo.NeedDataColumn.Split(',');//各有各的多列价格
            char func = '7';//分组排行
            List<ReqHisQuoteSort> ret = new List<ReqHisQuoteSort>();
            for (int i = 0; i < exchanges.Length; i++)
            {
                if (string.IsNullOrEmpty(exchanges[i])) continue;
                for (int j = 0; j < sorts.Length; j++)
                {
                    if (sorts[j] == "") continue;
                    ret.Add(ComboRequestSort(exchanges[i], sorts[j], string.Empty, func, needs));//对不同行情服务器发送不同的数据
                }
            }
            return ret.ToArray();
        }
        /// <summary>
        /// 根据排行参数组合多列排行查询,并作为历史行情数据发送请求
        /// needs 指定需要访问的所有字段集合
        /// </summary>
        private static ReqHisQuoteSort ComboRequestSort(string exchange, string sort,string goodsCode, char func, string[] needs)
        {
            // Field positions are kept: an empty needs[1] leaves Column2 unset, but needs[2] still
            // goes to Column3. Entries past the tenth are ignored.
            ReqHisQuoteSort sortItem = new ReqHisQuoteSort();
            sortItem.ExchangeId = exchange;
            sortItem.Sort = sort;
            sortItem.SortType = func.ToString();
            sortItem.GoodsCode = goodsCode;
            if (needs.Length > 0 && !string.IsNullOrEmpty(needs[0])) sortItem.Column1 = needs[0];
            if (needs.Length > 1 && !string.IsNullOrEmpty(needs[1])) sortItem.Column2 = needs[1];
            if (needs.Length > 2 && !string.IsNullOrEmpty(needs[2])) sortItem.Column3 = needs[2];
            if (needs.Length > 3 && !string.IsNullOrEmpty(needs[3])) sortItem.Column4 = needs[3];
            if (needs.Length > 4 && !string.IsNullOrEmpty(needs[4])) sortItem.Column5 = needs[4];
            if (needs.Length > 5 && !string.IsNullOrEmpty(needs[5])) sortItem.Column6 = needs[5];
            if (needs.Length > 6 && !string.IsNullOrEmpty(needs[6])) sortItem.Column7 = needs[6];
            if (needs.Length > 7 && !string.IsNullOrEmpty(needs[7])) sortItem.Column8 = needs[7];
            if (needs.Length > 8 && !string.IsNullOrEmpty(needs[8])) sortItem.Column9 = needs[8];
            if (needs.Length > 9 && !string.IsNullOrEmpty(needs[9])) sortItem.Column10 = needs[9];
            return sortItem;
        }
        #endregion

        /// <summary>
        /// Sends a rolling-news request under the rolling-news permission. DateTime.MinValue means
        /// no start time and is sent as an empty string; any other value is formatted as
        /// "yyyy-MM-dd HH:mm:ss".
        /// </summary>
        public static void RequestRollingNews(DateTime lastResponse, int length)
        {
            AppFunction appFunc = AppFunction.RollingNews;
            ConverPack conv = new ConverPack();
            AppLink.RequestData((int)appFunc, conv.BuildXmlDataSet(
                CreatePack.CreateRequestPack(PackType.RequestNewsByRolling),
                ((int)appFunc).ToString(),
                PremissionHelper.RollingNewsPremission,
                lastResponse == DateTime.MinValue ? "" : lastResponse.ToString("yyyy-MM-dd HH:mm:ss"),
                length.ToString(),
                string.Empty
                ));
            AddinConsole.FileLog.Write("请求滚动新闻" + lastResponse + ":" + length + "条");
        }

        /// <summary>
        /// Each call replaces the shared _Proxy with a new ProxyLink built from the given settings.
        /// The protocol enum is stored as its integer value.
        /// </summary>
        public static void AppProxy(ProxyServerInfo proxyServerInfo)
        {
            _Proxy = new ProxyLink();
            _Proxy.ProxyMode = (int)proxyServerInfo.Protocol;
            _Proxy.ProxyIp = proxyServerInfo.Address;
            _Proxy.ProxyPort = proxyServerInfo.Port;
            _Proxy.ProxyName = proxyServerInfo.UserName;
            _Proxy.ProxyPwd = proxyServerInfo.Password;
        }

        /// <summary>
        /// 请求品种的权证列表
        /// </summary>
        /// <param name="goods"></param>
        public static void RequestWarrantData(QuoteGoods goods)
        {
            // The function code, exchange and single goods code are sent as the three fields of a
            // warrant-list request.
            ConverPack conv = new ConverPack();
            AppLink.RequestData(
                (int)AppFunction.WarrantList,
                conv.BuildXmlDataSet(
                    CreatePack.CreateRequestPack(PackType.RequestByExchangeWrtCodes),
                    ((int)AppFunction.WarrantList).ToString(),//FuncCode
                    goods.ExchangeCode,//Exchange
                    goods.GoodsCode));//GoodsCode
            AddinConsole.FileLog.Write("请求权证数据" + goods);
        }
        /// <summary>
        /// 请求品种权证列表
        /// </summary>
        /// <param name="exchange">交易所</param>
        /// <param name="goodsCodes">品种列表</param>
        public static void RequestWarrantData(string exchange, string goodsCodes)
        {
            // Same request as the overload above, but goodsCodes is passed through as raw text, so
            // a caller can list several goods in one request.
            ConverPack conv = new ConverPack();
            AppLink.RequestData(
                (int)AppFunction.WarrantList,
                conv.BuildXmlDataSet(
                    CreatePack.CreateRequestPack(PackType.RequestByExchangeWrtCodes),
                    ((int)AppFunction.WarrantList).ToString(),//FuncCode
                    exchange,
                    goodsCodes));
            AddinConsole.FileLog.Write("请求权证数据" + exchange + " " + goodsCodes);
        }

        public static string GetExpressionByServerType(ServerType sertype)
        {
            string ret = "";
            // type is the integer text of an enum value, so it is never empty and the check below
            // always passes.
            string type = Convert.ToString((int)sertype);
            string premission = PremissionHelper.QuotePremission;
            StringBuilder builder = new StringBuilder();
            if (!string.IsNullOrEmpty(type))
            {
                //selector.1_0_;hsi.1_0;1000000005.1_81_    这里处理其中的一条选择器的权限
                string[] premessionArray = premission.Split(',');
                foreach (string tmpServer in premessionArray)
                {
                    if (tmpServer.Contains(type))
                    {
                        string[] tmpServerArray = tmpServer.Split('_');
                        // An entry counts only if it has more than four underscore parts and its
                        // last part is "1". Its first two parts become the exchange and sort of a
                        // filter clause.
                        if (tmpServerArray.Length > 4 && tmpServerArray[tmpServerArray.Length - 1].Equals("1"))
                        { 
                            builder.Append(string.Format("Exchange='{0}' And Sort='{1}'", tmpServerArray[0], tmpServerArray[1]));
                            builder.Append(" OR ");
                        }
                    }
                }
            }
            // The builder ends in " OR ". Removing two characters starting three from the end
            // drops the "OR", so one clause gives "Exchange='81' And Sort='1'" followed by two
            // spaces. If nothing matched, the result is an empty string.
            if (builder.Length > 0)
                ret = builder.ToString().Remove(builder.ToString().Length - 3, 2);
            return ret;
        }
    }
}
