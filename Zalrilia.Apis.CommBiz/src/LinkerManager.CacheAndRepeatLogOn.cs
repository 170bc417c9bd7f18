/*
 * Turns server replies into client-side results and handles the reply to a repeated logon. Quote
 * news and cache replies are read from an XmlDataSet: header values come from its Primary fields,
 * and each row of its first table becomes one news line or one key/value dictionary. The cache
 * result is passed on through Response as a Main-server reply. The logon reply yields a
 * LogOnState, a server list and, on success, a check code kept in m_HQCheckCode, which is stored
 * before any quote linker is rebuilt so that new linkers receive it. Linkers in netlinkerList
 * flagged IsNeedReCreate are replaced, then IsReSendedLogin is reset and OutTimeQuoteLinker is
 * cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.Communication;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.CommResponse;
using Zalrilia.Diagnostics;
using Zalrilia.Messages;

namespace Zalrilia.Apis.CommBiz
{
    public static partial class LinkerManager
    {
        /// <summary>
        /// 解析报价新闻
        /// </summary>
        /// <param name="pRs">返回的消息</param>
        /// <returns></returns>
        private static QuoteNews UnpackNews(XmlDataSet pRs)
        {
            // Builds a QuoteNews for the goods named by the header's Exchange and SecCode fields,
            // with one QuoteNewsLine per row of the first table. When either field is missing or
            // empty it logs and returns null.
            if (!pRs.Primary.Contains("Exchange") || !pRs.Primary.Contains("SecCode"))
            {
                AddinConsole.FileLog.Write("解析报价新闻出错:" + pRs);

                return null;
            }

            QuoteNews fRet = null;

            String strExch = pRs.Primary["Exchange"].Value.ToString();
            String strSecCode = pRs.Primary["SecCode"].Value.ToString();

            if (string.IsNullOrEmpty(strExch) || string.IsNullOrEmpty(strSecCode))
            {
                AddinConsole.FileLog.Write("解析报价新闻出错:交易所或分类代码为空");
                return null;
            }

            if (pRs != null && pRs.Count > 0)
            {
                fRet = new QuoteNews(new Goods(strExch, strSecCode));
                // iKind is reused across rows, but Kind is assigned only when the row's type
                // parses, so a row with a bad type keeps QuoteNewsLine's own default Kind.
                int iKind = 0;
                foreach (XmlDataRow items in pRs[0])
                {
                    // A row that throws is logged and dropped while the remaining rows are still
                    // parsed. A line is added to the list only after all its fields were read.
                    try
                    {
                        QuoteNewsLine fItem = null;
                        int iID = 0;
                        // Rows whose id is not an integer are skipped without a log entry.
                        if (!int.TryParse(items["id"].Value.ToString(), out iID))
                            continue;
                        fItem = new QuoteNewsLine(iID);
                        fItem.Title = items["edittit"].Value.ToString();

                        if (int.TryParse(items["type"].Value.ToString(), out iKind))
                            fItem.Kind = iKind;

                        DateTime dtTime = DateTime.MinValue;
                        // Time keeps its default when declaredate cannot be parsed.
                        if (DateTimeHelper.TryParse(items["declaredate"].Value, out dtTime))
                            fItem.Time = dtTime;

                        if (items != null)
                        {
                            fItem.Code = items["classcode"].Value.ToString();
                        }
                        if (items != null)
                        {
                            fItem.KindName = items["classname"].Value.ToString();
                        }
                        fRet.List.Add(fItem);
                    }
                    catch
                    {
                        AddinConsole.FileLog.Write("解析报价新闻有错漏:" + items);

                    }
                }
            }
            return fRet;
        }

        /// <summary>
        /// Decodes a cache reply and forwards it through Response as a Main-server reply carrying
        /// the original function code. Nothing is raised when the datagram does not yield a data
        /// set.
        /// </summary>
        private static void ResponseCache(Communication.ResponseEventArgs e)
        {
            string msg = MessageDataResolver.FromDatagram(e.Datagram);
            XmlDataSet pRs = MessageDataResolver.ToXmlDataSet(msg);
            if (pRs == null)
            {
                return;
            }
            DateTime tListTime = DateTime.MinValue;

            // The list time is read from MDATE, or from MDate only when MDATE is absent. With
            // neither field present it stays DateTime.MinValue.
            if (pRs.Primary.Contains("MDATE"))
            {
                DateTimeHelper.TryParse(pRs.Primary["MDATE"].Value, out tListTime);
            }
            else if (pRs.Primary.Contains("MDate"))
            {
                DateTimeHelper.TryParse(pRs.Primary["MDate"].Value, out tListTime);
            }
            CacheResponseData response = new CacheResponseData(tListTime);
            // Each row of the first table becomes one dictionary, kept in row order. With no table
            // the response carries an empty collection.
            if (pRs.Count > 0)
            {
                foreach (XmlDataRow items in pRs[0])
                {
                    Dictionary<string, string> cacheData = BuildCacheData(items);
                    response.DataCollection.Add(cacheData);
                }
            }
            Response(null, new ResponseEventArgs(ServerType.Main, e.FunctionCode, response));
        }

        /// <summary>
        /// Copies a row into a dictionary keyed by field name, leaving out fields whose value is
        /// empty or "N/A" in any letter case. For example, the fields code=600000, name=n/a and
        /// price="" give a single entry, code. Keys compare by FormatHelper.StringEqualityComparer,
        /// and Dictionary.Add throws ArgumentException when two kept fields have keys that comparer
        /// treats as equal.
        /// </summary>
        private static Dictionary<string, string> BuildCacheData(XmlDataRow items)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>(FormatHelper.StringEqualityComparer);
            for (int i = 0, l = items.Count; i < l; i++)
            {
                string val = items[i].Value.ToString();
                if (!string.IsNullOrEmpty(val) && !val.Equals("N/A", StringComparison.OrdinalIgnoreCase))
                {
                    dic.Add(items[i].Key, val);
                }
            }
            return dic;
        }

        /// <summary>
        /// Handles the reply to a repeated logon: it reads the result code and the server list,
        /// keeps the check code on success, rebuilds flagged quote linkers, and clears the logon
        /// and timeout bookkeeping. It returns early, changing no state, when the datagram does not
        /// yield a data set.
        /// </summary>
        private static void ResponseRepeat(Communication.ResponseEventArgs e)
        {
            string msg = MessageDataResolver.FromDatagram(e.Datagram);
            XmlDataSet pRs = MessageDataResolver.ToXmlDataSet(msg);
            if (pRs == null)
            {
                return;
            }
            int iRetCode = 0;
            LogOnState lOnState = LogOnState.Error;
            Collection<ServerInfo> srvList = new Collection<ServerInfo>();
            if (pRs.Primary.Contains("RetCode"))
            {
                // A missing or unparseable RetCode leaves 0, which is cast to LogOnState as is.
                Int32.TryParse(pRs.Primary["RetCode"].Value.ToString(), out iRetCode);
            }
            lOnState = (LogOnState)iRetCode;

            // Server holds comma-separated entries of the form type_host:port_level_name. For
            // example, "3_quote.host:8080_2_QA" gives type 3, host quote.host, port 8080, level 2
            // and name QA. Fields past the fourth are ignored, and missing trailing fields keep
            // the defaults below.
            if (pRs.Primary.Contains("Server"))
            {
                string server = pRs.Primary["Server"].Value.ToString();
                string[] srvs = server.Split(new [] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string srv in srvs)
                {
                    string[] configs = srv.Split('_');
                    if (configs.Length > 0)
                    {
                        // The defaults are type 0, an empty host, port 80, level 1 and an empty
                        // name. A type or level that fails to parse becomes 0.
                        int srvtype = 0;
                        string ip = string.Empty;
                        short port = 80;
                        int level = 1;
                        string srvname = string.Empty;
                        for (int i = 0; i < configs.Length; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    {
                                        Int32.TryParse(configs[i], out srvtype);
                                    }
                                    break;
                                case 1:
                                    {
                                        // LastIndexOf splits at the final colon, so the host part
                                        // may itself contain colons. Because port is an Int16,
                                        // values above 32767 do not parse.
                                        int index = configs[i].LastIndexOf(':');
                                        // Without a ':' the segment is the host alone and port stays 80.
                                        if (index < 0) { ip = configs[i]; break; }
                                        ip = configs[i].Substring(0, index);
                                        string portStr = configs[i].Substring(index + 1);
                                        // Int16.TryParse sets port to 0 when portStr is not a
                                        // valid Int16, so the default 80 holds only when this
                                        // segment is absent or has no ':'.
                                        Int16.TryParse(portStr, out port);
                                    }
                                    break;
                                case 2:
                                    {
                                        Int32.TryParse(configs[i], out level);
                                    }
                                    break;
                                case 3:
                                    {
                                        srvname = configs[i];
                                    }
                                    break;

                            }
                        }
                        // An entry is added even when its host came out empty.
                        ServerInfo srvInfo = new ServerInfo((ServerType)srvtype, ip, port, (ServerLevel)level);
                        srvInfo.Name = srvname;
                        srvList.Add(srvInfo);
                    }
                }
            }

            // The check code is updated only on a successful logon, and before the linkers are
            // rebuilt, so that each new linker gets it through SetCheckCode.
            if (lOnState == LogOnState.Success && pRs.Primary.Contains("HqCheck"))
            {
                if (pRs.Primary.Contains("HqCheck"))
                    m_HQCheckCode = pRs.Primary["HqCheck"].Value.ToString();
            }

            // Servers are grouped by the integer value of their type, which is the same key
            // netlinkerList uses. Only Undefined and the types strictly between AppServer and
            // Information are kept.
            Dictionary<int, List<ServerInfo>> srvListClassify = new Dictionary<int, List<ServerInfo>>();
            foreach (ServerInfo srv in srvList)
            {
                if ((srv.ServerType > ServerType.AppServer && srv.ServerType < ServerType.Information) || srv.ServerType == ServerType.Undefined)
                {
                    if (!srvListClassify.ContainsKey((int)srv.ServerType))
                    {
                        var lstSrv = new List<ServerInfo>();
                        lstSrv.Add(srv);
                        srvListClassify.Add((int)srv.ServerType, lstSrv);
                    }
                    else
                    {
                        srvListClassify[(int)srv.ServerType].Add(srv);
                    }
                }
            }
            foreach (KeyValuePair<int, List<ServerInfo>> ServerGrup in srvListClassify)
            {
                // A group is used only when a linker for its type already exists and is flagged
                // IsNeedReCreate. All other groups are discarded.
                if (netlinkerList.ContainsKey(ServerGrup.Key))
                {
                    if (netlinkerList[ServerGrup.Key].IsNeedReCreate)
                    {
                        // The handlers are detached before Close so that the old linker raises no
                        // further events into this class while it shuts down.
                        netlinkerList[ServerGrup.Key].NetLinker.NetEvents -= new EventHandler<NetEventsEventArgs>(netLinkers_NetMaintainMsg);
                        netlinkerList[ServerGrup.Key].NetLinker.Quote -= new EventHandler<QuoteTickEventArgs>(netLinkers_QuoteMsg);
                        netlinkerList[ServerGrup.Key].NetLinker.HistoryQuoteReceive -= new EventHandler<HistoryQuoteEventArgs>(netLinkers_HisQuoteMsg);
                        netlinkerList[ServerGrup.Key].NetLinker.QuoteControl -= new EventHandler<QuoteControlEventArgs>(netLinkers_QuoteCtrlMsg);
                        netlinkerList[ServerGrup.Key].NetLinker.Response -= new EventHandler<Communication.ResponseEventArgs>(QuoteLink_Response);
                        netlinkerList[ServerGrup.Key].Close();
                        // The old entry is removed and its replacement added inside one lock on
                        // the collection's SyncRoot. Any code taking the same lock therefore does
                        // not see the key absent between the two steps.
                        lock (((ICollection)netlinkerList).SyncRoot)
                        {
                            netlinkerList.Remove(ServerGrup.Key);
                            QuoteLinker newLinker;
                            newLinker = new QuoteLinker();
                            // The new linker starts unflagged and holds the group's servers, the
                            // current proxy if one is set, the stored check code and a link count
                            // of 0. It gets the same five handlers the old one had, connects, and
                            // only then is added back to netlinkerList.
                            newLinker.IsNeedReCreate = false;
                            foreach (ServerInfo item in ServerGrup.Value)
                            {
                                newLinker.NetLinker.ServerList.Add(item);
                            }
                            if (_Proxy != null)
                            {
                                newLinker.Proxy = _Proxy;
                            }
                            newLinker.SetCheckCode(m_HQCheckCode);
                            newLinker.NetLinker.TakeLinkCount = 0;

                            newLinker.NetLinker.NetEvents += new EventHandler<NetEventsEventArgs>(netLinkers_NetMaintainMsg);
                            newLinker.NetLinker.Quote += new EventHandler<QuoteTickEventArgs>(netLinkers_QuoteMsg);
                            newLinker.NetLinker.HistoryQuoteReceive += new EventHandler<HistoryQuoteEventArgs>(netLinkers_HisQuoteMsg);
                            newLinker.NetLinker.QuoteControl += new EventHandler<QuoteControlEventArgs>(netLinkers_QuoteCtrlMsg);
                            newLinker.NetLinker.Response += new EventHandler<Communication.ResponseEventArgs>(QuoteLink_Response);
                            newLinker.Connect();
                            netlinkerList.Add(ServerGrup.Key, newLinker);
                        };
                    }
                }
            }
            // Whatever the result code was, the repeated logon is marked as handled, and the
            // timed-out linker list is emptied under its own lock.
            IsReSendedLogin = false;
            lock (OutTimeQuoteLinker)
            {
                OutTimeQuoteLinker.Clear();
            };
        }
    }
}
