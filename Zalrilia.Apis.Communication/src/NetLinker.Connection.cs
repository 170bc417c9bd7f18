/*
 * NetLinker drives one TcpLink connection. It builds login, logout, password-change, history-quote
 * and subscription packets and sends them over the link. It turns the link's callbacks into its
 * own component events: Response, NetEvents, Quote, HistoryQuoteReceive, QuoteControl and
 * QuoteControl2. Connect loads ServerList into the link, takes Id from the server types and opens
 * the connection. Login needs ConnectedEndPoint, which ResponseNetEvents and EpmTrader_Response
 * set from the link's remote address. Enabled and ConnectedEndPoint are shared state: the status
 * and response callbacks update them and Dispose clears Enabled. ReInitLinker and Close detach
 * every callback before the link is released.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.ObjectModel;
using System.Net;
using Zalrilia;
using System.IO;
using Zalrilia.Communication;
using Zalrilia.Messages;
using Zalrilia.Quote;
using Zalrilia.Diagnostics;
using ServerInfo = Zalrilia.Apis.Data.ServerInfo;
using ControlFunction = Zalrilia.Messages.ControlFunction;
using Zalrilia.Apis.Data;
using ApisMessages = Zalrilia.Apis.Messages;
using XmlData=Zalrilia.Messages;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.Messages;

namespace Zalrilia.Apis.Communication
{
    public partial class NetLinker
    {
        #region 应答包解析

        /// <summary>
        /// The value of Id that marks the application link in IsNeedReCreate and
        /// EpmTrader_ErrorMsg. Other members test Id against EpmTraderServerType.Application
        /// instead.
        /// </summary>
        private const int Application = 0;   // 当前应用程序占有的链路号

        #region 事件

        /// <summary>
        /// Each event keeps its handlers in the component's Events list under its own key object.
        /// The keys are static because only their identity matters; the handler lists themselves
        /// stay per instance.
        /// </summary>
        static object response = new object();
        /// <summary>
        /// 数据应答包
        /// </summary>
        public event EventHandler<ResponseEventArgs> Response
        {
            // Handlers added here are raised through Events[...].DynamicInvoke by the callbacks
            // further down, so an exception from a handler arrives wrapped in
            // TargetInvocationException.
            add { Events.AddHandler(response, value); }
            remove { Events.RemoveHandler(response, value); }
        }

        static object netEvents = new object();
        /// <summary>
        /// 通讯状态事件
        /// </summary>
        public event EventHandler<NetEventsEventArgs> NetEvents
        {
            add { Events.AddHandler(netEvents, value); }
            remove { Events.RemoveHandler(netEvents, value); }
        }

        static object quote = new object();
        /// <summary>
        /// 行情事件
        /// </summary>
        public event EventHandler<QuoteTickEventArgs> Quote
        {
            add { Events.AddHandler(quote, value); }
            remove { Events.RemoveHandler(quote, value); }
        }

        static object historyQuoteResponse = new object();
        /// <summary>
        /// 历史行情响应事件
        /// </summary>
        public event EventHandler<HistoryQuoteEventArgs> HistoryQuoteReceive
        {
            add { Events.AddHandler(historyQuoteResponse, value); }
            remove { Events.RemoveHandler(historyQuoteResponse, value); }
        }

        static object quoteControl = new object();
        /// <summary>
        /// 行情控制事件
        /// </summary>
        public event EventHandler<QuoteControlEventArgs> QuoteControl
        {
            add { Events.AddHandler(quoteControl, value); }
            remove { Events.RemoveHandler(quoteControl, value); }
        }

        /// <summary>
        /// QuoteControl2 is raised only from reckon messages, and always while quoteControl2Lock is
        /// held.
        /// </summary>
        static object quoteControl2 = new object();
        /// <summary>
        /// 行情控制事件
        /// </summary>
        public event EventHandler<QuoteControlPriecEventArgs> QuoteControl2
        {
            add { Events.AddHandler(quoteControl2, value); }
            remove { Events.RemoveHandler(quoteControl2, value); }
        }

        #endregion

        #region 应用程序首次登陆

        /// <summary>
        /// Static, so one value is shared by every NetLinker instance. On the application link,
        /// EpmTrader_ErrorMsg reads it to choose between an Enabled and a ReLoginSusscess event.
        /// Nothing in this class sets it to true.
        /// </summary>
        private static bool applicotionLogOn = false;
        public static bool ApplicotionLogOn
        {
            get { return NetLinker.applicotionLogOn; }
            set { NetLinker.applicotionLogOn = value; }
        }


        #endregion

        #region 连接/断开

        /// <summary>
        /// IPEndPoint 集合
        /// </summary>
        public Collection<Apis.Data.ServerInfo> ServerList
        {
            get
            {
                // Returns the live collection, so servers must be added to it before Connect,
                // which reads it through AddHost.
                return m_ServerList;
            }
        }

        /// <summary>
        /// Besides giving the link its hosts, each entry's ServerType is written into m_Id by
        /// AddHost.
        /// </summary>
        private Collection<Apis.Data.ServerInfo> m_ServerList = new Collection<Apis.Data.ServerInfo>();

        #endregion

        /// <summary>
        /// Set from the link's remote IP and port by ResponseNetEvents and EpmTrader_Response. It
        /// is null when that address is not in ServerList. SetLoginParam reads its Address and
        /// Port.
        /// </summary>
        private Apis.Data.ServerInfo m_ConnectedEndPoint;
        public Apis.Data.ServerInfo ConnectedEndPoint
        {
            get { return m_ConnectedEndPoint; }
        }
        

        /// <summary>
        /// Assigned in AddHost from the ServerType of each server in turn, so the last entry of
        /// ServerList decides it. Until Connect runs it is 0.
        /// </summary>
        private int m_Id;

        /// <summary>
        /// 通讯句柄Id
        /// </summary>
        /// Type类型枚举转成int，在此属性中返回
        public int Id
        {
            get { return m_Id; }
        }

        /// <summary>
        /// Set true by a Connected or ValidateSuccess status, or by a LoginValidate response on the
        /// application or modify-password link. Set false by Disabled events, disconnect statuses
        /// and Dispose. RequestApp checks it; RequestData does not.
        /// </summary>
        private bool m_Enabled;
        /// <summary>
        /// 连接是否可用
        /// </summary>
        public bool Enabled
        {
            get { return m_Enabled; }
        }

        private string m_checkCode;
        public string CheckCode
        {
            get { return m_checkCode; }
            set { m_checkCode = value; }
        }

        /// <summary>
        /// Kept after Login so that SetNewPassWord can rebuild both credentials and IsPassWord can
        /// compare against the password.
        /// </summary>
        private string useName = "";
        private string usePassWord = "";

        private string version = "";

        /// <summary>
        /// 当前通讯链路 (跨域调用)
        /// </summary>
        public TcpLink EpmTrader { 
            get { return epmTrader; }
            set { epmTrader = value; }
        }

        /// <summary>
        /// The relogin credential (relogin flag 1). ReLogin and SendNetLinkerEnablePacket resend
        /// it, and it stays null until Login(userName, ...) runs.
        /// </summary>
        private Datagram m_Credential;
        /// <summary>
        /// 登陆凭证
        /// </summary>
        public Datagram Credential
        {
            get { return m_Credential; }
            set { m_Credential = value; }
        }

        /// <summary>
        /// The logout packet, which Close sends on the application link just before the link is
        /// disposed.
        /// </summary>
        private Datagram m_CredentialLogOut;
        /// <summary>
        /// 退出登陆凭证
        /// </summary>
        public Datagram CredentialLogOut
        {
            get { return m_CredentialLogOut; }
            set { m_CredentialLogOut = value; }
        }

        private int m_MaxLinkCount;

        /// <summary>
        /// 获取在连接级别中交易中心的最大连接数
        /// </summary>
        public int MaxLinkCount
        {
            get { return m_MaxLinkCount; }
        }

        private int m_takelinkCount;

        /// <summary>
        /// 已被占用的交易中心连接数
        /// </summary>
        public int TakeLinkCount
        {
            get { return m_takelinkCount; }
            set { m_takelinkCount = value; }
        }

        private bool m_IsNeedReCreate;

        /// <summary>
        /// 连接成功后瑞使用原有的请求码重新登陆
        /// </summary>
        public bool IsNeedReCreate
        {
            get { return m_IsNeedReCreate; }
            set
            {
                // Writes are ignored on the application and modify-password links, so the flag
                // stays false there. For example, with Id equal to Application, setting true
                // leaves it false.
                if (Id != Application && Id != (int)EpmTraderServerType.ModifyPassword)
                {
                    m_IsNeedReCreate = value;
                }
            }
        }

        /// <summary>
        /// 当前使用的代理类信息
        /// </summary>
        public ProxyLink Proxy {
            // Reads and writes the current link directly. A value set here is not copied onto the
            // new link that InitLinker creates during ReInitLinker.
            get {
                return epmTrader.Proxy;
            }
            set {
                epmTrader.Proxy = value;
            }
        }

        #endregion

        /// <summary>
        /// 修改密码的临时变量
        /// </summary>
        private string newpassword = "";

        /// <summary>
        /// 构造方法
        /// </summary>
        public NetLinker()
        {
            // The link is created here, so EpmTrader and Proxy can be used before Connect.
            InitLinker();
        }

        /// <summary>
        /// Lock object that makes RequestData and SubscribeQuote send one at a time. Login,
        /// RequestApp, Send and Close call epmTrader.Send without taking it.
        /// </summary>
        private object RequestDate = new object();

        /// <summary>
        /// Held while QuoteControl2 handlers run, so concurrent reckon callbacks invoke them one
        /// after another.
        /// </summary>
        private object quoteControl2Lock = new object();

        public void ReInitLinker()
        {
            if (epmTrader != null)
            {
                // The old link is detached and released before InitLinker replaces it.
                epmTrader.ErrorMsg -= new TcpLink.ErrorMsgEventHandler(EpmTrader_ErrorMsg);
                epmTrader.HistoryQuote2 -= new TcpLink.HistoryQuote2EventHandler(EpmTrader_HistoryQuote2);
                epmTrader.Quote2 -= new TcpLink.Quote2EventHandler(EpmTrader_Quote2);
                epmTrader.Response -= new TcpLink.ResponseEventHandler(EpmTrader_Response);
                epmTrader.HQControlMsg -= new TcpLink.HQControlMsgEventHandler(EpmTrader_HQControlMsg);
                epmTrader.HQControlReckonMsg -= new TcpLink.HQControlReckonMsgEventHandler(epmTrader_HQControlReckonMsg);
                epmTrader.Dispose();
            }
            // The new link has no hosts loaded, so Connect has to run again to give it the servers
            // in ServerList.
            InitLinker();
        }

        public void ReLogin()
        {
            // Only the application and modify-password links resend the stored credential. Before
            // any Login, m_Credential is null and Login(Datagram) returns without sending.
            if (Id == (int)EpmTraderServerType.Application || Id == (int)EpmTraderServerType.ModifyPassword)
            {
                this.Login(m_Credential);
            }
        }

        /// <summary>
        /// 初始化接口
        /// </summary>
        private void InitLinker()
        {
            // Handlers are attached to a fresh TcpLink; ReInitLinker detaches and releases the old
            // one before calling this again.
            try
            {
                // An exception while creating or wiring the link is only logged. If epmTrader is
                // still null afterwards, Connect creates a plain TcpLink without these settings or
                // handlers.
                epmTrader = new TcpLink();
                epmTrader.EnbaleAllQuote = true;
                epmTrader.HeartbeatEnabled = true;
                epmTrader.HeartbeatInterval = 6000;
                epmTrader.ReConnectCount = 1;

                // Every handler attached here is also removed in ReInitLinker and Close. Keeping
                // the three lists the same prevents a released link from still calling into this
                // object.
                epmTrader.ErrorMsg += new TcpLink.ErrorMsgEventHandler(EpmTrader_ErrorMsg);
                epmTrader.HistoryQuote2 += new TcpLink.HistoryQuote2EventHandler(EpmTrader_HistoryQuote2);
                epmTrader.Quote2 += new TcpLink.Quote2EventHandler(EpmTrader_Quote2);
                epmTrader.Response += new TcpLink.ResponseEventHandler(EpmTrader_Response);
                epmTrader.HQControlMsg += new TcpLink.HQControlMsgEventHandler(EpmTrader_HQControlMsg);

                // 计价
                epmTrader.HQControlReckonMsg += new TcpLink.HQControlReckonMsgEventHandler(epmTrader_HQControlReckonMsg);
            }
            catch (System.Exception ex)
            {
                AddinConsole.FileLog.Write(ex);
            }
        }

        /// <summary>
        /// 关闭交易连接
        /// </summary>
        public void Close()
        {
            // 移除事件绑定
            epmTrader.ErrorMsg -= new TcpLink.ErrorMsgEventHandler(EpmTrader_ErrorMsg);
            epmTrader.HistoryQuote2 -= new TcpLink.HistoryQuote2EventHandler(EpmTrader_HistoryQuote2);
            epmTrader.Quote2 -= new TcpLink.Quote2EventHandler(EpmTrader_Quote2);
            epmTrader.Response -= new TcpLink.ResponseEventHandler(EpmTrader_Response);
            epmTrader.HQControlMsg -= new TcpLink.HQControlMsgEventHandler(EpmTrader_HQControlMsg);
            epmTrader.HQControlReckonMsg -= new TcpLink.HQControlReckonMsgEventHandler(epmTrader_HQControlReckonMsg);

            // Only the application link sends the logout packet. Retry is cleared first so
            // SendNetLinkerEnablePacket will not send the login again.
            if (Id == (int)EpmTraderServerType.Application)
            {
                try
                {
                    Retry = false;
                    // 先发了包，再Disponse链路
                    epmTrader.Send(m_CredentialLogOut);
                    AddinConsole.FileLog.Write(Id.ToString() + " 链路 用户退出登录.");
                }
                catch (Exception ex)
                {
                    AddinConsole.FileLog.Write(ex);
                }
            }

            // A failed logout send is caught above, so the link is still disposed and Enabled
            // cleared.
            Dispose(true);
        }

        #region 连接

        /// <summary>
        /// 连接操作,枚举是否具有可用连接结点
        /// </summary>
        public void Connect()
        {
            // Covers the case where InitLinker failed and left no link.
            if(epmTrader == null)
            {
                epmTrader = new TcpLink();
            }

            if(ServerList == null || ServerList.Count == 0)
            {
                throw new InvalidOperationException("请先设置准备连接的服务器列表[ServerList].");
            }
            // AddHost has to run before CreateConnect so that the link's hosts and Id are set when
            // its first callbacks arrive.
            AddHost();
            if (epmTrader.CreateConnect())
            {
                // Raising Enabled here does not set m_Enabled; it becomes true only through the
                // status or login-response callbacks. The Disabled branch does clear it.
                ResponseNetEvents(NetEventType.Enabled);
            }
            else
            {
                ResponseNetEvents(NetEventType.Disabled);
            }
        }

        /// <summary>
        /// A raw pass-through: no lock, no Enabled check, and exceptions reach the caller, unlike
        /// in RequestData.
        /// </summary>
        public void Send(Datagram datagram)
        {
            epmTrader.Send(datagram);
        }

        private void AddHost()
        {
            if (ServerList.Count == 0)
            {
                throw new ArgumentNullException("没有设置链路地址");
            }

            // Clearing first means a repeated Connect replaces the link's host list instead of
            // adding duplicates to it.
            epmTrader.ClearHost();

            foreach (Apis.Data.ServerInfo serverInfo in ServerList)
            {
                // For example, with servers of types Application then ModifyPassword, Id ends as
                // ModifyPassword.
                m_Id = (int)serverInfo.ServerType;
                epmTrader.AddHost(serverInfo);
            }
        }

        /// <summary>
        /// Defaults to false. SendNetLinkerEnablePacket resends the login only while it is true,
        /// and Close clears it.
        /// </summary>
        public bool Retry { get; set; }
        /// <summary>
        /// 当连接成功后，发送链路登陆包
        /// </summary>
        private void SendNetLinkerEnablePacket()
        {
            // 停止计时器
            StopConnectTimer();
            if (Retry)
            {
                // Only the application and modify-password links resend m_Credential.
                if (Id == (int)EpmTraderServerType.Application || Id == (int)EpmTraderServerType.ModifyPassword)
                    Login(m_Credential);
            } 
           
        }

        #endregion

        #region 验证及登陆

        public void Login(string userName, string password, string version)
        {
            // SetLoginParam needs the connected address and port. Without them this returns
            // silently, and nothing is stored or sent.
            if (ConnectedEndPoint == null)
                return;

            // Three variants of one packet: rs is the first login (relogin flag 0), credential the
            // relogin credential (flag 1), credentialLogOut the logout (DisConnect tag, flag 1).
            Datagram rs = SetLoginParam(userName, password, version, false, false);

            Datagram credential = SetLoginParam(userName, password, version, true, false);
            
            Datagram credentialLogOut = SetLoginParam(userName, password, version, true, true);

            // 重连验证凭证
            m_Credential = credential;
            if (epmTrader != null)
            {
                // The link keeps credential as well, so it can revalidate by itself after its own
                // reconnect.
                epmTrader.LoginValidDatagram = credential;
            }

            // 退出登录凭证
            m_CredentialLogOut = credentialLogOut;



            // 认证报文
            Login(rs);

            // Stored only after the login packet has been handed to Login(rs). A failed send is
            // logged there and does not stop these assignments.
            useName = userName;
            usePassWord = password;

            this.version = version;

            // 计时器
            StartConnectTimer();
        }

        /// <summary>
        /// Builds one login-family packet. The row values are, in order: tag2, user name, password,
        /// version, connected address, connected port and the relogin flag. For example, relogin
        /// true with logout false gives tag2 LoginValidate and flag "1". With logout true, tag2
        /// becomes DisConnect. The FunctionTag is always LoginValidateFuncCode; only tag2 tells
        /// login from logout.
        /// </summary>
        private Datagram SetLoginParam(string userName,string password,string version, bool relogin, bool logout)
        {
            int tag2 = (int)ControlFunction.LoginValidate;
            if (logout)
            {
                tag2 = (int)ControlFunction.DisConnect;
            }

            int r = 0;
            if (relogin)
            {
                r = 1;
            }

            // 组包
            XmlDataRow row = NetLinkerFunction.BuildXmlDataRow(RequestItemsType.RequestLogOnItems, new string[] { tag2.ToString(), userName,
            password, 
            version, 
            ConnectedEndPoint.Address.ToString(),
            ConnectedEndPoint.Port.ToString(),
            r.ToString()});

            // 组包
            DatagramPack p = new DatagramPack();
            p.SetFunctionTag((byte)ControlFunction.LoginValidateFuncCode);
            // tag2 is written both into the row and into the packet header.
            p.SetFunctionTag2((ushort)tag2);
            p.SetDataRow(row);

            // 登录
            return p.MakeDatagramByDataRow();
        }

        /// <summary>
        /// A null packet sends nothing. A send failure is logged, not rethrown, so the caller
        /// cannot tell that it failed.
        /// </summary>
        private void Login(Datagram rs)
        {
            if (rs == null)
                return;
            try
            {
                AddinConsole.FileLog.Write("发送登陆包");
                epmTrader.Send(rs);

            }
            catch (Exception)
            {
                AddinConsole.FileLog.Write(EntryType.Error, "发送登陆包异常");
            }
        }


        /// <summary>
        /// 密码比较临时方法
        /// </summary>
        public bool IsPassWord(string old)
        {
            // Returns true only when old equals the stored password. When the stored password is
            // empty, nothing matches.
            bool matches = false;

            if (usePassWord == "")
            {
                matches = false;
            }
            else if (old == usePassWord)
            {
                matches = true;
            }

            return matches;
        }
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="oldPassword">原密码</param>
        /// <param name="newPassword">目标密码</param>
        public void ModifyPassword(string userName, string oldPassword, string newPassword)
        {
            // Unlike SetLoginParam, tag2 goes only into the row; no FunctionTag2 is set on the
            // packet.
            int tag2 = (int)ControlFunction.ModifyPassWord;

            // 组包
            XmlDataRow row = NetLinkerFunction.BuildXmlDataRow(RequestItemsType.RequestModifyPassword, new string[] { tag2.ToString(), userName,
            oldPassword, newPassword});

            DatagramPack p = new DatagramPack();
            p.SetFunctionTag((byte)ControlFunction.ModifyPassWord);
            // The new password is held here until SetNewPassWord applies it. Until then,
            // usePassWord and both credentials keep the old one.
            newpassword = newPassword;
            p.SetDataRow(row);

            // The bool returned by RequestData is dropped, so a failed send shows up only in the
            // log.
            RequestData(p.MakeDatagramByDataRow());
        }

        /// <summary>
        /// Call after the server accepts the change, so the stored relogin and logout credentials,
        /// the link's as well, carry the new password.
        /// </summary>
        public void SetNewPassWord()
        {
            // If ModifyPassword was never called, newpassword is "". The stored password then
            // becomes "", and IsPassWord returns false for every input.
            usePassWord = newpassword;

            // 重连验证凭证
            Datagram credential = SetLoginParam(useName, usePassWord, version, true, false);
            m_Credential = credential;
            if (epmTrader != null)
            {
                // The link revalidates by itself after its own reconnect with this one.
                epmTrader.LoginValidDatagram = credential;
            }

            // 退出登录凭证
            m_CredentialLogOut = SetLoginParam(useName, usePassWord, version, true, true);
        }
        #endregion

        #region 请求数据

        //logon 响应前拦截方法
        public bool RequestApp(Datagram rs)
        {
            
                // Unlike RequestData, this refuses to send while Enabled is false and takes no
                // lock. It returns true as soon as Send returns without throwing.
                if (rs == null) return false;
                if (!Enabled) return false;
                try
                {
                    epmTrader.Send(rs);
                    
                    return true;
                }
                catch (Exception ex)
                {
                    AddinConsole.FileLog.Write(ex);
                }
                return false;
                
        }

        public bool RequestData(Datagram rs)
        {
      
           
                if (rs == null) return false;
                try
                {
                    // Holding RequestDate keeps this send from overlapping with one from
                    // SubscribeQuote.
                    lock (RequestDate)
                    {
                        epmTrader.Send(rs);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    AddinConsole.FileLog.Write(ex);
                }
                return false;
           
        }




        #region 行情请求

        /// <summary>
        /// 请求历史行情数据
        /// </summary>
        public void RequestHisQuoteData(XmlDataTable rows, int tag2 = 0)
        {
            // Only the first row of the table is packed. Each column is optional and falls back to
            // a default when absent.
            if (rows == null || rows.Count == 0)
                return;
            try
            {
                string historyType = string.Empty;
                Datagram rs = new Datagram();
                // The packet is marked as quote mode with session 0. Tag2 carries the caller's
                // tag2, which is 0 when it is omitted.
                rs.Mode = (int)EpmTraderDatagramMode.Quote;
                rs.SessionId = 0;
                rs.Tag = (byte)(ControlFunction.HistoryMerge30SecondQuote);
                rs.Tag2 = (ushort)tag2;
                if (rows.Count > 0)
                {
                    XmlDataRow row = rows[0];
                    // A first row with no columns returns without sending anything.
                    if (row.Count < 1)
                    {
                        return;
                    }

                    string goodCode = string.Empty;
                    string exchange = string.Empty;
                    byte groupId = 0;
                    string type = string.Empty;
                    string startTime = string.Empty;
                    string endTime = string.Empty;
                    string datalen = string.Empty;
                    Int16 dataLength = 0;
                    // Without StartTime or EndTime columns, both bounds default to midnight of the
                    // current local date.
                    DateTime start = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
                    DateTime end = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
                    if (row == null)
                    {
                        return;
                    }
                    if (row.Contains("ExchangeId"))
                    {
                        exchange = row["ExchangeId"].Value.ToString();
                    }
                    if (row.Contains("GoodsCode"))
                    {
                        goodCode = row["GoodsCode"].Value.ToString();
                    }
                    if (row.Contains("GoodsGroupId"))
                    {
                        groupId = byte.Parse(row["GoodsGroupId"].Value.ToString());
                    }
                    if (row.Contains("Type"))
                    {
                        // The Type column goes into historyType, which is passed to
                        // GetResQuoteHistoryData as its type argument; the local 'type' is not
                        // used.
                        historyType = row["Type"].Value.ToString();
                    }
                    if (row.Contains("StartTime"))
                    {
                        startTime = row["StartTime"].Value.ToString();
                        if (string.IsNullOrEmpty(startTime))
                        {
                            // An empty StartTime becomes the 1970-1-1 8:00 base that
                            // GetResQuoteHistoryData counts from, so it encodes as 0 seconds.
                            // DateTimeHelper.Parse is given the same base as its fallback.
                            start = DateTime.Parse("1970-1-1 8:00:00");
                        }
                        else
                        {
                            start = DateTimeHelper.Parse(startTime, DateTime.Parse("1970-1-1 8:00:00"));
                        }
                    }
                    if (row.Contains("EndTime"))
                    {
                        endTime = row["EndTime"].Value.ToString();
                        if (string.IsNullOrEmpty(endTime))
                        {
                            // An empty EndTime becomes the current server time, which
                            // DateTimeHelper.Parse also gets as its fallback.
                            end = ApplicationParamater.ServerTimeNow;
                        }
                        else
                        {
                            end = DateTimeHelper.Parse(endTime, ApplicationParamater.ServerTimeNow);
                        }
                    }
                    if (row.Contains("DataLen"))
                    {
                        datalen = row["DataLen"].Value.ToString();
                        if (string.IsNullOrEmpty(datalen))
                        {
                            dataLength = 0;
                        }
                        else
                        {
                            // A non-numeric or out-of-range DataLen throws here. The outer catch
                            // logs it and nothing is sent; byte.Parse on GoodsGroupId fails the
                            // same way.
                            dataLength = Int16.Parse(datalen);
                        }
                    }
                    // A ranking row (LinkerManager's sort requests) also carries the columns to rank
                    // by, Column1..Column10: they follow the record, one byte each.
                    List<byte> data = new List<byte>(GetResQuoteHistoryData(exchange, goodCode, groupId, historyType, dataLength, start, end));
                    for (int column = 1; column <= 10; column++)
                    {
                        byte columnCode;
                        if (row.Contains("Column" + column) && byte.TryParse(row["Column" + column].Value.ToString(), out columnCode))
                        {
                            data.Add(columnCode);
                        }
                    }
                    // For example, with columns Column1=3 and Column2=7, the packet is the 20-byte
                    // record followed by the bytes 3 and 7. Columns that are missing or not a byte
                    // are skipped.
                    rs.SetData(data.ToArray());

                }
                RequestData(rs);
            }
            catch (Exception ex)
            {
                AddinConsole.FileLog.Write(ex);
            }
        }

        /// <summary>
        /// 获取历史行情请求数据包
        /// </summary>
        public byte[] GetResQuoteHistoryData(string exchange, string goodcode, byte groupid, string type, short datalen, DateTime startDt, DateTime endDt)
        {
            // Record layout: exchange byte, group byte, type character as a byte, goods code as
            // UTF-8 padded left with spaces to 6, a 0 byte, datalen as 2 bytes, then start and end
            // as 4-byte second counts. For example, code "600" becomes "   600", making
            // 1+1+1+6+1+2+4+4 = 20 bytes. Codes longer than 6 are not cut, so the record grows.
            byte[] _data = null;

            goodcode = goodcode.PadLeft(6);

            // Seconds are counted from 1970-1-1 8:00 in local DateTime terms and cut to int. For
            // example, a start of 1970-1-2 8:00 gives 86400.
            TimeSpan spanS = startDt - Convert.ToDateTime("1970-1-1 8:00:00");
            TimeSpan spanE = endDt - Convert.ToDateTime("1970-1-1 8:00:00");
            byte[] startDateBt = BitConverter.GetBytes((int)spanS.TotalSeconds);
            byte[] endDatBt = BitConverter.GetBytes((int)spanE.TotalSeconds);

            using (MemoryStream ms = new MemoryStream())
            {
                // byte.Parse throws for an empty or non-numeric exchange or one above 255.
                // char.Parse needs exactly one character, so an absent Type column ("") throws.
                ms.WriteByte(byte.Parse(exchange));
                ms.WriteByte(groupid);
                ms.WriteByte(Convert.ToByte(char.Parse(type)));
                byte[] stt = Encoding.UTF8.GetBytes(goodcode);
                ms.Write(stt, 0, stt.Length);
                ms.WriteByte(0);
                // BitConverter writes in the machine's byte order; the same holds for the two
                // timestamps below.
                ms.Write(BitConverter.GetBytes(datalen), 0, 2);

                ms.Write(startDateBt, 0, 4);
                ms.Write(endDatBt, 0, 4);

                _data = ms.ToArray();
            }

            return _data;
        }
        /// <summary>
        /// 请求历史行情数据
        /// </summary>
        public void RequestQuoteData(int mf, XmlDataTable rows)
        {
            // A first row with more than 3 columns goes to the full history request, with mf as
            // tag2. Otherwise every row becomes a short 9-byte record.
            if (rows != null && rows.Count > 0 && rows[0].Count > 3)
            {
                RequestHisQuoteData(rows, mf);
                return;
            }
            if (rows == null)
                return;
            try
            {
                Datagram rs = new Datagram();
                rs.Tag = (byte)(ControlFunction.HistoryMerge30SecondQuote);
                rs.Tag2 = (ushort)mf;
                if (rows.Count > 0)
                {
                    List<byte> datalist = new List<byte>();
                    for (int i = 0; i < rows.Count; i++)
                    {
                        XmlDataRow row = rows[i];
                        if (row.Count < 1)
                        {
                            // The first row with no columns ends the loop; the rows before it are
                            // still packed and sent.
                            break;
                        }

                        string goodCode = string.Empty;
                        string exchange = string.Empty;
                        string type = string.Empty;
                        // A null row abandons the whole request without sending.
                        if (row == null)
                        {
                            return;
                        }

                        if (row.Contains("GoodsCode"))
                        {
                            goodCode = row["GoodsCode"].Value.ToString();
                        }
                        if (row.Contains("ExchangeId"))
                        {
                            exchange = row["ExchangeId"].Value.ToString();
                        }
                        if (row.Contains("Type"))
                        {
                            type = row["Type"].Value.ToString();
                        }
                        byte[] goodsbt = GetResQuoteHistoryData(exchange, goodCode, type);
                        if (goodsbt != null)
                        {
                            datalist.AddRange(goodsbt);
                        }
                    }
                    rs.SetData(datalist.ToArray());
                }
                // With an empty table no data is set on the datagram, and it is still sent.
                RequestData(rs);
            }
            catch (Exception ex)
            {
                AddinConsole.FileLog.Write(ex);
            }
        }

        public byte[] GetResQuoteHistoryData(string exchange, string goodcode, string type)
        {
            byte[] _data = null;

            // Same leading fields as the long record but without the group, length or times. For
            // example, exchange "1", type "A" and code "600" give 1+1+6+1 = 9 bytes.
            goodcode = goodcode.PadLeft(6);

            using (MemoryStream ms = new MemoryStream())
            {
                ms.WriteByte(byte.Parse(exchange));
                // Convert.ToByte throws OverflowException for a character above 255, where
                // AddSubscribe's cast silently keeps the low byte.
                ms.WriteByte(Convert.ToByte(char.Parse(type)));
                byte[] stt = Encoding.UTF8.GetBytes(goodcode);
                ms.Write(stt, 0, stt.Length);
                ms.WriteByte(0);
                _data = ms.ToArray();
            }
            return _data;
        }


        #endregion

        #region 订阅请求

        /// <summary>
        /// 订阅行情
        /// </summary>
        public void SubscribeQuote(XmlDataTable rows)
        {
            if (rows == null)
                return;
            try
            {
                Datagram rs = new Datagram();
                // Subscription uses the same Tag as history requests; Tag2 RealtimeAllFieldQuote
                // is what selects realtime all-field quotes.
                rs.Tag = (byte)(ControlFunction.HistoryMerge30SecondQuote);
                rs.Tag2 = (ushort)(ControlFunction.RealtimeAllFieldQuote);
                List<byte> datalist = new List<byte>();
                // Unlike RequestQuoteData, an empty table sends nothing.
                if (rows.Count > 0)
                {
                    for (int i = 0; i < rows.Count; i++)
                    {
                        XmlDataRow row = rows[i];
                        string goodCode = string.Empty;
                        string exchange = string.Empty;
                        string type = string.Empty;
                        // One null row drops the entire subscription, including rows already
                        // packed.
                        if (row == null)
                        {
                            return;
                        }
                        if (row.Contains("GoodsCode"))
                        {
                            goodCode = row["GoodsCode"].Value.ToString();
                        }
                        if (row.Contains("ExchangeId"))
                        {
                            exchange = row["ExchangeId"].Value.ToString();
                        }
                        if (row.Contains("Type"))
                        {
                            type = row["Type"].Value.ToString();
                        }
                        byte[] goodsbt = AddSubscribe(exchange, goodCode, type);
                        if (goodsbt != null)
                        {
                            datalist.AddRange(goodsbt);
                        }
                    }
                    rs.SetData(datalist.ToArray());
                    // Sends directly under the request lock instead of through RequestData, so a
                    // send exception reaches the outer catch and is logged there.
                    lock (RequestDate)
                    {
                        epmTrader.Send(rs);
                    }
                }

            }
            catch (Exception ex)
            {
                AddinConsole.FileLog.Write(ex);
            }
        }

        /// <summary>
        /// Builds the same 9-byte record as the three-argument GetResQuoteHistoryData. The type is
        /// cast with (byte), which keeps only the low byte of the character.
        /// </summary>
        public byte[] AddSubscribe(string exchange, string goodcode, string type)
        {
            byte[] _data = null;

            goodcode = goodcode.PadLeft(6);

            using (MemoryStream ms = new MemoryStream())
            {
                ms.WriteByte(byte.Parse(exchange));
                ms.WriteByte((byte)char.Parse(type));
                byte[] stt = Encoding.UTF8.GetBytes(goodcode);
                ms.Write(stt, 0, stt.Length);
                ms.WriteByte(0);
                _data = ms.ToArray();
            }
            return _data;
        }

        #endregion
        #endregion


        /// <summary>
        /// 请求即期数据
        /// </summary>
        public void RequestForecast(int functioncode, byte[] param)
        {
            if (!Enabled)
                return;
        }

        #region 事件处理

        #region 链路通讯状态
        /// <summary>
        /// 通讯处理
        /// </summary>
        /// <param name="code">通讯码</param>
        private void ResponseNetEvents(NetEventType code)
        {
            // Only Disabled changes Enabled here; Enabled and the other codes leave the flag as it
            // was.
            if (code == NetEventType.Disabled)
            {
                m_Enabled = false;
            }

            if (epmTrader != null)
            {
                // The link's current remote IP and port are looked up in ServerList. With no
                // match, currentServerInfo and ConnectedEndPoint both become null, and later Login
                // calls return early.
                currentServerInfo = GetServerInfoByAdress(epmTrader.RemoteIP, epmTrader.RemotePort);
            }

            m_ConnectedEndPoint = currentServerInfo;
            if (Events[netEvents] != null)
            {
                // DynamicInvoke runs the handlers on the caller's thread. An exception in one of
                // them reaches the link callback wrapped in TargetInvocationException.
                Events[netEvents].DynamicInvoke(this, new NetEventsEventArgs(currentServerInfo, (int)code));
            }
        }

        /// <summary>
        /// 获取主服务器地址
        /// </summary>
        private ServerInfo GetMainServer()
        {
            ServerInfo result = null;
            foreach (ServerInfo serverInfo in ServerList)
            {
                if (ServerList.Count == 1)
                {
                    result = serverInfo;
                }
                else
                {
                    if (serverInfo.Level == ServerLevel.Main)
                    {
                        result = serverInfo;
                        break;
                    }
                    else
                    {
                        result = serverInfo;
                        break;
                    }
                }
            }

            return result;
        }

        private ServerInfo GetServerInfoByAdress(string address, short port)
        {
            ServerInfo result = null;
            // Returns the first server whose address string and port equal the given ones, or null
            // if none does.
            foreach (ServerInfo serverInfo in ServerList)
            {
                if (serverInfo.Address == address && serverInfo.Port == port)
                {
                    result = serverInfo;
                    break;
                }
            }

            return result;
        }

        #endregion
        /// <summary>
        /// 中心通讯代码处理
        /// </summary>
        private void EpmTrader_ErrorMsg(int lFunCode, Datagram pRs)
        {
            // A NetworkLinkerStatus packet overrides lFunCode with a status derived from its Tag2.
            // Any other packet, or a null one, passes lFunCode through as the status. For example,
            // Tag2 DeLink gives DisconnectByServerTimer, which raises Disabled.
            if (pRs != null && pRs.Tag == (int)EpmTraderDatagramType.NetworkLinkerStatus)
            {
                switch ((ControlFunction)pRs.Tag2)
                {
                    case ControlFunction.KickedOutByArchitect:
                    case ControlFunction.KickedOutByAdmin:
                    case ControlFunction.LoginedTradersFull:
                    case ControlFunction.IllegalLogon:
                    case ControlFunction.ConnectionFull:
                    case ControlFunction.LoginedUserLocked:
                    case ControlFunction.ServerTimeOut:
                    case ControlFunction.TraderIDLenthError:
                    case ControlFunction.TraderPengInfoLengthError:
                    case ControlFunction.TraderMultiUseingError:
                    case ControlFunction.ValidateFail:
                        lFunCode = (int)NetLinkerStatus.Disconnect;
                        break;
                    case ControlFunction.Disconnected:
                        lFunCode = (int)NetLinkerStatus.UserLosed;
                        break;
                    case ControlFunction.ServerClosed:
                        lFunCode = (int)NetLinkerStatus.ServerLosed;
                        break;
                    case ControlFunction.DeLink:
                        lFunCode = (int)NetLinkerStatus.DisconnectByServerTimer;
                        break;
                    case ControlFunction.LoginValidateSuccessful:
                        lFunCode = (int)NetLinkerStatus.ValidateSuccess;
                        break;
                    case ControlFunction.LoginValidateFail:
                    case ControlFunction.LogoutFinish:
                        lFunCode = (int)NetLinkerStatus.ValidateFailed;
                        break;
                    // Any Tag2 not listed above is treated as a plain Disconnect.
                    default:    // ConnectionFull、LoginedUserLocked、ServerTimeOut、TraderIDLenthError、 
                        // TraderPengInfoLengthError、ValidateFail、TraderMultiUseingError、IllegalLogon
                        lFunCode = (int)NetLinkerStatus.Disconnect;
                        break;
                }
            }

            switch ((NetLinkerStatus)lFunCode)
            {
                case NetLinkerStatus.Connected:
                case NetLinkerStatus.ValidateSuccess:
                    {
                        // Enabled is set before the event so that handlers already see the link as
                        // usable.
                        m_Enabled = true;

                        // On the application link, the first connect raises Enabled. Once callers
                        // have set ApplicotionLogOn, the same status raises ReLoginSusscess
                        // instead.
                        if (Id == Application && !ApplicotionLogOn)
                        {
                            ResponseNetEvents(NetEventType.Enabled);
                            return;
                        }

                        // 断线重连，手动重连请求包需要重发
                        if (Id == Application && ApplicotionLogOn)
                        {
                            ResponseNetEvents(NetEventType.ReLoginSusscess);
                            return;
                        }

                        if (Id == (int)EpmTraderServerType.ModifyPassword)
                        {
                            ResponseNetEvents(NetEventType.Enabled);
                            return;
                        }

                        ResponseNetEvents(NetEventType.Enabled);
                        break;
                    }
                case NetLinkerStatus.Disconnect:
                case NetLinkerStatus.DisconnectByServerTimer:
                case NetLinkerStatus.UserLosed:
                case NetLinkerStatus.ServerLosed:
                case NetLinkerStatus.ValidateFailed:
                    {
                        // Every disconnect-like status is logged with the remote endpoint, then
                        // clears Enabled and raises Disabled.
                        AddinConsole.FileLog.Write(Id.ToString() + " 链路 断开." + epmTrader.RemoteIP.ToString() + ":" + epmTrader.RemotePort.ToString());
                        m_Enabled = false;
                        ResponseNetEvents(NetEventType.Disabled);
                        break;
                    }
                // An already-logged-on user leaves Enabled unchanged and only raises UserLogOn.
                case NetLinkerStatus.UserAlreadyLogOn:
                    {
                        AddinConsole.FileLog.Write(Id.ToString() + " 链路 用户已经登录." + epmTrader.RemoteIP.ToString() + ":" + epmTrader.RemotePort.ToString());
                        ResponseNetEvents(NetEventType.UserLogOn);
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 历史行情应答
        /// </summary>
        private void EpmTrader_HistoryQuote2(object aryData, int lSize)
        {


            // aryData must be a byte[]; the cast throws otherwise. lSize is passed on unchanged.
            if (Events[historyQuoteResponse] != null)
            {
                Events[historyQuoteResponse].DynamicInvoke(this,
                   new HistoryQuoteEventArgs((byte[])aryData, lSize));
            }
        }

        /// <summary>
        /// 行情数据返回
        /// </summary>
        private void EpmTrader_Quote2(Datagram pRs)
        {
            // The ticks are decoded even when nobody is subscribed. A handler that throws ends
            // delivery of the remaining ticks of this batch, and the exception is only logged.
            QuoteTik[] tiks = QuoteConverter.FromBuffer(epmTrader.TcpPoint.Resolver.ToByteArray(pRs));

            if (Events[quote] != null)
            {
                try
                {
                    if (tiks != null)
                        foreach (QuoteTik tik in tiks)
                        {
                            Events[quote].DynamicInvoke(this, new QuoteTickEventArgs(tik));
                        }
                }
                catch (Exception ex)
                {
                    AddinConsole.FileLog.Write(ex);
                }
            }
        }

        /// <summary>
        /// 返回交易系统的返回处理
        /// </summary>
        private void EpmTrader_Response(int lFunCode, Datagram pRs)
        {
            // A LoginValidate response on the application or modify-password link makes the link
            // usable. The two blocks differ only in their log text.
            if (Id == (uint)EpmTraderServerType.Application && lFunCode == (int)ControlFunction.LoginValidate)
            {
                m_Enabled = true;

                currentServerInfo = GetServerInfoByAdress(epmTrader.RemoteIP, epmTrader.RemotePort);
                m_ConnectedEndPoint = currentServerInfo;

                AddinConsole.FileLog.Write(Id.ToString() + " 链路 返回登陆包.");


            }
            if (Id == (uint)EpmTraderServerType.ModifyPassword
                && lFunCode == (int)ControlFunction.LoginValidate)
            {
               
                    m_Enabled = true;
                    currentServerInfo = GetServerInfoByAdress(epmTrader.RemoteIP, epmTrader.RemotePort);
                    m_ConnectedEndPoint = currentServerInfo;

                    AddinConsole.FileLog.Write(Id.ToString() + " 链路 成功登录密码修改服务.");
            }

            // The endpoint is refreshed for every response, whatever its function code.
            currentServerInfo = GetServerInfoByAdress(epmTrader.RemoteIP, epmTrader.RemotePort);
            m_ConnectedEndPoint = currentServerInfo;

            // Every response is forwarded, login responses included, after Enabled and the
            // endpoint have been updated.
            if (Events[response] != null)
            {
                Events[response].DynamicInvoke(this,
                  new ResponseEventArgs(lFunCode, pRs));
            }
        }

        private void EpmTrader_HQControlMsg(byte[] data)
        {
            // The parsed group is wrapped as a single GoodInfo inside an NArrayGoodsInfo. A
            // message of an unrecognised length raises no event.
            NArrayGoodsInfo gia = new NArrayGoodsInfo();

            // 解析
            ExchangeGoodGroupInfo groupInfo = ResolverQuoteControl(data);

            if (groupInfo == null)
            {
                return;
            }
            GoodInfo goodInfo = new GoodInfo();
            goodInfo.ExchangeCode = groupInfo.ExchangeCode;
            goodInfo.GoodsGroupCode = groupInfo.GoodsGroupCode;
            goodInfo.HqTradeStatus = groupInfo.HqTradeStatus;
            goodInfo.HqTradeDate = groupInfo.HqTradeDate;
            gia.Goods.Add(goodInfo);

            if (Events[quoteControl] != null)
            {
                Events[quoteControl].DynamicInvoke(this,
                    new QuoteControlEventArgs(gia));
            }
        }

        public static ExchangeGoodGroupInfo ResolverQuoteControl(byte[] buff)
        {
            // Decodes by buffer length. A 128-byte buffer gives the exchange code as an int at
            // offset 88, group 0, status from byte 13 and date text from offset 96. A 132-byte
            // buffer also gives the group at 92 and the date from 100. A 234-byte buffer gives
            // only the status and the date from 202, leaving the exchange and group at their
            // defaults. Any other length returns null.
            ExchangeGoodGroupInfo groupInfo = new ExchangeGoodGroupInfo();

           
             Encoding encoding=Encoding.GetEncoding("gb2312");


            if (buff.Length == 128)
            {
              
                groupInfo.ExchangeCode = BitConverter.ToInt32(buff, 88);
                groupInfo.GoodsGroupCode = 0;
                groupInfo.HqTradeStatus = buff[13];
                string s = encoding.GetString(buff, 96, 30);
                // The date is the GB2312 text up to its first NUL. If no NUL lies within the 30
                // bytes, IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
                groupInfo.HqTradeDate = s.Substring(0, s.IndexOf('\0'));
            }
            else if (buff.Length == 132)
            {
                groupInfo.ExchangeCode = BitConverter.ToInt32(buff, 88);
                groupInfo.GoodsGroupCode = BitConverter.ToInt32(buff, 92);
                groupInfo.HqTradeStatus = buff[13];
                string s = encoding.GetString(buff, 100, 30);
                groupInfo.HqTradeDate = s.Substring(0, s.IndexOf('\0'));
            }
            else if (buff.Length == 234)
            {
                groupInfo.HqTradeStatus = buff[13];
                string s = encoding.GetString(buff, 202, 30);
                groupInfo.HqTradeDate = s.Substring(0, s.IndexOf('\0'));
            }
            else
            {
                return null;
            }

            return groupInfo;
        }

        /// <summary>
        /// 以行情走势状态数据处理
        /// </summary>
        private void epmTrader_HQControlReckonMsg(byte[] data)
        {
            // Same decoding as EpmTrader_HQControlMsg, but wrapped in the Reckon types and raised
            // as QuoteControl2.
            NArrayGoodsInfoReckon gia = new NArrayGoodsInfoReckon();

            // 解析
            ExchangeGoodGroupInfo groupInfo = ResolverQuoteControl(data);

            if (groupInfo == null)
            {
                return;
            }
            GoodInfoReckon goodInfo = new GoodInfoReckon();
            goodInfo.ExchangeCode = groupInfo.ExchangeCode;
            goodInfo.GoodsGroupCode = groupInfo.GoodsGroupCode;
            goodInfo.HqTradeStatus = groupInfo.HqTradeStatus;
            goodInfo.HqTradeDate = groupInfo.HqTradeDate;
            gia.Goods.Add(goodInfo);
            // The lock is held while the handlers run, so a slow handler delays other reckon
            // callbacks.
            lock (quoteControl2Lock)
            {
                if (Events[quoteControl2] != null)
                {
                    Events[quoteControl2].DynamicInvoke(this,
                        new QuoteControlPriecEventArgs(gia));
                }
            }
        }

        #endregion

        #region 释放连接

        /// <summary>
        /// 释放
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Close calls this after detaching handlers and sending logout. Calling Dispose
            // directly skips both steps.
            if (disposing)
            {
                if (epmTrader != null)
                {
                    epmTrader.Dispose();
                    AddinConsole.FileLog.Write(Id.ToString() + " 链路 断开会话.");
                }
            }

            // Enabled is cleared on both paths, even when disposing is false.
            m_Enabled = false;

            // Component's Dispose removes the component from its container and raises its Disposed
            // event.
            base.Dispose(disposing);
        }

        #endregion
    }
}
