/*
 * Decodes broker replies for notices, warrants, extra quote fields, factor lists and contents,
 * category index contents, rights-adjustment data, information mines and news. Each handler turns
 * the incoming datagram into an XML string with MessageDataResolver.FromDatagram, then into an
 * XmlDataSet, and reads the dataset's primary fields and usually only its first table. Most
 * handlers pass their result to the shared static Response event, tagged ServerType.Broker with
 * the request's function code. The rights-adjustment and mine handlers instead feed rows to
 * QuoteChartManager and call ChartRefresh once after the loop. Numeric text that does not parse
 * becomes 0, and several handlers catch exceptions and write the raw XML to AddinConsole.FileLog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

using System.Data;
using System.Xml;

using Zalrilia.Apis.Data;
using Zalrilia.Apis.Communication;
using Zalrilia.Messages;
using Zalrilia.Apis.Data.CommResponse;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.CommonControl.Quote;
using Zalrilia.Diagnostics;

namespace Zalrilia.Apis.CommBiz
{
    /// <summary>
    /// 连接器管理
    /// </summary>
    public static partial class LinkerManager
    {
        /// <summary>
        /// 公告数据解析
        /// </summary>
        /// <param name="e"></param>
        private static void ResponseNoticeData(Communication.ResponseEventArgs e)
        {
            // The same three-step decode runs here: datagram to XML text, XML to XmlDataSet, then
            // XmlDataSet to an ADO.NET DataSet so the rows can be read through DataRow column
            // indexers.
            string msgXML = MessageDataResolver.FromDatagram(e.Datagram);
            Zalrilia.Messages.XmlDataSet xmlDataSet = MessageDataResolver.ToXmlDataSet(msgXML);
            DataSet ds = XmlDataSet.ToDataSet(xmlDataSet);
            // A null DataSet means nothing could be decoded, and no event is raised.
            if (ds != null)
            {
                // Only the first table is read. When it has no rows the handler returns without
                // raising anything, so listeners never get a notice list for an empty reply.
                if (ds.Tables.Count >= 1
                    && ds.Tables[0] != null
                    && ds.Tables[0].Rows.Count >= 1)
                {
                    int rsCount = ds.Tables[0].Rows.Count;
                    List<Notice> notices = new List<Notice>();
                    Notice notice = null;
                    DataRow dr = null;
                    for (int i = 0; i < rsCount; i++)
                    {
                        // Each row becomes a new Notice. The fields are read by column name, so
                        // the first table must have id, NoticeTitle, NoticeContent, PublisherDate
                        // and mdate columns.
                        dr = ds.Tables[0].Rows[i];
                        notice = new Notice();
                        notice.ID = dr["id"].ToString();
                        notice.Title = dr["NoticeTitle"].ToString();
                        notice.Content = dr["NoticeContent"].ToString();
                        notice.PublisherDate = DateTimeHelper.Parse(dr["PublisherDate"]);
                        notice.MDate = DateTimeHelper.Parse(dr["mdate"]);

                        // A notice is kept only if it has a non-empty title and content and a
                        // publisher date other than DateTime.MinValue. Other rows are dropped
                        // without any log entry.
                        if (!string.IsNullOrEmpty(notice.Title) && !string.IsNullOrEmpty(notice.Content) && notice.PublisherDate != DateTime.MinValue)
                        {
                            notices.Add(notice);
                        }
                    }
                    // One event carries the whole filtered list. That list may be empty when every
                    // row failed the check above.
                    if (Response != null)
                    {
                        Response(null, new ResponseEventArgs(Data.ServerType.Broker, e.FunctionCode, notices));
                    }
                }
            }
        }
        /// <summary>
        /// 权证数据解析
        /// </summary>
        /// <param name="e"></param>
        private static void ResponseWarrantData(Communication.ResponseEventArgs e)
        {
            string msgXML = MessageDataResolver.FromDatagram(e.Datagram);
            Zalrilia.Messages.XmlDataSet xmlDataSet = MessageDataResolver.ToXmlDataSet(msgXML);
            DataSet ds = XmlDataSet.ToDataSet(xmlDataSet);
            if (ds != null)
            {
                if (ds.Tables.Count >= 1
                    && ds.Tables[0] != null
                    && ds.Tables[0].Rows.Count >= 1)
                {
                    string exchange = "";
                    string stockCode = "";
                    int rsCount = ds.Tables[0].Rows.Count;
                    // Unlike the notice handler, this loop raises a separate event for each
                    // warrant row instead of one for the whole table.
                    for (int i = 0; i < rsCount; i++)
                    {
                        DataRow dr = ds.Tables[0].Rows[i];
                        exchange = dr["Exchange"].ToString();
                        stockCode = dr["WrtCode"].ToString();

                        // The response object is keyed by the row's Exchange and WrtCode. Every
                        // other property is filled from its own column below.
                        WarrantResponseData data = new WarrantResponseData(exchange, stockCode);
                        decimal temp = 0;
                        // A DBNull cell is not null, so the block still runs. Its ToString is
                        // empty, TryParse fails, and the property is set to 0.
                        if (dr["ImplVlt"] != null)
                        {
                            // Text that does not parse gives 0. For example "0.35" gives 0.35 and
                            // "N/A" gives 0.
                            if (!decimal.TryParse(dr["ImplVlt"].ToString(), out temp))
                                temp = 0;
                            data.ImpliedVolatility = temp;
                        }
                        if (dr["EntRatio"] != null)
                        {
                            if (!decimal.TryParse(dr["EntRatio"].ToString(), out temp))
                                temp = 0;
                            data.EntitlementRatio = temp;
                        }
                        if (dr["Strike"] != null)
                        {
                            if (!decimal.TryParse(dr["Strike"].ToString(), out temp))
                                temp = 0;
                            data.ExercisePrice = temp;
                        }
                        if (dr["MktTot"] != null)
                        {
                            if (!decimal.TryParse(dr["MktTot"].ToString(), out temp))
                                temp = 0;
                            data.OutRate = temp;
                        }
                        if (dr["Tot"] != null)
                        {
                            if (!decimal.TryParse(dr["Tot"].ToString(), out temp))
                                temp = 0;
                            // The explicit decimal-to-long cast drops the fraction, so 1234.9
                            // becomes 1234. A value outside the long range throws
                            // OverflowException.
                            data.TotalQuantity = (long)temp;
                        }
                        if (dr["CallPrice"] != null)
                        {
                            if (!decimal.TryParse(dr["CallPrice"].ToString(), out temp))
                                temp = 0;
                            data.CallPrice = temp;
                        }
                        if (dr["mktno"] != null)
                        {
                            if (!decimal.TryParse(dr["mktno"].ToString(), out temp))
                                temp = 0;
                            // The casts to int drop the fraction the same way, so 1500.7 becomes
                            // 1500. A value beyond the int range throws OverflowException.
                            data.OutstandingQuantity = (int)temp;
                        }
                        if (dr["btno"] != null)
                        {
                            if (!decimal.TryParse(dr["btno"].ToString(), out temp))
                                temp = 0;
                            data.OutBidVolume = (int)temp;
                        }
                        if (dr["btavg"] != null)
                        {
                            if (!decimal.TryParse(dr["btavg"].ToString(), out temp))
                                temp = 0;
                            data.OutBidAverage = temp;
                        }
                        if (dr["sdno"] != null)
                        {
                            if (!decimal.TryParse(dr["sdno"].ToString(), out temp))
                                temp = 0;
                            data.OutAskVolume = (int)temp;
                        }
                        if (dr["sdavg"] != null)
                        {
                            if (!decimal.TryParse(dr["sdavg"].ToString(), out temp))
                                temp = 0;
                            data.OutAskAverage = temp;
                        }
                        if (dr["lasttdate"] != null)
                        {
                            DateTime time = DateTime.MinValue;
                            // A date that does not parse leaves LastTradeDate at
                            // DateTime.MinValue.
                            if (!Zalrilia.Apis.CommonControl.DateTimeHelper.TryParse(dr["lasttdate"], out time))
                                time = DateTime.MinValue;
                            data.LastTradeDate = time;
                        }
                        if (dr["days"] != null)
                        {
                            if (!decimal.TryParse(dr["days"].ToString(), out temp))
                                temp = 0;
                            data.MaturityDays = (int)temp;
                        }
                        // The event is raised inside the row loop, once for each warrant row.
                        if (Response != null)
                        {
                            Response(null, new ResponseEventArgs(Data.ServerType.Broker, e.FunctionCode, data));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 附加信息数据解析
        /// </summary>
        /// <param name="e"></param>
        private static void ResponseAdditionalQuoteData(Communication.ResponseEventArgs e)
        {
            string msgXML = MessageDataResolver.FromDatagram(e.Datagram);
            Zalrilia.Messages.XmlDataSet xmlDataSet = MessageDataResolver.ToXmlDataSet(msgXML);
            // Without a dataset there is no exchange or code to key the response, so the handler
            // returns.
            if (xmlDataSet == null) return;
            // A missing Exchange or StockCode primary field gives an empty string rather than an
            // exception.
            string exchange = xmlDataSet.Primary.Contains("Exchange") ? xmlDataSet.Primary["Exchange"].Value.ToString() : "";
            string stockCode = xmlDataSet.Primary.Contains("StockCode") ? xmlDataSet.Primary["StockCode"].Value.ToString() : "";

            ExtendInfoResponseData data = new ExtendInfoResponseData(exchange, stockCode);
            // With no tables, or no row in the first, no event is raised at all, even though the
            // data object has already been built.
            if (xmlDataSet.Count > 0 && xmlDataSet[0].Count > 0)
            {
                // Only the first row of the first table is read. Any further rows are ignored.
                Zalrilia.Messages.XmlDataRow dr = xmlDataSet[0][0];
                decimal temp = 0;
                // Each field is checked with Contains first. A missing field leaves the property
                // at its default, while a present field that is not numeric sets it to 0.
                if (dr.Contains("High52"))
                {
                    if (!decimal.TryParse(dr["High52"].Value.ToString(), out temp))
                        temp = 0;
                    data.YearHigh = temp;
                }
                if (dr.Contains("Low52"))
                {
                    if (!decimal.TryParse(dr["Low52"].Value.ToString(), out temp))
                        temp = 0;
                    data.YearLow = temp;
                }
                if (dr.Contains("TraVolMin"))
                {
                    if (!decimal.TryParse(dr["TraVolMin"].Value.ToString(), out temp))
                        temp = 0;
                    data.AvpmPer5Day = temp;
                }
                if (dr.Contains("MktVal"))
                {
                    if (!decimal.TryParse(dr["MktVal"].Value.ToString(), out temp))
                        temp = 0;
                    data.MarketValue = temp;
                }
                if (Response != null)
                {
                    Response(null, new ResponseEventArgs(Data.ServerType.Broker, e.FunctionCode, data));
                }
            }
        }
        /// <summary>
        /// 指标内容数据解析
        /// </summary>
        /// <param name="e"></param>
        private static void ResponseFactorContent(Communication.ResponseEventArgs e)
        {
            string msgXML = MessageDataResolver.FromDatagram(e.Datagram);
            Zalrilia.Messages.XmlDataSet xmlDataSet = MessageDataResolver.ToXmlDataSet(msgXML);
            // The try covers all parsing. A missing primary field, a non-numeric RsCount, or fewer
            // tables than RsCount ends in the catch below, which logs and raises no event.
            try
            {
                if ((xmlDataSet == null) ||
                    (xmlDataSet.Count <= 0))
                {
                    return;
                }
                // RsCount gives the number of tables read below, starting from table 0.
                int rsCount = int.Parse(xmlDataSet.Primary["RsCount"].Value.ToString());
                // AllCount and Exchange are read only to fill the first row of the table.
                string sid = xmlDataSet.Primary["AllCount"].Value.ToString();
                string exchange = xmlDataSet.Primary["Exchange"].Value.ToString();
                DataTable contentTable = new DataTable("ContentList");
                contentTable.Columns.AddRange(new DataColumn[] { new DataColumn("ID"), new DataColumn("StockCode"), new DataColumn("Value"), new DataColumn("Date") });
                // This first row puts AllCount in the ID column and Exchange in the StockCode
                // column. It gives only three values for four columns, so Date keeps its default.
                contentTable.Rows.Add(new object[] { sid, exchange, "" });
                for (int i = 0; i < rsCount; i++)
                {
                    // 记录
                    Zalrilia.Messages.XmlDataTable xRs = xmlDataSet[i];
                    // Row 0 of each table carries only the date shared by that table. The stock
                    // rows begin at index 1, which is why the inner loop starts there.
                    string date = xRs[0]["Date"].Value.ToString();
                    // Sub-ids are 1-based table positions. For example, if table 0 holds a date
                    // row D and rows (A, 5) and (B, 7), the output gets ("1", A, 5, D) and ("1",
                    // B, 7, D).
                    string subId = (i + 1).ToString();

                    for (int j = 1; j < xRs.Count; j++)
                    {
                        string stockCode = xRs[j]["StockCode"].Value.ToString();
                        string value = xRs[j]["Value"].Value.ToString();

                        contentTable.Rows.Add(new object[] { subId, stockCode, value, date });
                    }
                }
                // The table is raised as one event: the header row first, then the stock rows in
                // table order.
                Response(null, new ResponseEventArgs(Data.ServerType.Broker, e.FunctionCode, contentTable));
            }
            catch (Exception)
            {
                // The whole raw XML is logged so the reply that failed to parse can be inspected.
                AddinConsole.FileLog.Write("指标内容回应解析出错:" + msgXML);
            }
        }
        /// <summary>
        /// 指标信息列表
        /// </summary>
        /// <param name="e"></param>
        private static void ResponseFactorOption(Communication.ResponseEventArgs e)
        {
            string msgXML = MessageDataResolver.FromDatagram(e.Datagram);
            Zalrilia.Messages.XmlDataSet xmlDataSet = MessageDataResolver.ToXmlDataSet(msgXML);
            try
            {
                if ((xmlDataSet == null) ||
                    (xmlDataSet.Count <= 0))
                {
                    return;
                }
                // The reply's first table is turned into an XmlDocument shaped as
                // configuration/Translation/Row/Code, and that document is what gets raised.
                XmlDocument xDoc = new XmlDocument();
                //添加XML声明
                XmlNode xnode = xDoc.CreateXmlDeclaration("1.0", "utf-8", null);

                //添加一个节点
                xDoc.AppendChild(xnode);
                XmlNode root = xDoc.CreateElement("configuration");
                xDoc.AppendChild(root);
                XmlNode xNode_Translation = xDoc.CreateElement("Translation");
                root.AppendChild(xNode_Translation);
                // Row IDs are 1-based and follow the order of rows in the first table.
                int i = 1;
                foreach (Zalrilia.Messages.XmlDataRow dr in xmlDataSet[0])
                {
                    XmlNode xNode_Row = xDoc.CreateElement("Row");
                    xNode_Translation.AppendChild(xNode_Row);
                    XmlAttribute attr = xDoc.CreateAttribute("ID");
                    attr.Value = (i++).ToString();
                    xNode_Row.Attributes.Append(attr);
                    // Each field of the row becomes one Code element whose text is the field key,
                    // a space, and the value after passing through GetUnicodeString.
                    foreach (Zalrilia.Messages.XmlFieldValue field in dr)
                    {
                        XmlNode xNode_F = xDoc.CreateElement("Code");
                        xNode_F.InnerText = field.Key + " " + GetUnicodeString(field.Value.ToString());
                        xNode_Row.AppendChild(xNode_F);
                    }
                }
                // The event is raised only after the whole document is built. An exception midway
                // goes to the catch, which logs and raises nothing.
                Response(null, new ResponseEventArgs(Data.ServerType.Broker, e.FunctionCode, xDoc));
            }
            catch (Exception)
            {
                AddinConsole.FileLog.Write("指标列表解析出错:" + msgXML);
            }
        }

        /// <summary>   
        /// 将 GB2312 编码字符串转换为 Unicode 编码字符串   
        /// </summary>   
        /// <param name="strGB2312"></param>   
        /// <returns></returns>   
        private static string GetUnicodeString(string strGB2312)
        {
            // The string is encoded to bytes with code page 936, and those bytes are converted
            // from 936 to UTF-16 and decoded, so its GBK text comes back as it was whatever the
            // machine's default code page.
            return System.Text.Encoding.Unicode.GetString(System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding(936), System.Text.Encoding.GetEncoding("Unicode"),
              System.Text.Encoding.GetEncoding(936).GetBytes(strGB2312)));
        }

        /// <summary>
        /// 分类指数内容数据解析
        /// </summary>
        /// <param name="e"></param>
        private static void ResponseDistllContent(Communication.ResponseEventArgs e)
        {
            string msgXML = MessageDataResolver.FromDatagram(e.Datagram);
            Zalrilia.Messages.XmlDataSet xmlDataSet = MessageDataResolver.ToXmlDataSet(msgXML);
            // A null dataset returns before the table is built. An empty dataset returns after it
            // is built; in both cases no event is raised.
            if (xmlDataSet == null) return;

            DataTable contentTable = new DataTable("ContentList");
            contentTable.Columns.AddRange(new DataColumn[] { new DataColumn("PID"), new DataColumn("StockCode"), new DataColumn("Value") });
            // The composite key PID plus StockCode lets Rows.Find below detect pairs that are
            // already present.
            contentTable.PrimaryKey = new DataColumn[] { 
                contentTable.Columns["PID"], contentTable.Columns["StockCode"] };
            string pid = "";
            string stockCode = "";
            string value = "";
            if (xmlDataSet.Count <= 0) return;

            // Only the first table is read, one indicator value per row.
            foreach (Zalrilia.Messages.XmlDataRow row in xmlDataSet[0]) //循环指标
            {
                // A row missing any of PID, StockCode or Value is skipped without a log entry.
                if (row.Contains("PID") && row.Contains("StockCode") && row.Contains("Value"))
                {
                    pid = row["PID"].Value.ToString();
                    stockCode = row["StockCode"].Value.ToString();
                    value = row["Value"].Value.ToString();
                    // Duplicates keep the first value. For example, rows (P1, A, 5) and (P1, A, 7)
                    // leave only (P1, A, 5) in the table.
                    DataRow dr = contentTable.Rows.Find(new object[] { pid, stockCode });
                    if (dr == null)
                    {
                        contentTable.Rows.Add(new object[] { pid, stockCode, (value) });
                    }
                }
            }
            {
                // The table is raised even if no row passed the checks, as long as the dataset had
                // at least one table.
                Response(null, new ResponseEventArgs(Data.ServerType.Broker, e.FunctionCode, contentTable));
            }
        }

        /// <summary>
        /// 解析复权数据
        /// </summary>
        /// <param name="e"></param>
        private static void ResponseMineReright(Communication.ResponseEventArgs e)
        {
            string msgXML = MessageDataResolver.FromDatagram(e.Datagram);
            Zalrilia.Messages.XmlDataSet xmlDataSet = MessageDataResolver.ToXmlDataSet(msgXML);
            if (xmlDataSet == null) return;
            // Both Exchange and SecCode must be present and non-empty, because every adjustment
            // entry is tied to that security. Otherwise the raw XML is logged and nothing is
            // added.
            if (!xmlDataSet.Primary.Contains("Exchange") || !xmlDataSet.Primary.Contains("SecCode"))
            {
                AddinConsole.FileLog.Write("复权数据解析出错:" + msgXML);
                return;
            }
            string exchange = xmlDataSet.Primary["Exchange"].Value.ToString();
            string secCode = xmlDataSet.Primary["SecCode"].Value.ToString();
            if (string.IsNullOrEmpty(exchange) || string.IsNullOrEmpty(secCode))
            {
                AddinConsole.FileLog.Write("复权数据解析出错(交易所或分类代码为空)：" + msgXML);
                return;
            }
            // With no tables, nothing is added and the chart is not refreshed.
            if (xmlDataSet.Count > 0)
            {
                //复权日期
                string infoDate = "";
                //每10股分红（股）
                double bonusPShare = 0;
                //每10股送股（股）
                double allotPShare = 0;
                //每10股转增（股）
                double subdiPShare = 0;
                //每10股增发（股）
                double consoPShare = 0;
                //每10股派息（元）
                double cashPShare1 = 0;
                //每10股配股（元）
                double scashPShare1 = 0;
                //配股价（元）
                double allotPrice = 0;
                //转增股本
                double trunPShare = 0;

                DateTime outTime = new DateTime();
                foreach (Zalrilia.Messages.XmlDataRow row in xmlDataSet[0])
                {
                    // The try is per row, so one bad row is logged and the loop goes on with the
                    // next one.
                    try
                    {
                        // A row whose date is empty (read as MinValue) or does not parse is
                        // skipped. The date is passed on as a 14-digit yyyyMMddHHmmss string.
                        if (!DateTimeHelper.TryParse((row["InfoDate"].Value), out outTime) || outTime == DateTime.MinValue)
                            continue;
                        infoDate = (outTime).ToString("yyyyMMddHHmmss");
                        // TryParse sets its out value to 0 when parsing fails, so a bad field
                        // gives 0 for this row. It does not reuse the value from the previous row,
                        // even though the variables are declared outside the loop.
                        double.TryParse(row["BonusPShare"].Value.ToString(), out bonusPShare);
                        double.TryParse(row["AllotPShare"].Value.ToString(), out allotPShare);
                        double.TryParse(row["SubdiPShare"].Value.ToString(), out subdiPShare);
                        double.TryParse(row["ConsoPShare"].Value.ToString(), out consoPShare);
                        double.TryParse(row["CashPShare1"].Value.ToString(), out cashPShare1);
                        double.TryParse(row["ScashPShare1"].Value.ToString(), out scashPShare1);
                        double.TryParse(row["AllotPrice"].Value.ToString(), out allotPrice);
                        double.TryParse(row["TrunPShare"].Value.ToString(), out trunPShare);
                        // Each valid row adds one entry for the security named in the primary
                        // fields.
                        QuoteChartManager.AddFQInfo(infoDate, bonusPShare, allotPShare, subdiPShare, consoPShare, cashPShare1, scashPShare1, allotPrice, trunPShare, exchange, secCode);
                    }
                    catch
                    {
                        AddinConsole.FileLog.Write("复权数据解析有错漏！");
                    }
                }
                // The chart is refreshed once after all rows, not once per row.
                QuoteChartManager.ChartRefresh();
            }
        }

        /// <summary>
        /// 解析信息地雷
        /// </summary>
        /// <param name="e"></param>
        private static void ResponseMine(Communication.ResponseEventArgs e)
        {
            string msgXML = MessageDataResolver.FromDatagram(e.Datagram);
            Zalrilia.Messages.XmlDataSet xmlDataSet = MessageDataResolver.ToXmlDataSet(msgXML);
            if (xmlDataSet == null) return;
            // As with the adjustment data, each mine entry needs a non-empty Exchange and SecCode
            // from the primary fields. Otherwise the raw XML is logged.
            if (!xmlDataSet.Primary.Contains("Exchange") || !xmlDataSet.Primary.Contains("SecCode"))
            {
                AddinConsole.FileLog.Write("解析信息地雷出错:" + msgXML);
                return;
            }
            string exchange = xmlDataSet.Primary["Exchange"].Value.ToString();
            string secCode = xmlDataSet.Primary["SecCode"].Value.ToString();
            if (string.IsNullOrEmpty(exchange) || string.IsNullOrEmpty(secCode))
            {
                AddinConsole.FileLog.Write("解析信息地雷出错，交易所或分类代码为空:" + msgXML);
                return;
            }
            if (xmlDataSet.Count > 0)
            {
                //id
                string id = "";
                //标题
                string title = "";
                //类型
                int type = 0;
                //披露时间
                string declareDate = "";
                // Rows are walked from last to first, so AddMineInfo receives them in reverse
                // table order.
                for (int i = xmlDataSet[0].Count - 1; i >= 0; i--)
                {
                    try
                    {
                        Zalrilia.Messages.XmlDataRow dr = xmlDataSet[0][i];
                        id = dr["id"].Value.ToString();
                        title = dr["edittit"].Value.ToString();
                        // A type that does not parse gives 0 for this row, because TryParse resets
                        // its out value.
                        int.TryParse(dr["type"].Value.ToString(), out type);
                        // The declare date is passed on as a 14-digit yyyyMMddHHmmss string. A
                        // parse exception is caught below and only this row is skipped.
                        declareDate = (DateTimeHelper.Parse(dr["declaredate"].Value)).ToString("yyyyMMddHHmmss");
                        QuoteChartManager.AddMineInfo(exchange, secCode, id, title, type, declareDate);
                    }
                    catch
                    {
                        AddinConsole.FileLog.Write("解析信息地雷有错漏:" + msgXML);
                    }
                }
                // The chart is refreshed once, after all rows have been added.
                QuoteChartManager.ChartRefresh();
            }
        }
        /// <summary>
        /// 滚动新闻列表信息
        /// </summary>
        /// <param name="e"></param>
        private static void ResponseRollingNews(Communication.ResponseEventArgs e)
        {
            string msgXML = MessageDataResolver.FromDatagram(e.Datagram);
            Zalrilia.Messages.XmlDataSet xmlDataSet = MessageDataResolver.ToXmlDataSet(msgXML);
            if (xmlDataSet == null) return;
            // UnpackRollingNews returns null when the dataset has no tables. In that case no event
            // is raised.
            NewsResponseData data = UnpackRollingNews(xmlDataSet);
            if (data != null)
            {
                Response(null, new ResponseEventArgs(Data.ServerType.Broker, e.FunctionCode, data));
            }
        }

        /// <summary>
        /// 解析滚动新闻
        /// </summary>
        /// <param name="pRs"></param>
        /// <returns></returns>
        private static NewsResponseData UnpackRollingNews(Zalrilia.Messages.XmlDataSet pRs)
        {
            NewsResponseData responseData = null;
            Collection<QuoteNewsLine> quotes = null;
            DateTime time = DateTime.MinValue;
            if (pRs == null) return null;
            // A missing, null or unparsable MDATE leaves the response time at DateTime.MinValue.
            if (!pRs.Primary.Contains("MDATE") || pRs.Primary["MDATE"] == null || !DateTimeHelper.TryParse(pRs.Primary["MDATE"].Value, out time))
                time = DateTime.MinValue;
            string mark = string.Empty;
            // An absent Mark or the literal "N/A" both become an empty string. Any other value is
            // passed through unchanged.
            mark = !pRs.Primary.Contains("Mark") || pRs.Primary["Mark"].Value.ToString() == "N/A" ? string.Empty : pRs.Primary["Mark"].Value.ToString();
            // A response is created whenever there is at least one table, so an empty first table
            // still yields a response with no news lines.
            if (pRs.Count > 0)
            {
                quotes = new Collection<QuoteNewsLine>();
                responseData = new NewsResponseData(time, quotes);
                responseData.Mark = mark;
                // kind is shared across rows, but it is assigned to a line only when TryParse
                // succeeds for that row.
                int kind = 0;
                foreach (Zalrilia.Messages.XmlDataRow dr in pRs[0])
                {
                    try
                    {
                        QuoteNewsLine quote = null;
                        int id = 0;
                        // A row whose id is not an integer is skipped without a log entry.
                        if (!int.TryParse(dr["id"].Value.ToString(), out id)) continue;
                        quote = new QuoteNewsLine(id);
                        if (dr != null) quote.Title = dr["edittit"].Value.ToString();
                        // Kind, Time and Category are set only when their text parses. Otherwise
                        // they keep the defaults QuoteNewsLine gives them.
                        if (int.TryParse(dr["type"].Value.ToString(), out kind)) quote.Kind = kind;
                        DateTime declaredate = DateTime.MinValue;
                        if (DateTimeHelper.TryParse(dr["declaredate"].Value, out declaredate)) quote.Time = declaredate;
                        if (dr != null) quote.Code = dr["classcode"].Value.ToString();
                        if (dr != null) quote.KindName = dr["classname"].Value.ToString();
                        int category = 0;
                        if (int.TryParse(dr["databasetype"].Value.ToString(), out category)) quote.Category = category;
                        quotes.Add(quote);
                    }
                    catch
                    {
                        // A row that throws is logged and left out, and the rows already added
                        // stay in the collection.
                        AddinConsole.FileLog.Write("滚动新闻解析有错漏：" + dr.ToString());
                    }
                }
            }
            return responseData;
        }
        /// <summary>
        /// 解析新闻数据
        /// </summary>
        /// <param name="e"></param>
        private static void ResponseNews(Communication.ResponseEventArgs e)
        {
            string msgXML = MessageDataResolver.FromDatagram(e.Datagram);
            Zalrilia.Messages.XmlDataSet xmlDataSet = MessageDataResolver.ToXmlDataSet(msgXML);
            if (xmlDataSet == null) return;
            // UnpackNews builds the news item from the dataset. The event is raised only when it
            // returns a non-null result.
            QuoteNews data = UnpackNews(xmlDataSet);
            if (data != null)
            {
                Response(null, new ResponseEventArgs(Data.ServerType.Broker, e.FunctionCode, data));
            }
        }
    }
}
