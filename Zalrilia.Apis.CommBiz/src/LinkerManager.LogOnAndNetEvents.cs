/*
 * Handles the application server's log-on and password replies and the network state events of the
 * application and quote links, turning each into shared static settings and into events raised to
 * the rest of the client. ResponseLogOn parses the log-on reply into a parameter dictionary and
 * records permissions and the advertised service endpoints. It then saves the application server
 * list, may start an update, and raises Response with the outcome. The net event handlers map raw
 * codes to ClientNetState, update the status display through SetLinkerStatus, track quote links
 * that need recreating in OutTimeQuoteLinker and forward events through NetEvents. Quote ticks are
 * converted and passed on through TikQuote.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Zalrilia.Apis.Communication;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.CommResponse;
using Zalrilia.Apis.Users;
using Zalrilia.Diagnostics;
using Zalrilia.Messages;
using GroupConfigManager = Zalrilia.Apis.CommonControl.GroupConfigManager;
using MessageDialog = Zalrilia.Apis.CommonControl.MessageDialog;

namespace Zalrilia.Apis.CommBiz
{
    public static partial class LinkerManager
    {
        /// <summary>
        /// 应用服务响应登录
        /// </summary>
        /// <param name="e"></param>
        private static void ResponseLogOn(Zalrilia.Apis.Communication.ResponseEventArgs e)
        {
            // The datagram is decoded to text and then parsed into key-value pairs; if either step
            // yields null the method stops silently, so a malformed reply raises no Response at
            // all.
            string datagram = MessageDataResolver.FromDatagram(e.Datagram);
            ParamaterDictionary pd = MessageDataResolver.ToParamaterDictionary(datagram);

            if (datagram == null || pd == null) return;

            // State keeps the enum default when RetCode is missing; servers collects every entry
            // that passes the checks below, for the later list writes.
            LogOnState state = default(LogOnState);
            Collection<ServerInfo> servers = new Collection<ServerInfo>();

            if (pd.ContainsKey("RetCode"))
            {
                state = (LogOnState)pd["RetCode"];
            }
            //连接成功
            if (NetLinker.ApplicotionLogOn)
            {
                // Once a log-on has already succeeded, any later log-on reply is ignored, so the
                // flag below is only written while not yet logged on.
                return;
            }
            // The flag follows the server's code, not the later local change of state to Removed
            // on the hard-update path.
            if (state == LogOnState.Success)
                NetLinker.ApplicotionLogOn = true;
            else
                NetLinker.ApplicotionLogOn = false;

            Version maxVersion = null;
            if (pd.ContainsKey("MaxVersion"))
            {
                // MaxVersion must be a dotted version text, since a malformed value makes the
                // Version constructor throw out of the handler; Version carries the update mode as
                // an integer and defaults to 0 when absent.
                maxVersion = new Version(pd["MaxVersion"].ToString());
            }
            int mode = 0;
            if (pd.ContainsKey("Version"))
            {
                mode = int.Parse(pd["Version"].ToString());
            }

            LogOnResponseData data = null;
            // The integer is cast directly to UpdateMode, so a missing key gives the enum's zero
            // value.
            UpdateMode updateMode = (UpdateMode)mode;
            ResponseEventArgs args;
            // A hard update ends the log-on here: the reply is reported as Removed with the
            // maximum version and mode, and none of the permissions, servers or settings below are
            // read.
            if (updateMode == UpdateMode.Hard)
            {
                state = LogOnState.Removed;
                data = new LogOnResponseData(state, maxVersion, updateMode);
                args = new ResponseEventArgs(ServerType.App, e.FunctionCode, data);
                Response(null, args);
            }
            else
            {
                string userType = "";
                if (pd.ContainsKey("UserType"))
                {
                    userType = pd["UserType"].ToString();
                    // Only Group turns on the multi-licence flag; Person and any other value clear
                    // it, while a missing key leaves the previous value.
                    switch (userType)
                    {
                        case "Person":
                            ApplicationParamater.IsMultiLisence = false;
                            break;
                        case "Group":
                            ApplicationParamater.IsMultiLisence = true;
                            break;
                        default:
                            ApplicationParamater.IsMultiLisence = false;
                            break;
                    }
                }

                if (pd.ContainsKey("UserGroupCode"))
                {
                    PremissionHelper.UserGroupCode = pd["UserGroupCode"].ToString();
                }
                //行情权限获得
                if (pd.ContainsKey("Hq"))
                {
                    PremissionHelper.QuotePremission = pd["Hq"].ToString();
                    // Each comma-separated permission is split on '_' and counts only with exactly
                    // five parts whose fourth is '1'; e.g. 'A_B_c_1_d' appends (Exchange='A' And
                    // Sort='B') Or , while entries with four or six parts are ignored.
                    string[] hqPremissions = PremissionHelper.QuotePremission.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    string expsion = string.Empty;
                    foreach (string premission in hqPremissions)
                    {
                        string[] keys = premission.Split('_');
                        if (keys.Length == 5 && keys[3] == "1")
                        {
                            expsion += "(Exchange='" + keys[0] + "' And Sort='" + keys[1] + "') Or ";
                        }
                    }
                    // The trailing 'Or ' is cut off, leaving the expression ending in a space;
                    // when no entry qualified the string stays empty and FirstOpenExpression keeps
                    // its previous value.
                    if (expsion.Length > 5 && expsion.EndsWith("Or "))
                    {
                        expsion = expsion.Remove(expsion.Length - 3);
                        PremissionHelper.FirstOpenExpression = expsion;
                    }
                }
                if (pd.ContainsKey("HqCheck"))
                {
                    // Kept in the shared field m_HQCheckCode for use outside this method.
                    m_HQCheckCode = pd["HqCheck"].ToString();
                }

                if (pd.ContainsKey("Server"))
                {
                    //format:{ServerType}_{服务器参数}_{服务器级别},...
                    string serverString = pd["Server"].ToString();
                    // Each entry is split on '_' into type, host with optional port, level and
                    // name; missing trailing fields keep the defaults (port 80, basal level, empty
                    // name) and fields past the fourth are ignored.
                    string[] svrs = serverString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string entry in svrs)
                    {
                        string[] keys = entry.Split(new char[] { '_' });
                        if (keys.Length > 0)
                        {
                            int serverType = 0;
                            string host = string.Empty;
                            short port = (short)80;
                            int level = (int)ServerLevel.Basal;
                            string name = string.Empty;
                            for (int i = 0; i < keys.Length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        // TryParse writes 0 on failure, so an unreadable type
                                        // becomes the zero ServerType and is then accepted by the
                                        // non-positive test below.
                                        int.TryParse(keys[i], out serverType);
                                        break;
                                    case 1:
                                        // The last colon splits host from port, e.g. 'h:8080'
                                        // gives host 'h' and port 8080; a port that is not a valid
                                        // short, such as 'abc' or 70000, leaves port at 0 because
                                        // TryParse writes 0 on failure.
                                        int colonIndex = keys[i].LastIndexOf(':');
                                        // Without a ':' the field is the host alone and port stays 80.
                                        if (colonIndex < 0) { host = keys[i]; break; }
                                        host = keys[i].Substring(0, colonIndex);
                                        string portText = keys[i].Substring(colonIndex + 1);
                                        short.TryParse(portText, out port);
                                        break;
                                    case 2:
                                        int.TryParse(keys[i], out level);
                                        break;
                                    case 3:
                                        name = keys[i];
                                        break;
                                    default :
                                        break;
                                }
                            }
                            ServerInfo server = new ServerInfo((ServerType)serverType, host, port, (ServerLevel)level);
                            server.Name = name;
                            // News servers are skipped unless the quote permission text contains
                            // 81081.
                            if (server.ServerType == ServerType.News)
                            {
                                if (!PremissionHelper.QuotePremission.Contains("81081"))
                                    continue;
                            }
                            // Servers with a non-positive type or a type at or above News bypass
                            // the permission check; only types in between must pass
                            // ValidateServerType.
                            if (server.ServerType <= 0 || server.ServerType >= ServerType.News ||
                                PremissionHelper.ValidateServerType(server))
                            {
                                servers.Add(server);
                                // Only basal-level entries configure the shared service roots
                                // below; accepted entries of other levels are still kept in
                                // servers.
                                if (server.ServerType == ServerType.AppUpgrades && server.Level == ServerLevel.Basal)
                                {
                                    Uri url = null;
                                    if (!Uri.TryCreate(Uri.UriSchemeHttp + Uri.SchemeDelimiter + server.Address + '/' + maxVersion, UriKind.RelativeOrAbsolute, out url)) url = null;
                                    UpdateManager.UpdateInfo.Url = url;
                                    SetLinkerStatus((int)server.ServerType, "升级服务", server.Address, server.Port.ToString(), true);
                                }
                                if (server.ServerType == ServerType.DataAccess && server.Level == ServerLevel.Basal)
                                {
                                    Uri url = null;
                                    // Unlike the upgrade URL, this root includes the port and ends
                                    // with a slash; a failed parse stores null, clearing any
                                    // earlier root.
                                    if (!Uri.TryCreate(Uri.UriSchemeHttp + Uri.SchemeDelimiter + server.Address + ":" + server.Port.ToString() + '/', UriKind.Absolute, out url)) url = null;
                                    ApplicationParamater.InformationRoot = url;
                                    SetLinkerStatus((int)server.ServerType, "资讯服务", server.Address, server.Port.ToString(), true);
                                }
                                if (server.ServerType == ServerType.PasswordService && server.Level == ServerLevel.Basal)
                                {
                                    Uri url = null;
                                    // Here a failed parse keeps the previous PassWordService and
                                    // skips the status update, unlike the neighbouring branches
                                    // that store null.
                                    if (Uri.TryCreate(Uri.UriSchemeHttp + Uri.SchemeDelimiter + server.Address + ":" + server.Port.ToString() + '/', UriKind.Absolute, out url))
                                    {
                                        ApplicationParamater.PassWordService = url;
                                        SetLinkerStatus((int)server.ServerType, "密码修改服务", server.Address, server.Port.ToString(), true);
                                    }
                                }
                                if (server.ServerType == ServerType.GridDataAccess && server.Level == ServerLevel.Basal)
                                {
                                    Uri url = null;
                                    // A port of 0, which is what an unreadable port text yields,
                                    // is left out so the URL uses the scheme's default port.
                                    if (server.Port == 0)
                                    {
                                        if (!Uri.TryCreate(Uri.UriSchemeHttp + Uri.SchemeDelimiter + server.Address + '/', UriKind.Absolute, out url)) url = null;
                                    }
                                    else
                                    {
                                        if (!Uri.TryCreate(Uri.UriSchemeHttp + Uri.SchemeDelimiter + server.Address + ":" + server.Port.ToString() + '/', UriKind.Absolute, out url)) url = null;
                                    }
                                    ApplicationParamater.MyInfromationRoot = url;
                                    SetLinkerStatus((int)server.ServerType, "我的资讯服务", server.Address, server.Port.ToString(), true);
                                }

                                if (server.ServerType == ServerType.NewsAddress && server.Level == ServerLevel.Basal)
                                {
                                    Uri url = null;
                                    if (!Uri.TryCreate(Uri.UriSchemeHttp + Uri.SchemeDelimiter + server.Address + ":" + server.Port.ToString() + '/', UriKind.Absolute, out url)) url = null;
                                    ApplicationParamater.NewsAddressRoot = url;
                                    SetLinkerStatus((int)server.ServerType, "综合新闻服务", server.Address, server.Port.ToString(), true);
                                }
                                if (server.ServerType == ServerType.ExceptionReport && server.Level == ServerLevel.Basal)
                                {
                                    // 分 账号 密码

                                    string serverAddress = server.Address;
                                    System.Net.NetworkCredential n_credential = new System.Net.NetworkCredential();
                                    // An address of the form user:password@host is split at the
                                    // first '@' into credentials and host, only when both ':' and
                                    // '@' appear; otherwise the credential stays empty and the
                                    // whole address is used.
                                    if (serverAddress.Contains(":") && serverAddress.Contains("@"))
                                    {
                                        int p = serverAddress.IndexOf("@");

                                        string userAndPassword = serverAddress.Substring(0, p);
                                        serverAddress = serverAddress.Substring(p + 1);
                                        if (!string.IsNullOrEmpty(userAndPassword))
                                        {
                                            p = userAndPassword.IndexOf(":");
                                            string n_userName = userAndPassword.Substring(0, p);

                                            // The password is only set when the user name before
                                            // the colon is non-empty.
                                            if (!string.IsNullOrEmpty(n_userName))
                                            {
                                                string n_pwd = userAndPassword.Substring(p + 1);
                                                n_credential.UserName = n_userName;
                                                n_credential.Password = n_pwd;
                                            }
                                        }
                                    }
                                    // Any failure building the URI or enabling exception reporting
                                    // is swallowed so the reporting address cannot stop the
                                    // log-on.
                                    try
                                    {
                                        Uri n_Uri = new Uri(Uri.UriSchemeHttp + Uri.SchemeDelimiter + serverAddress);

                                        AddinConsole.EnableExceptionCaught(n_Uri, n_credential);
                                    }
                                    catch { }
                                }


                                // The basal password server is also kept on UserManager, whether
                                // or not its URL parsed above.
                                if (server.ServerType == ServerType.PasswordService && server.Level == ServerLevel.Basal)
                                {
                                    UserManager.PasswordServer = server;
                                }
                            }
                        }
                    }

                    // Runs once after all entries have been handled, after the upgrade URL may
                    // have been set; it is skipped when the reply has no Server key.
                    UpdateManager.Save();
                }

                if (state == LogOnState.Success)
                {
                    data = new LogOnResponseData(state, maxVersion, updateMode);
                    // update starts false because the hard case was handled earlier; it becomes
                    // true only in soft mode when the reply data reports an update, and
                    // UpdateManager.Update then gets the soft mode.
                    bool update = updateMode == UpdateMode.Hard;
                    if (updateMode == UpdateMode.Soft)
                    {
                        // In soft mode an early Response is raised carrying the update mode,
                        // before the final Response below.
                        Response(null, new ResponseEventArgs(ServerType.App, e.FunctionCode, data));
                        if (data.Update)
                        {
                            update = true;
                        }
                    }
                    if (update)
                    {
                        UpdateManager.Update(updateMode);
                    }

                    // 把应用服务器给予的服务列表写入文件保存
                    WriteApplicationServerList(servers);

                    // Only stores the full accepted list in m_servers; the list written just
                    // before keeps only the App entries.
                    CreateQuoteLinker(servers);

                    //行情权限分组标识，必须先于模块加载
                    #region 模块初始化
                    if (pd.ContainsKey("IMenu"))
                    {
                        PremissionHelper.ModuleState = (ModuleState)pd["IMenu"];
                    }
                    if (pd.ContainsKey("Mod"))
                    {
                        PremissionHelper.ModulePremission = pd["Mod"].ToString();
                    }
                    if (pd.ContainsKey("NewsMod"))
                    {
                        PremissionHelper.NewsPremission = pd["NewsMod"].ToString();
                    }
                    #endregion

                    // Without ExpireDate the maturity date given to listeners defaults to one year
                    // from now.
                    DateTime time = DateTime.Now.AddYears(1);
                    if (pd.ContainsKey("ExpireDate"))
                    {
                        DateTimeHelper.TryParse(pd["ExpireDate"], out time);
                    }

                    DateTime serverTime = DateTime.Now;
                    if (pd.ContainsKey("ServerTime"))
                    {
                        DateTimeHelper.TryParse(pd["ServerTime"], out serverTime);
                        ApplicationParamater.SetServerTime(serverTime);
                        //由于连接发送过后会立刻回应时间
                        //所以这里不需要进行偏移计算
                    }

                    #region 报值交易交换代码存储
                    // A trade exchange code other than empty or N/A turns on nominal quotes,
                    // records the code and, when present, its display name, and limits the nominal
                    // filter to that exchange.
                    if (pd["TradeExchangeCode"] != null &&
                        !string.IsNullOrEmpty(pd["TradeExchangeCode"].ToString()) &&
                        pd["TradeExchangeCode"].ToString() != "N/A")
                    {
                        QuoteCategoryManager.HasNominalQuote = true;
                        string exCode = pd["TradeExchangeCode"].ToString();
                        QuoteCategoryManager.NominalExchangeCode = exCode;

                        if (pd["TradeHqName"] != null &&
                        !string.IsNullOrEmpty(pd["TradeHqName"].ToString()) &&
                        pd["TradeHqName"].ToString() != "N/A")
                        {
                            QuoteCategoryManager.NominalExchangeAbbr = pd["TradeHqName"].ToString();
                        }

                        // An exchange not yet known is added with the display name as both
                        // abbreviation and name, and only then is the nominal group config loaded,
                        // provided its file is named and exists; a known exchange skips both.
                        if (!ExchangeManager.Exchanges.Contains(exCode))
                        {
                            Exchange ex = new Exchange(exCode);
                            ex.Abbreviation = QuoteCategoryManager.NominalExchangeAbbr;
                            ex.Name = QuoteCategoryManager.NominalExchangeAbbr;
                            ExchangeManager.Exchanges.Add(ex);

                            if (!string.IsNullOrEmpty(GroupConfigManager.NominalGroupFileName) && System.IO.File.Exists(GroupConfigManager.NominalGroupFileName))
                                GroupConfigManager.InitNominalGroupConfig(GroupConfigManager.NominalGroupFileName);
                        }

                        // E.g. code X gives the filter Exchange='X'.
                        string filter = "Exchange='" + exCode + "'";
                        QuoteCategoryManager.NominalQuoteFilterExpression = filter;
                    }
                    #endregion

                    #region 由于报价交易的ODBC导出的位置信息

                    if (pd["Position"] != null &&
                        pd["Position"].ToString() != "" &&    //要添加，否则在打开界面报价交易界面时
                        pd["Position"].ToString() != "N/A")   //报价系统里的Nominal总会出现异常提示
                    {
                        string position = pd["Position"].ToString();

                        // Config\Nominal.config under the startup folder is edited in place only
                        // if it already exists; it is never created here.
                        string filepath = Path.Combine(Application.StartupPath, @"Config\Nominal.config");

                        if (File.Exists(filepath))
                        {
                            XmlDocument doc = new XmlDocument();
                            // With no resolver the load does not fetch external resources such as
                            // DTDs.
                            doc.XmlResolver = null;

                            try
                            {
                                doc.Load(filepath);

                                // The TradeSystem element is marked with Type 1 and given the
                                // exported position as Path; a missing element or attribute throws
                                // before Save, and the empty catch leaves the file untouched.
                                XmlNode xmlNode = doc["configuration"]["Application"]["TradeSystem"];

                                xmlNode.Attributes["Type"].Value = "1";
                                xmlNode.Attributes["Path"].Value = position;

                                doc.Save(filepath);
                            }
                            catch { }
                        }
                    }

                    #endregion

                    // The final success Response always carries UpdateMode.None together with the
                    // maturity date, whatever mode the reply gave.
                    data = new LogOnResponseData(state, maxVersion, UpdateMode.None);
                    data.MaturityDate = time;
                    ResponseEventArgs args2 = new ResponseEventArgs(ServerType.App, e.FunctionCode, data);
                    //报文响应
                    if (Response != null)
                    {
                        Response(null, args2);
                    }
                }
                else
                {
                    // On failure the log-on flag is cleared, listeners get the failing state, and
                    // the application link is closed and set to null, so IsEnabled returns false
                    // afterwards.
                    NetLinker.ApplicotionLogOn = false;
                    data = new LogOnResponseData(state, maxVersion, updateMode);
                    ResponseEventArgs args2 = new ResponseEventArgs(ServerType.App, e.FunctionCode, data);
                    //报文响应
                    Response(null, args2);

                    if (AppLink != null)
                    {
                        AppLink.Close();
                        AppLink = null;
                    }
                }
                // The server list is saved only after a successful log-on, once
                // WriteApplicationServerList has refilled it.
                if (state == LogOnState.Success)
                    ApplicationParamater.SaveServerList();
            }

        }


        /// <summary>
        /// 用户修改密码
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="oldPassword"></param>
        /// <param name="newPassword"></param>
        public static void ModifyPassword(string userName, string oldPassword, string newPassword)
        {
            // Sends the request over AppLink, which must already exist.
            AppLink.ModifyPassword(userName, oldPassword, newPassword);
        }
        /// <summary>
        /// 用于用户登录前修改服务密码
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="oldPassword"></param>
        /// <param name="newPassword"></param>
        public static void ModifyTempServerPassWord(string userName, string oldPassword, string newPassword)
        {
            // Uses the temporary link available before log-on; when there is none the call does
            // nothing.
            if (TempAppLink != null)
                TempAppLink.ModifyPassword(userName, oldPassword, newPassword);
        }
        public static bool IsPassWord(string oldpassword)
        {
            // Delegates the check to AppLink, which must already exist.
            return AppLink.IsPassWord(oldpassword);
        }

        /// <summary>
        /// 应用服务器链接状态
        /// </summary>
        /// <returns></returns>
        public static bool IsEnabled()
        {
            // False when no application link exists, e.g. after a failed log-on released it.
            return AppLink != null && AppLink.IsEnabled();
        }


        /// <summary>
        /// 修改密码报文响应
        /// </summary>
        /// <param name="e"></param>
        private static void ResponseMoifyPassword(Zalrilia.Apis.Communication.ResponseEventArgs e)
        {
            // The reply is parsed as an XML data set whose primary RetCode is compared as text.
            string datagram = MessageDataResolver.FromDatagram(e.Datagram);
            XmlDataSet data = MessageDataResolver.ToXmlDataSet(datagram);
            string state = "";

            if (data != null && data.Primary.Contains("RetCode"))
            {
                state = data.Primary["RetCode"].Value.ToString();
            }
            else
            {
                // A missing data set or RetCode is logged with the raw datagram and then reported
                // as Failure, since state stays empty.
                AddinConsole.FileLog.Write("用户修改密码回应数据解析出错:" + datagram);
            }
            if (state == "1")
            {
                // Only code 1 makes the link adopt the new password, before listeners hear of
                // success; code 2 means not allowed and every other value is a failure.
                AppLink.SetNewPassWord();
                ResponseEventArgs args = new ResponseEventArgs(ServerType.App, e.FunctionCode, ModifyPasswordState.Success);
                Response(null, args);
            }
            else if (state == "2")
            {
                ResponseEventArgs args = new ResponseEventArgs(ServerType.App, e.FunctionCode, ModifyPasswordState.NotAllowed);
                Response(null, args);
            }
            else
            {
                ResponseEventArgs args = new ResponseEventArgs(ServerType.App, e.FunctionCode, ModifyPasswordState.Failure);
                Response(null, args);
            }
        }


        public static void CreateQuoteLinker(Collection<ServerInfo> servers)
        {
            // Stores the accepted server list in the shared field m_servers, replacing any earlier
            // list; no connection is opened here.
            m_servers = servers;
        }

        private static void WriteApplicationServerList(Collection<ServerInfo> servers)
        {
            // The shared list is cleared first, so it holds only App-type servers from the latest
            // reply; an empty collection leaves it empty.
            ApplicationParamater.ServerList.Clear();

            foreach (ServerInfo server in servers)
            {
                if (server.ServerType == ServerType.App)
                {
                    ApplicationParamater.ServerList.Add(server);
                }
            }
        }

        /// <summary>
        /// 应用服务SOCKET网络事件
        /// </summary>
        /// <param name="e"></param>
        private static void RaiseNetEvent(NetEventsEventArgs e)
        {
            if (NetEvents != null)
            {
                // The raw code is cast to ClientNetState and re-raised with a null sender; nothing
                // happens without subscribers.
                NetEvents(null, new ClientNetEventArgs(e.ServerInfo, (ClientNetState)e.Code));
            }
        }


        /// <summary>
        /// 应用服务器网络事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void AppLinkers_NetMaintainMsg(object sender, NetEventsEventArgs e)
        {
            // Any exception during handling is swallowed, so a failing status update or subscriber
            // does not reach the caller.
            try
            {
                if (e.ServerInfo != null)
                {
                    ClientNetState state = (ClientNetState)e.Code;

                    switch (state)
                    {
                        case ClientNetState.Enabled:        //连接成功
                        case ClientNetState.ReLoginSusscess:
                            // Only App servers update the application status display, but events
                            // for every server type are forwarded.
                            if (e.ServerInfo.ServerType == ServerType.App)
                            {
                                SetLinkerStatus((int)e.ServerInfo.ServerType, "应用服务", e.ServerInfo.Address, e.ServerInfo.Port.ToString(), true);
                            }
                            RaiseNetEvent(e);
                            break;
                        case ClientNetState.Attempt:        //正在连接
                        case ClientNetState.Disabled:       //服务不可用
                            if (e.ServerInfo.ServerType == ServerType.App)
                            {
                                SetLinkerStatus((int)e.ServerInfo.ServerType, "应用服务", e.ServerInfo.Address, e.ServerInfo.Port.ToString(), false);
                            }
                            RaiseNetEvent(e);
                            break;
                        // Another log-on for the same user ends this process: links are closed, a
                        // warning is shown owned by the first open form if any, then the process
                        // exits with code 0; this state is not forwarded.
                        case ClientNetState.UserLogOn:      //用户已经登录
                            if (e.ServerInfo.ServerType == ServerType.App)
                            {
                                CloseAllLinker();
                                MessageDialog.Show(System.Windows.Forms.Application.OpenForms.Count > 0 ? System.Windows.Forms.Application.OpenForms[0] : null, "用户已在别处登录！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                Environment.Exit(0);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception) { }
        }



        /// <summary>
        /// 行情服务器网络事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void netLinkers_NetMaintainMsg(object sender, NetEventsEventArgs e)
        {
            try
            {
                if (e.ServerInfo != null)
                {
                    ClientNetState state = (ClientNetState)e.Code;

                    // NewsAddress events skip the status and relink handling but still reach
                    // RaiseNetEvent below.
                    if (e.ServerInfo.ServerType != ServerType.NewsAddress)
                    {
                        switch (state)
                        {
                            case ClientNetState.Enabled:        //连接成功
                                SetLinkerStatus((int)e.ServerInfo.ServerType, "行情服务", e.ServerInfo.Address, e.ServerInfo.Port.ToString(), true);
                                NetLinker linker = sender as NetLinker;

                                // A sender that is not a NetLinker or has Id None breaks out of
                                // the switch, which also skips removing its type from
                                // OutTimeQuoteLinker.
                                if (linker == null || linker.Id == (int)ServerSource.None) break;
                                {
                                    // A fresh table named by a new GUID goes with the permission
                                    // request; linkers whose Id is Undefined also ask for exchange
                                    // dates.
                                    XmlDataTable table = new XmlDataTable(Guid.NewGuid().ToString());
                                    linker.RequestQuoteData((int)QuoteFunction.RequestHqPremiss, table);
                                    if (linker.Id == (int)ServerType.Undefined)
                                    {
                                        RequestExchangeDate(e.ServerInfo.ServerType);
                                    }
                                }
                                // A reconnected type is taken out of the map of links waiting to
                                // be recreated.
                                RemoveOutimeQuoteLinke((int)e.ServerInfo.ServerType);
                                break;
                            case ClientNetState.Disabled:       //服务不可用
                                linker = sender as NetLinker;
                                // A dropped quote link is marked for recreation only while its
                                // taken link count exceeds its maximum and the application link is
                                // up; both the sender and its netlinkerList entry are flagged and
                                // the address is recorded by type.
                                if (linker != null && linker.Id != (int)ServerSource.None
                                    && linker.MaxLinkCount < linker.TakeLinkCount
                                    && AppLink != null && AppLink.IsEnabled())
                                {
                                    linker.IsNeedReCreate = true;
                                    QuoteLinker fLinker = netlinkerList[linker.Id];
                                    fLinker.IsNeedReCreate = true;
                                    AddOutimeQuoteLinke((int)fLinker.ServerType, e.ServerInfo.Address);
                                }
                                SetLinkerStatus((int)e.ServerInfo.ServerType, "行情服务", e.ServerInfo.Address, e.ServerInfo.Port.ToString(), false);
                                break;
                        }
                    }
                }
                // Events are forwarded here even when ServerInfo is null.
                RaiseNetEvent(e);
            }
            catch (Exception) { }
        }


        private static void AddOutimeQuoteLinke(int type, string address)
        {
            // An existing type has its address overwritten; a new type is added under a lock on
            // the dictionary.
            if (OutTimeQuoteLinker.ContainsKey(type))
            {
                OutTimeQuoteLinker[type] = address;
            }
            else
            {
                lock (OutTimeQuoteLinker)
                {
                    OutTimeQuoteLinker.Add(type, address);
                }
            }
        }

        private static void RemoveOutimeQuoteLinke(int type)
        {
            // Removing a type that is not present does nothing.
            if (OutTimeQuoteLinker.ContainsKey(type))
            {
                OutTimeQuoteLinker.Remove(type);
            }
        }

        /// <summary>
        /// 通知行情服务创建链接,只发生一次
        /// </summary>
        private static void NotifySendConnection()
        {
            // IsReSendedLogin makes this run once; later calls return without passing the server
            // list again.
            if (IsReSendedLogin) return;
            IsReSendedLogin = true;
            ReSetAppLinkerServerlist(ApplicationParamater.ServerList);
        }

        /// <summary>
        /// 将报价转换为可实际应用的数据并发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void netLinkers_QuoteMsg(object sender, QuoteTickEventArgs e)
        {
            //for Monitor
            if (TikQuote != null)
            {
                // Ticks are only converted when TikQuote has subscribers; a conversion giving null
                // or a MinValue time is dropped rather than raised.
                ResponseTikQuoteEventArgs args = new ResponseTikQuoteEventArgs(ComboTikQuote(e.Quote));
                if (args.TikQuote == null || args.TikQuote.Time == DateTime.MinValue) return;
                TikQuote(null, args);
            }

        }
    }
}
