/*
 * Manages one application-server connection, an optional temporary connection, and one quote
 * connection per server type, and republishes their network callbacks as static events. Server
 * lists reach the application link through InitAppLinker and the quote links through
 * SetQuoteServerList. SetQuoteServerList groups servers by type into netlinkerList, and Connection
 * then wires handlers and connects each link. Application responses are dispatched by function
 * code in AppLinkers_Response, while the temporary link reacts only to logon and password change.
 * BreakRetry and CloseAllLinker dereference AppLink directly, so InitAppLinker has to have run
 * first.
 */
using System;
using System.Collections.ObjectModel;
using Zalrilia.Apis.CommBiz.DataModel;
using Zalrilia.Apis.Communication;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.CommonControl.Quote;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.CommResponse;
using Zalrilia.Messages;

namespace Zalrilia.Apis.CommBiz {
	/// <summary>
	/// 连接管理器
	/// </summary>
	public static partial class LinkerManager {
		/// <summary>
		/// 商品分类配置文件通知
		/// </summary>
		public static event EventHandler<GoodsGroupConfigEventArgs> GoodsGroupConfigUp;

		/// <summary>
		/// AppLinker的响应消息事件
		/// </summary>
		public static event EventHandler<ResponseEventArgs> Response;

		public static event EventHandler<ClientNetEventArgs> NetEvents;

		public static event EventHandler<ResponseTikQuoteEventArgs> TikQuote;

		public static event EventHandler<ResponseEventArgs> HisResponse;

		public static event EventHandler<QuoteControlMessageEventArgs> QuoteControl;

		public static event EventHandler<QuoteControlMessageEventArgs> QuoteControl2;

		public static event EventHandler TempResponse;

		public static event EventHandler<ConnditionArgs> ConnditionResponse;

		/// <summary>
		/// Server list that CreateQuoteLinker passes to SetQuoteServerList to rebuild the quote
		/// links.
		/// </summary>
		private static Collection<ServerInfo> m_servers;

		/// <summary>
		/// Check code handed to each newly created QuoteLinker through SetCheckCode in
		/// SetQuoteServerList.
		/// </summary>
		private static string m_HQCheckCode;

		private static bool IsReSendedLogin;

		/// <summary>
		/// When non-null, this proxy is assigned to the new application link and to every quote
		/// link created in SetQuoteServerList.
		/// </summary>
		private static ProxyLink _Proxy;

		/// <summary>
		/// A non-null server gets a fresh AppLinker whose list holds only that server; with null
		/// the existing TempAppLink is reused. Handlers are removed before being added so a reused
		/// link is not subscribed twice, and then it connects.
		/// </summary>
		public static void CreateTempAppLink(ServerInfo ser) {
			if (ser != null) {
				TempAppLink = new AppLinker();
				TempAppLink.Netlinker.ServerList.Add(ser);
			}
			TempAppLink.Netlinker.NetEvents -= AppLinkers_NetMaintainMsg;
			TempAppLink.Netlinker.Response -= TempAppLink_Response;
			TempAppLink.Netlinker.NetEvents += AppLinkers_NetMaintainMsg;
			TempAppLink.Netlinker.Response += TempAppLink_Response;
			TempAppLink.Connect();
		}

		/// <summary>
		/// Closes the temporary link and drops the reference, so the next CreateTempAppLink call
		/// has to pass a server to build a new one.
		/// </summary>
		public static void CloseTempLinke() {
			TempAppLink.Close();
			TempAppLink = null;
		}

		/// <summary>
		/// Only logon and password-change responses are acted on for the temporary link; every
		/// other function code is ignored.
		/// </summary>
		private static void TempAppLink_Response(object sender, Communication.ResponseEventArgs e) {
			switch ((AppFunction)(e.FunctionCode)) {
				case AppFunction.LogOn: TempAppLinkResponLogOn(e);
					break;
				case AppFunction.ModifyPassword: TempAppLinkeResponseMoifyPassword(e);
					break;
			}
		}

		/// <summary>
		/// Turns the datagram into XML, then into a DataSet, and maps RetCode in the first row to a
		/// ModifyPasswordState. The result is raised through Response tagged PasswordMobidy, and
		/// nothing is decoded when Response has no subscriber.
		/// </summary>
		private static void TempAppLinkeResponseMoifyPassword(Communication.ResponseEventArgs e) {
			if (Response == null) return;
			var xmlString = MessageDataResolver.FromDatagram(e.Datagram);
			var xmlDs = MessageDataResolver.ToXmlDataSet(xmlString);
			var dataSet = XmlDataSet.ToDataSet(xmlDs);

			// A missing DataSet, or one with no tables or no rows, is reported as Failure rather
			// than ignored.
			if (dataSet == null || dataSet.Tables.Count <= 0 || dataSet.Tables[0].Rows.Count <= 0) {
				var args = new ResponseEventArgs(ServerType.PasswordMobidy, e.FunctionCode, ModifyPasswordState.Failure);
				Response(null, args);
				return;
			}

			// For example, RetCode "1" gives Success and "2" gives NotAllowed, while any other
			// text such as "0" falls through to Failure.
			string retcode = dataSet.Tables[0].Rows[0]["RetCode"].ToString();
			if (retcode == "1")
			{
				var args = new ResponseEventArgs(ServerType.PasswordMobidy, e.FunctionCode, ModifyPasswordState.Success);
				Response(null, args);
				return;
			}
			if (retcode == "2")
			{
				var args = new ResponseEventArgs(ServerType.PasswordMobidy, e.FunctionCode, ModifyPasswordState.NotAllowed);
				Response(null, args);
				return;
			}

			var arg = new ResponseEventArgs(ServerType.PasswordMobidy, e.FunctionCode, ModifyPasswordState.Failure);
			Response(null, arg);
		}

		/// <summary>
		/// Raises TempResponse only when the first row's RetCode parses to LogOnState.Success;
		/// empty results and other states raise nothing.
		/// </summary>
		private static void TempAppLinkResponLogOn(Communication.ResponseEventArgs e)
		{
			string xmlString = MessageDataResolver.FromDatagram(e.Datagram);
			XmlDataSet xmlDs = MessageDataResolver.ToXmlDataSet(xmlString);
			var dataSet = XmlDataSet.ToDataSet(xmlDs);
			if (dataSet == null || dataSet.Tables.Count <= 0 || dataSet.Tables[0].Rows.Count <= 0) {
				return;
			}

			var retCode = dataSet.Tables[0].Rows[0]["RetCode"];
			int v = 0;
			LogOnState state = LogOnState.Unknown;
			// If TryParse fails, v stays 0 and the state becomes (LogOnState)0 instead of Unknown.
			if (retCode != null) {
				int.TryParse(retCode.ToString(), out v);
				state = (LogOnState)v;
			}
			if (state == LogOnState.Success && TempResponse != null) {
				TempResponse(null, new EventArgs());
			}
		}

		/// <summary>
		/// For known ServerType ids the Name argument is overwritten with a fixed display name, and
		/// unknown ids keep the caller's name. Nothing is recorded when the address or port is null
		/// or empty.
		/// </summary>
		public static void SetLinkerStatus(int id, string Name, string ipInfo, string port, bool available) {
			switch (id) {
				case (int)ServerType.Undefined:
					Name = "交易行情服务";
					break;
				case (int)ServerType.AppServer:
					Name = "应用服务";
					break;
				case (int)ServerType.HKQuote:
					Name = "港股行情";
					break;
				case (int)ServerType.DomesticQuote:
					Name = "国内股票黄金外汇";
					break;
				case (int)ServerType.DomesticStock:
					Name = "国内股票";
					break;
				case (int)ServerType.DelayHKQuote:
					Name = "港股延迟行情服务";
					break;
				case (int)ServerType.Information:
					Name = "资讯服务";
					break;
				case (int)ServerType.UPGrade:
					Name = "升级服务";
					break;
				case (int)ServerType.SynthesisNews:
					Name = "综合新闻服务";
					break;
				case (int)ServerType.PasswordMobidy:
					Name = "密码修改服务";
					break;
				case (int)ServerType.BugCollection:
					Name = "Bug报告服务";
					break;
				case (int)ServerType.InformationMine:
					Name = "我的资讯服务";
					break;
			}

			if (string.IsNullOrEmpty(ipInfo))
				return;
			if (string.IsNullOrEmpty(port))
				return;

			// An existing entry is updated in place and a null entry is replaced. Only the add of
			// a new key is done under a lock on the dictionary.
			if (linkerStatus.ContainsKey(id)) {
				if (linkerStatus[id] != null) {
					linkerStatus[id].Ip = ipInfo;
					linkerStatus[id].Name = Name;
					linkerStatus[id].Port = port;
					linkerStatus[id].IsEnabled = available;
				}
				else {
					LinkerStatus item = new LinkerStatus(Name, ipInfo, port, available);
					linkerStatus[id] = item;
				}
			}
			else {
				LinkerStatus item = new LinkerStatus(Name, ipInfo, port, available);
				lock (linkerStatus) {
					linkerStatus.Add(id, item);
				}
			}
		}

		/// <summary>
		/// 测试速度
		/// </summary>
		public static string TestServerSpeed(string ip, short port, ProxyServerInfo proxy) {
			string speeds = "";

			// A TestSpeed result of -1 is reported as "> 6000"; any other value is returned as its
			// plain string.
			speeds = TcpLink.TestSpeed(ip, port).ToString();
			if (speeds.Equals("-1"))
				return "> 6000";
			else
				return speeds;

		}

		public static string TestProxySpeed(ProxyServerInfo proxy) {
			return "代理服务器测试结果如下：" + Environment.NewLine;
		}

		/// <summary>
		/// 重新设置连接服务器列表
		/// </summary>
		/// <param name="appserverlist"></param>
		public static void ReSetAppLinkerServerlist(Collection<ServerInfo> appserverlist) {
			// The new list replaces the link's servers and its hosts before the reconnect.
			AppLink.Netlinker.ServerList.Clear();
			foreach (ServerInfo s in appserverlist)
				AppLink.Netlinker.ServerList.Add(s);
			// The host list gets its own List copy, so later changes to appserverlist do not reach
			// it.
			AppLink.Netlinker.EpmTrader.HostList = new System.Collections.Generic.List<ServerInfo>(appserverlist);
			AppLink.Netlinker.EpmTrader.ReConnect();
		}
		/// <summary>
		/// 初始化公共服务器连接
		/// </summary>
		/// <param name="appserverlist"></param>
		public static void InitAppLinker(Collection<ServerInfo> appserverlist) {
			// Any existing application link is closed and discarded first, so repeated calls leave
			// a single live link.
			if (appserverlist == null)
				throw new ArgumentNullException("appserverlist");

			if (AppLink != null) {
				AppLink.Close();
				AppLink = null;
			}

			AppLink = new AppLinker();
			if (_Proxy != null)
				AppLink.Proxy = _Proxy;
			// Only AppServer entries are kept, so quote servers passed in the same list are
			// skipped here.
			foreach (ServerInfo s in appserverlist) {
				if (s.ServerType == ServerType.AppServer) {
					AppLink.Netlinker.ServerList.Add(s);
				}
			}
			// Handlers are attached to a brand-new instance, so unlike the quote links no prior
			// removal is needed.
			AppLink.Netlinker.NetEvents += AppLinkers_NetMaintainMsg;
			AppLink.Netlinker.Response += AppLinkers_Response;
			AppLink.Connect();

		}

		/// <summary>
		/// 初始化报价服务连接
		/// </summary>
		/// <param name="quoteServerList"></param>
		public static void InitQuoteLinker(Collection<ServerInfo> quoteServerList) {
			if (quoteServerList == null)
				throw new ArgumentNullException("quoteServerList");

			SetQuoteServerList(quoteServerList);
		}
		/// <summary>
		/// 创建需要的报价服务
		/// </summary>
		public static void CreateQuoteLinker() {
			SetQuoteServerList(m_servers);
		}

		/// <summary>
		/// 是否中断连接
		/// </summary>
		public static bool BreakRetry {
			// The getter reads only the application link, while the setter copies the value to it
			// and to every quote link.
			get { return AppLink.Netlinker.Retry; }
			set {
				AppLink.Netlinker.Retry = value;
				foreach (var pair in netlinkerList) {
					pair.Value.NetLinker.Retry = value;
				}
			}
		}

		/// <summary>
		/// 关闭所有的网路连接
		/// </summary>
		public static void CloseAllLinker() {
			// Retry is set to false on every link before any of them is closed.
			BreakRetry = false;
			AppLink.Close();
			foreach (var pair in netlinkerList) {
				pair.Value.Close();
			}
		}
		/// <summary>
		/// Closes and discards all current quote links, then keeps a server only if its type lies
		/// strictly between AppServer and Information, or is Undefined. Servers of the same
		/// qualifying type share one QuoteLinker: two such servers produce one linker whose list
		/// holds both. The check code is set only when a linker is created.
		/// </summary>
		private static void SetQuoteServerList(Collection<ServerInfo> serverList) {
			ClearQuoteList();

			QuoteLinker netLinker = null;
			foreach (ServerInfo s in serverList) {
				netLinker = null;

				if (((int)s.ServerType > (int)ServerType.AppServer && s.ServerType < ServerType.Information)
					|| s.ServerType == ServerType.Undefined) {
					// The dictionary key is the integer ServerType, giving at most one linker per
					// type.
					if (!netlinkerList.ContainsKey((int)s.ServerType)) {
						netLinker = new QuoteLinker();
						if (_Proxy != null)
							netLinker.Proxy = _Proxy;
						netLinker.SetCheckCode(m_HQCheckCode);
						netlinkerList.Add((int)s.ServerType, netLinker);
					}
					else {
						netLinker = netlinkerList[(int)s.ServerType];
					}
					netLinker.NetLinker.ServerList.Add(s);
				}
			}

			// The links are wired and connected only after every server has been assigned to its
			// linker.
			Connection();
		}

		/// <summary>
		/// 建立连接
		/// </summary>
		private static void Connection() {
			if (AppLink != null) {
				AppLink.ClearOberServers();//事件重新建立之前清空观察者。
			}
			foreach (var kv in netlinkerList) {
				//先排除之前添加的重复监听
				kv.Value.NetLinker.NetEvents -= netLinkers_NetMaintainMsg;
				kv.Value.NetLinker.Quote -= netLinkers_QuoteMsg;
				kv.Value.NetLinker.HistoryQuoteReceive -= netLinkers_HisQuoteMsg;
				kv.Value.NetLinker.QuoteControl -= netLinkers_QuoteCtrlMsg;
				kv.Value.NetLinker.QuoteControl2 -= NetLinker_QuoteControl2;
				kv.Value.NetLinker.Response -= QuoteLink_Response;
				//监听事件
				kv.Value.NetLinker.NetEvents += netLinkers_NetMaintainMsg;
				kv.Value.NetLinker.Quote += netLinkers_QuoteMsg;
				kv.Value.NetLinker.HistoryQuoteReceive += netLinkers_HisQuoteMsg;
				kv.Value.NetLinker.QuoteControl += netLinkers_QuoteCtrlMsg;
				kv.Value.NetLinker.QuoteControl2 += NetLinker_QuoteControl2;
				kv.Value.NetLinker.Response += QuoteLink_Response;
				//连接
				kv.Value.Connect();
			}
		}

		/// <summary>
		/// 清空报价服务连接字典
		/// </summary>
		private static void ClearQuoteList() {
			// Each link is closed before the dictionary is emptied, so dropped entries do not
			// leave connections open.
			foreach (var pair in netlinkerList) {
				pair.Value.Close();
			}
			netlinkerList.Clear();
		}

		/// <summary>
		/// Every response first marks the application link as available, using its connected
		/// address and port. It then dispatches by function code, and the dispatch is skipped when
		/// Response has no subscriber.
		/// </summary>
		public static void AppLinkers_Response(object sender, Communication.ResponseEventArgs e) {
			try {
				SetLinkerStatus(AppLink.Netlinker.Id, "应用服务", AppLink.Netlinker.ConnectedEndPoint.Address.ToString(), AppLink.Netlinker.ConnectedEndPoint.Port.ToString(),
					true);

				if (Response == null) return;

				// Function codes not listed below fall through without any action.
				switch ((AppFunction)(e.FunctionCode)) {
					case AppFunction.LogOn:
						// While NetLinker.ApplicotionLogOn is set, logon responses go to
						// ResponseRepeat instead of ResponseLogOn.
						if (NetLinker.ApplicotionLogOn)
							ResponseRepeat(e);
						else
							ResponseLogOn(e);
						break;
					case AppFunction.ModifyPassword:
						ResponseMoifyPassword(e);
						break;
					// These codes, like FactorList and DataExtractorList further down, are all
					// handled by ResponseCache.
					case AppFunction.MarketCatagory:
					case AppFunction.MarketDetail:
					case AppFunction.DefaultExponent:
					case AppFunction.ExchangeList:
					case AppFunction.RmbRate:
					case AppFunction.SectorList:
					case AppFunction.BrokerList:
					case AppFunction.QuoteHeadDetail:
					case AppFunction.QuoteHead:
					case AppFunction.ExponentList:
					case AppFunction.GoodsGroupInfo:
					case AppFunction.EconomyIndex:
					case AppFunction.HotPointPlate:
					case AppFunction.GoodsList:
					case AppFunction.HKStockFinanceList:
					case AppFunction.DomesticStockFinanceList:
					case AppFunction.HKWarrantList:
					case AppFunction.DomesticWarrantList:
					case AppFunction.AHGoods:
					case AppFunction.OfficialSectorList:
					case AppFunction.ABGoods:
					case AppFunction.ExchangeChange:
						ResponseCache(e);
						break;
					case AppFunction.NewsList:
					case AppFunction.CompanyNews:
					case AppFunction.FinanceNews:
						ResponseNews(e);
						break;
					case AppFunction.InformationMine:
					case AppFunction.InformationMineSimply:
						ResponseMine(e);
						break;
					case AppFunction.InformationMineReright:
						ResponseMineReright(e);
						break;
					case AppFunction.NoticePublishRequest:
						ResponseNoticeData(e);
						break;
					case AppFunction.RollingNews:
						ResponseRollingNews(e);
						break;
					case AppFunction.FactorList:
						ResponseCache(e);
						break;
					case AppFunction.FactorOption:
						ResponseFactorOption(e);
						break;
					case AppFunction.FactorContent:
						ResponseFactorContent(e);
						break;
					case AppFunction.DataExtractorList:
						ResponseCache(e);
						break;
					case AppFunction.ReqDataDistllContent:
						ResponseDistllContent(e);
						break;
					case AppFunction.AdditionalQuoteData:
						ResponseAdditionalQuoteData(e);
						break;
					case AppFunction.WarrantData:
						ResponseWarrantData(e);
						break;
				}
			}
			catch (Exception ex) {
			}
		}
	}
}
