/*
 * Keeps a client connection to one of several servers, repairs it in the background, and routes
 * received datagrams to delegate callbacks by their primary function code. CreateConnect tries
 * HostList in order through Connect, which opens a new TcpPoint on a worker thread and hooks its
 * DatagramReceived and StateChanged events; the host that answers is moved to index 0, so Host
 * reflects it. Every link that has called CreateConnect sits in a static list shared by all
 * instances until Dispose removes it. A static timer, started by StartLinkRepair, and socket
 * errors both run CheckAndRepairLink, which reconnects dropped links on new threads with a growing
 * back-off. ReConnect replays the login datagram and the last datagram recorded by Send.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using System.Diagnostics;
using Zalrilia.Communication;
using Zalrilia.Messages;
using System.Net.Sockets;
using Zalrilia.Diagnostics;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Messages;

namespace Zalrilia.Apis.Communication
{
    /// <summary> 
    /// TCP链路类
    /// </summary> 
    public class TcpLink
    {
        public delegate void ConnectingInfoEventHandler(ServerInfo info, bool connected);
        public delegate void ErrorMsgEventHandler(int lFunCode, Datagram pRs);
        public delegate void HQControlMsgEventHandler(byte[] pRs);
        public delegate void HQControlReckonMsgEventHandler(byte[] pRs);
        public delegate void HistoryQuote2EventHandler(Object aryData, int lSize);
        public delegate void Quote2EventHandler(Datagram pRs);
        public delegate void ResponseEventHandler(int lFunCode, Datagram pRs);
        /// <summary>
        /// Set only by Dispose. Once true, CreateConnect, Connect's retry loop and Connect's wait
        /// all stop at their next check.
        /// </summary>
        private bool IsExit = false;
        /// <summary>
        /// Static registry of links, guarded by locking the list itself; CheckAndRepairLink sweeps
        /// it.
        /// </summary>
        private static List<TcpLink> TcpLinkCollect = new List<TcpLink>();//所有连接
        /// <summary>
        /// Builds the shared timer with a 60-second period and CheckAndRepairLink as its handler,
        /// but does not start it; StartLinkRepair does. Changing CheckTime afterwards does not
        /// alter this timer's interval.
        /// </summary>
        static TcpLink()
        {
            CheckTime = 60000;//毫秒数
            CheckLinkTimer = new System.Timers.Timer(CheckTime);
            CheckLinkTimer.Elapsed +=new ElapsedEventHandler(ElapsedEventHandler);
        }

        #region 事件
        /// <summary> 
        /// 在链接服务器时触发
        /// </summary> 
        public static ConnectingInfoEventHandler ConnectingInfo
        {
            get;
            set;
        }

        /// <summary> 
        /// 错误
        /// </summary> 
        public ErrorMsgEventHandler ErrorMsg { get; set; }

        /// <summary> 
        /// 历史行情返回值
        /// </summary> 
        public HistoryQuote2EventHandler HistoryQuote2 { get; set; }

        /// <summary> 
        /// 实时行情返回值
        /// </summary> 
        public Quote2EventHandler Quote2 { get; set; }

        /// <summary> 
        /// 应答
        /// </summary> 
        public ResponseEventHandler Response { get; set; }

        /// <summary> 
        /// 原生行情服务器请求返回值
        /// </summary> 
        public HQControlMsgEventHandler HQControlMsg { get; set; }

        /// <summary> 
        /// 原生行情服务器请求推测返回值
        /// </summary> 
        public HQControlReckonMsgEventHandler HQControlReckonMsg { get; set; }
        #endregion

        #region 属性
        /// <summary>
        /// Index 0 is the current server, because CreateConnect swaps the host that answered into
        /// that slot.
        /// </summary>
        private List<ServerInfo> m_HostList = new List<ServerInfo>();

        /// <summary> 
        /// 服务器列表
        /// </summary> 
        public List<ServerInfo> HostList
        {
            get
            {
                // Setting HostList to null is tolerated; the next read replaces it with an empty
                // list.
                if (m_HostList == null)
                {
                    m_HostList = new List<ServerInfo>();
                }
                return m_HostList;
            }
            set
            {
                m_HostList = value;
            }
        }

        /// <summary> 
        /// 取当前服务器信息
        /// </summary> 
        public ServerInfo Host
        {
            get
            {
                // Null when no server is configured; ReConnect and CheckAndRepairLink test for
                // that before reading ServerType.
                if ((HostList == null) || (HostList.Count <= 0))
                {
                    return null;
                }
                return HostList[0];
            }
        }

        /// <summary> 
        /// 是否可用
        /// </summary> 
        public bool IsEnable { get; set; }

        /// <summary> 
        /// TCP或HTTP网络
        /// </summary> 
        public TcpPoint TcpPoint { get; set; }

        /// <summary> 
        /// 开启测试
        /// </summary> 
        public bool EnableTestSpeed { get; set; }

        public ProxyLink Proxy { get; set; }

        /// <summary> 
        /// 行情模式,1新版行情,0经典
        /// </summary> 
        public int QuoteMode { get; set; }

        /// <summary> 
        /// 是否启用全推
        /// </summary> 
        public bool EnbaleAllQuote { get; set; }

        /// <summary> 
        /// 启用调试
        /// </summary> 
        public bool Debug { get; set; }

        /// <summary> 
        /// 已经登录过一次
        /// </summary> 
        public bool IsLoginValid { get; set; }

        /// <summary> 
        /// 登录验证报文
        /// </summary> 
        public Datagram LoginValidDatagram { get; set; }

        /// <summary>
        /// 远程IP
        /// </summary>
        public string RemoteIP
        {
			get
			{
				// Starts from the configured Host address, then prefers the socket's actual remote
				// endpoint. Any exception while reading the endpoint leaves the configured value
				// in place. With neither a host nor a socket, the result is an empty string.
				string result = string.Empty;
				if (Host != null)
					result = Host.Address;
				try
				{
					result = TcpPoint == null ? result : TcpPoint.RemoteEndPoint.Address.ToString();
				}
				catch { }
				return result;
			}
        }

        /// <summary>
        /// 远程端口
        /// </summary>
        public short RemotePort
        {
			get
			{
				// Same fallback as RemoteIP, giving 0 when no host is configured; the endpoint
				// port is cast to short.
				short result = 0;
				if (Host != null)
					result = Host.Port;
				try
				{
					result = TcpPoint == null ? result : (short)TcpPoint.RemoteEndPoint.Port;
				}
				catch { }
				return result;
			}
        }

        /// <summary>
        /// 远程服务器配置
        /// </summary>
        public ServerInfo RemoteServerInfo { get; set; }

        /// <summary> 
        /// 最近发送的报文
        /// </summary> 
        public Datagram LastDatagram { get; set; }

        /// <summary>
        /// Back-off threshold for CheckAndRepairLink: once CurrentConnectCount exceeds this value,
        /// sweeps skip the link instead of reconnecting it.
        /// </summary>
        public int MaxReConnectCount = 3;
        /// <summary>
        /// Starts at 1. A successful background reconnect resets it to 1, and each failed one
        /// raises it by 1.
        /// </summary>
        public int CurrentConnectCount = 1;//当前尝试重连次数

        private int m_ReConnectCount = 1;

        /// <summary>
        /// Number of tries Connect makes per host on its worker thread.
        /// </summary>
        public int ReConnectCount
        {
            get
            {
                return m_ReConnectCount;
            }
            set
            {
                if (value < 1)
                {
                    m_ReConnectCount = value;
                }
                else
                {
                    m_ReConnectCount = value;
                }
            }
        }

        private int m_HeartbeatInterval = 3;
        /// <summary> 
        /// 心跳间隔
        /// </summary>
        public int HeartbeatInterval
        {
            get
            {
                return m_HeartbeatInterval;
            }
            set
            {
                // Values below 1 are clamped to 1, so 0 or -5 become 1. Connect sets the socket's
                // own interval to 6 and enables its heartbeat without reading this property or
                // HeartbeatEnabled.
                if (value < 1)
                {
                    m_HeartbeatInterval = 1;
                }
                else
                {
                    m_HeartbeatInterval = value;
                }
            }
        }

        /// <summary> 
        /// 启用发送心跳报文
        /// </summary> 
        public bool HeartbeatEnabled { get; set; }

        /// <summary> 
        /// 尝试重新连接服务器
        /// </summary> 
        public bool ReConnect()
        {
            // After a successful CreateConnect, the login datagram goes out first if a login has
            // happened, then LastDatagram is replayed; for an ALL_QUOTE server nothing further is
            // replayed. Send ignores null datagrams, so a missing login or last datagram only
            // skips that step.
            if ((HostList == null) || (HostList.Count < 0))
            {
                return false;
            }
            if (CreateConnect())
            {
                if (IsLoginValid)
                {
                    Send(LoginValidDatagram);
                }
                if ((Host != null) && (Host.ServerType == ServerType.ALL_QUOTE))
                    return true;
                Send(LastDatagram);
                return true;
            }
            return false;
        }
        #endregion

        #region 方法


        /// <summary>
        /// Hosts are appended, so one added here is tried after all existing ones unless a later
        /// successful connect moves it to the front.
        /// </summary>
        internal void AddHost(ServerInfo info)
        {
            HostList.Add(info);
        }

        internal void AddHost(ServerType type, string ip, short port)
        {
            //低优先级
            HostList.Add(new ServerInfo(type, ip, port, ServerLevel.LOW));
        }

        internal void AddHost(ServerType type, string ip, short port, ServerLevel level)
        {
            HostList.Add(new ServerInfo(type, ip, port, level));
        }

        /// <summary> 
        /// 创建链路
        /// </summary> 
        public bool CreateConnect()
        {
            // The lock covers only the registration check; the host loop runs outside it.
            lock (TcpLinkCollect)
            if (!TcpLinkCollect.Contains(this))
            {
                TcpLinkCollect.Add(this);
            }
            // Hosts are tried in list order, each through Connect with its own retries. Example:
            // with [A, B, C], A failing and B answering, the list becomes [B, A, C] and true is
            // returned. If every host fails, false is returned and the order is unchanged.
            for (int i = 0; i < HostList.Count; i++)
            {
                if (IsExit)
                {
                    return false;
                }
                if (Connect(HostList[i]))
                {
                    #region 第1次链接成功则不更换服务器链路
                    if (i == 0)
                    {
                        return true;
                    }
                    #endregion

                    #region 将链接成功的服务器转到第1位
                    ServerInfo firstHost = HostList[0];
                    HostList[0] = HostList[i];
                    HostList[i] = firstHost;
                    IsEnable = true;
                    return true;
                    #endregion
                }
            }
            return false;
        }

        /// <summary> 
        /// 连接服务器
        /// </summary> 
        private bool Connect(ServerInfo info)
        {
            // IsEnable stays false until a socket opens, so Send drops datagrams during the
            // attempt.
            IsEnable = false;
            if (info == null)
            {
                return false;
            }
            bool isSuccess = false;
            bool isFinish = false;
            // The tries run on their own thread so a blocking Open can be abandoned after the
            // timeout below; isSuccess and isFinish are the only results shared back to the
            // caller.
            Thread connectThread = new Thread(new ThreadStart(delegate {
                // Up to ReConnectCount tries. isFinish is set after every try, whether it
                // succeeded or not, and a success ends the loop.
                for (int k = 0; k < ReConnectCount; k++)
                {
                    try
                    {
                        if (IsExit)
                        {
                            break;
                        }
                        AddinConsole.FileLog.Write("尝试连接:"+info.ServerType+" "+info.Address+":"+info.Port);
                        if (TcpPoint != null)
                        {
                            // The earlier socket is closed and detached, so it neither stays open
                            // nor calls into this link.
                            TcpPoint.DatagramReceived -= new EventHandler<DatagramEventArgs>(TcpPoint_DatagramReceived);
                            TcpPoint.StateChanged -= new EventHandler<CommunicationStateEventArgs>(TcpPoint_StateChanged);
                            TcpPoint.Dispose();
                        }
                        // The new socket is stored in the TcpPoint property before Open, so Send
                        // and RemoteIP see it at once.
                        TcpPoint = new TcpPoint(info.Address, info.Port);
                        TcpPoint.HeartbeatInterval = 6;
                        TcpPoint.HeartbeatEnabled = true;
                        #region 注册事件
                        TcpPoint.DatagramReceived += new EventHandler<DatagramEventArgs>(TcpPoint_DatagramReceived);
                        TcpPoint.StateChanged += new EventHandler<CommunicationStateEventArgs>(TcpPoint_StateChanged);
                        #endregion

                        // If Open throws, IsEnable and isSuccess stay false and the catch reports
                        // the failure.
                        TcpPoint.Open();
                        IsEnable = true;
                        isSuccess = true;
                        if (ConnectingInfo != null)
                        {
                            // ConnectingInfo is static, so one handler hears about connects of
                            // every link.
                            ConnectingInfo(info, true);
                        }
                        AddinConsole.FileLog.Write(info.ServerType + " " + info.Address + ":" + info.Port + ",连接成功");
                    }
                    catch (Exception)
                    {
                        if (ConnectingInfo != null)
                        {
                            ConnectingInfo(info, false);
                        }

                        AddinConsole.FileLog.Write(info.ServerType + " " + info.Address + ":" + info.Port + ",连接失败");
                    }
                    isFinish = true;
                    if (isSuccess)
                    {
                        break;
                    }
                }
            }));
            connectThread.Start();
            // Wait at most 4 seconds, checking every 10 ms, for the first attempt to finish.
            for (int i = 0; i < 400; i++)
            {
                Thread.Sleep(10);
                if (isFinish||IsExit)
                {
                    break;
                }
            }
            // The wait ends on the first finished try or on exit, and isSuccess as it stands then
            // is returned. Only when no try finished within the 4 seconds is the host reported as
            // failed and the thread aborted.
            if (!isFinish)
            {
                if (ConnectingInfo != null)
                {
                    ConnectingInfo(info, false);
                }
                AddinConsole.FileLog.Write(info.ServerType + " " + info.Address + ":" + info.Port + ",4s无响应，连接失败");
                connectThread.Abort();
            }
            return isSuccess;
        }

        /// <summary>
        /// Only the ERROR state is acted on; other transitions are ignored here.
        /// </summary>
        void TcpPoint_StateChanged(object sender, CommunicationStateEventArgs e)
        {
            if (e.State == CommunicationState.ERROR)
            {
                if (ConnectingInfo != null)
                {
                    // A socket error is reported with connected false, then the repair check runs at
                    // once on this thread instead of waiting for the timer.
                    ConnectingInfo(Host, false);
                }
                //如果没有重连程序
                MethodInvoker mi = new MethodInvoker(CheckAndRepairLink);
                // Runs the static sweep synchronously on the thread that raised the event. It
                // therefore waits for checkAndRepairLinkLock if a timer sweep is running, and it
                // re-checks every registered link, not just this one.
                mi.Invoke();
            }
        }

        /// <summary> 
        /// 接收报文
        /// </summary> 
        private void TcpPoint_DatagramReceived(object sender, DatagramEventArgs e)
        {
            try
            {
                Datagram datagram = e.Datagram;
                // Tag selects the handler. Tag2 is what ErrorMsg and Response receive as their
                // function code.
                PrimaryFunction pFuncCode = (PrimaryFunction)datagram.Tag;
                SubFunction subFunction = (SubFunction)datagram.Tag2;
                Byte[] buf = datagram.GetData();
                // Each code reaches at most one delegate and then returns. Codes listed in neither
                // switch, and codes whose delegate is null, are dropped silently.
                switch (pFuncCode)
                {
                    case PrimaryFunction.ExecResult:
                        if (ErrorMsg != null)
                        {
                            ErrorMsg(datagram.Tag2, datagram);
                        }
                        return;

                    case PrimaryFunction.UserManagement:
                    case PrimaryFunction.CustomerFund:
                    case PrimaryFunction.CustomerPosition:
                    case PrimaryFunction.CustomerOrder:
                    case PrimaryFunction.CustomerDeliver:
                    case PrimaryFunction.CustomerAccountInfo:
                    case PrimaryFunction.CustomerPositonKeep:
                    case PrimaryFunction.CommodityQuote:
                    case PrimaryFunction.KPITEM:
                    case PrimaryFunction.FormulaConist:
                    case PrimaryFunction.ProxyManage:
                    case PrimaryFunction.AlertMoneyHisAnalyze:
                    case PrimaryFunction.CustomerMsg:
                        if (Response != null)
                        {
                            Response(datagram.Tag2, datagram);
                        }
                        return;

                    case PrimaryFunction.HQControlReckon:
                        if (HQControlReckonMsg != null)
                        {
                            HQControlReckonMsg(TcpPoint.Resolver.ToByteArray(datagram));
                        }
                        return;
                }
                switch (pFuncCode)//链路管理回传值
                {
                    case PrimaryFunction.LinkManagement:
                        {
                            if (ErrorMsg != null)
                            {
                                // Unlike ExecResult, link-management datagrams pass the primary
                                // code itself to ErrorMsg rather than Tag2.
                                ErrorMsg((int)pFuncCode, datagram);
                            }
                            return;
                        }
                    case PrimaryFunction.HQControl:
                        {
                            if (HQControlMsg != null)
                            {
                                HQControlMsg(TcpPoint.Resolver.ToByteArray(datagram));
                            }
                            return;
                        }
                    case PrimaryFunction.HistoryQuote2:
                    case PrimaryFunction.HistoryQuoteTickData:
                        {
                            if (HistoryQuote2 != null)
                            {
                                // History data is re-read from the datagram through
                                // MessageDataResolver rather than taken from GetData, then passed
                                // on with its length.
                                buf = Zalrilia.Messages.MessageDataResolver.ByteArrayFromDatagram(datagram);
                            }
                            if (buf != null)
                            {
                                HistoryQuote2(buf, buf.Length);
                            }
                            return;
                        }
                    case PrimaryFunction.Quote2://高频行情
                        {
                            if (Quote2 != null)
                            {
                                Quote2(datagram);
                            }
                            return;
                        }
                }
            }
            catch (Exception ex)
            {
                // Any exception from decoding or from a handler is logged and swallowed here, so
                // it does not propagate out of this event handler.
                AddinConsole.FileLog.Write(ex);
            }
        }

        /// <summary> 
        /// 开启重连
        /// </summary> 
        public static void StartLinkRepair()
        {
            // The timer is static, so this starts repair for all registered links at once.
            CheckLinkTimer.Start();
        }

        /// <summary> 
        /// 停止重连
        /// </summary> 
        public static void StopLinkRepair()
        {
            CheckLinkTimer.Stop();
        }

        /// <summary> 
        /// 清除所有HOST
        /// </summary> 
        internal void ClearHost()
        {
            HostList.Clear();
        }

        /// <summary> 
        /// 释放资源
        /// </summary> 
        public void Dispose()
        {
            try
            {
                // IsExit is set first, so a Connect or CreateConnect running on another thread
                // stops at its next check.
                IsExit = true;
                lock (TcpLinkCollect)
                if (TcpLinkCollect.Contains(this))
                {
                    TcpLinkCollect.Remove(this);
                }
                // Handlers are detached before the socket is disposed, so the closed socket cannot
                // call back into this link; any exception is swallowed.
                if (TcpPoint != null)
                {
                    #region 释放事件
                    TcpPoint.DatagramReceived -= new EventHandler<DatagramEventArgs>(TcpPoint_DatagramReceived);
                    TcpPoint.StateChanged -= new EventHandler<CommunicationStateEventArgs>(TcpPoint_StateChanged);
                    #endregion

                    TcpPoint.Dispose();
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary> 
        /// 发送数据包
        /// </summary> 
        public void Send(Datagram datagram)
        {
			if (datagram == null)
			{
				return;
			}
			// LastDatagram records the most recent non-login datagram even when it cannot be sent
			// now, so ReConnect can replay it after the link comes back.
			if (LastDatagram == null || !LastDatagram.Equals(datagram))
			{
				if (datagram != LoginValidDatagram)
					this.LastDatagram = datagram;
			}
			if (TcpPoint != null)
			{
				// The socket's id is read again on every send, so a datagram replayed on a new
				// TcpPoint carries that socket's id.
				datagram.SessionId = (uint)TcpPoint.SocketId;
			}

			try
			{
				// Sending needs an enabled link whose socket is neither in ERROR nor QUIT;
				// otherwise the datagram is dropped, though it was still recorded above.
				if ((TcpPoint != null) && (IsEnable)
					  && (TcpPoint.State != CommunicationState.ERROR)
					  && (TcpPoint.State != CommunicationState.QUIT))
				{
					// Once logged in, datagrams go out only while LoginValidDatagram is set;
					// before login everything is sent.
					if (IsLoginValid && LoginValidDatagram != null)//用户管理不进入
					{
						TcpPoint.Send(datagram);
					}
					else if (!IsLoginValid)
					{
						TcpPoint.Send(datagram);
					}
				}
			}
			catch (Exception ex)
			{
				AddinConsole.FileLog.Write("报文发送失败：" + ex.Message);
			}
        }


        /// <summary>
        /// Returns true for any arguments without reading them.
        /// </summary>
        internal bool ProxyLogin(int p, string checks)
        {

            return true;
        }

        /// <summary>
        /// Serializes CheckAndRepairLink across the timer thread and socket-error callbacks.
        /// </summary>
        static object checkAndRepairLinkLock = new object();

        #region 检测重连和重连功能
        private static System.Timers.Timer CheckLinkTimer;

        /// <summary>
        /// Read once, by the static constructor, as the timer period in milliseconds.
        /// </summary>
        public static int CheckTime;

        /// <summary>
        /// 自动重链
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void ElapsedEventHandler(object sender, ElapsedEventArgs e)
        {
            CheckAndRepairLink();
        }

        /// <summary>
        /// 重连标志
        /// </summary>
        private bool IsConnecting = false;

        /// <summary>
        /// 检测重连和重连功能
        /// </summary>
        public static void CheckAndRepairLink()
        {
            // One sweep at a time: the timer is paused during the sweep so a slow pass is not
            // overlapped by the next tick, then restarted at the end if it was running.
            lock (checkAndRepairLinkLock)
            {
            // Remembers whether the timer was running so the sweep restores that state. A sweep
            // triggered by a socket error while repair is stopped therefore does not start the
            // timer.
            bool timerEnabled = CheckLinkTimer.Enabled;
            CheckLinkTimer.Stop();//先禁止
            try
            {
                #region 遍历重连，和检测重连
                // A copy, taken under the list's lock, so links created or disposed on other
                // threads meanwhile do not break the sweep.
                TcpLink[] links;
                lock (TcpLinkCollect)
                    links = TcpLinkCollect.ToArray();
                foreach (TcpLink item in links)
                {
					// A link qualifies for repair when it has no socket or its socket is neither
					// OPENED nor OPENING.
					Thread Thread_ReConnect = null;
					ThreadStart threadStart = null;
                    //可以检测重连
                    if ((item.TcpPoint == null)
                        || ((item.TcpPoint.State != CommunicationState.OPENED)
                        && (item.TcpPoint.State != CommunicationState.OPENING))
                        )
                    {
						#region 如果重连超过一定次数
						/// <summary>
						/// 如果重连超过一定次数，则加长等待
						/// </summary>
						if (item.CurrentConnectCount > item.MaxReConnectCount)
						{
							// Back-off: once CurrentConnectCount passes MaxReConnectCount, each
							// sweep only counts up and skips the link. With the defaults, a
							// failure that takes the count to 4 is followed by skipped sweeps at 4
							// through 12. At 13 the count drops to 3, so the tenth sweep after the
							// failure reconnects again.
							item.CurrentConnectCount++;
							if (item.CurrentConnectCount >= 10 + item.MaxReConnectCount)
							{
								item.CurrentConnectCount = item.MaxReConnectCount;
							}
							continue;
						}
						#endregion

						#region 链路没有断开正在连接
                            // The link is marked unusable, so Send drops datagrams until a
                            // reconnect succeeds.
                            item.IsEnable = false;
                            #region 如果是行情服务器则不用重连
                            // ALL_QUOTE links only get a Disconnect notice on every sweep; they
                            // are never reconnected here.
                            if ((item.Host != null) && (item.Host.ServerType == ServerType.ALL_QUOTE))
                            {
                                if (item.ErrorMsg != null)
                                {
                                    item.ErrorMsg((int)NetLinkerStatus.Disconnect, null);
                                }
                                continue;//非行情服务器执行重连
                            }
                            #endregion
                            #region 向应用层回传链路断开信息
                            if (item.ErrorMsg != null)
                            {
                                item.ErrorMsg((int)NetLinkerStatus.Disconnect, null);
                            }
                            #endregion

                            #region 链路仍在重连中则等待下次重连
                            // Prevents a second reconnect thread while one from an earlier sweep
                            // is still running; Disconnect has still been reported on this sweep.
                            if (item.IsConnecting)
                            {
                                continue;//等待下次
                            }
                            #endregion
                            if (threadStart == null)
							{
								threadStart = new ThreadStart(delegate
								{
									{
										// On success the back-off resets and Connected is
										// reported. On failure the count grows, moving the link
										// toward the back-off above. IsConnecting is cleared only
										// after the outcome is handled.
										if (item.ReConnect())
										{
											item.CurrentConnectCount = 1;//连接成功重置重连次数
											if (item.ErrorMsg != null)
											{
												item.ErrorMsg((int)NetLinkerStatus.Connected, null);
											}
										}
										else
										{
											item.CurrentConnectCount++;//连接失败自增重连次数
											if (item.ErrorMsg != null)
											{
												item.ErrorMsg((int)NetLinkerStatus.Disconnect, null);
											}
										}
									}
									item.IsConnecting = false;
								});
							}
                            // Set before the thread starts, so a later sweep that arrives while
                            // this reconnect runs sees the link as busy.
                            item.IsConnecting = true;
                            Thread_ReConnect = new Thread(threadStart);
                            Thread_ReConnect.Start();
                        #endregion
                    }
                }
                #endregion
            }
            catch (Exception)
            {
            }
            // Reached after any exception too, since the catch above is empty, so the timer
            // resumes if it was running.
            if (timerEnabled)
                CheckLinkTimer.Start();
            }
        }
        #endregion

        /// <summary>
        /// 网络连接测试
        /// </summary>
        public static int TestSpeed(string ip, int port)
        {
            // Measures in milliseconds how long constructing a TcpPoint to ip and port takes, then
            // disposes it. -1 means the constructor or Dispose threw, and 0 is both the start
            // value and a possible sub-millisecond result.
            int result = 0;
            try
            {
                DateTime start = DateTime.Now;
                TcpPoint tcp = new TcpPoint(ip, port);
                result = (int)(DateTime.Now - start).TotalMilliseconds;
                tcp.Dispose();
            }
            catch (Exception)
            {
                result = -1;
            }
            return result;
        }
        #endregion
    }
}
