/*
 * Makes NetLinker a Component, which supplies the Events list and the Dispose chain the other
 * parts rely on. It also holds the link and the server last matched to its remote address.
 */
using Zalrilia;
using Zalrilia.Communication;
using Zalrilia.Messages;
using Zalrilia.Quote;
using Zalrilia.Diagnostics;
using ServerInfo = Zalrilia.Apis.Data.ServerInfo;
using ControlFunction = Zalrilia.Messages.ControlFunction;
using Zalrilia.Apis.Data;
using ApisMessages = Zalrilia.Apis.Messages;
using System.ComponentModel;
using XmlData=Zalrilia.Messages;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.Messages;

namespace Zalrilia.Apis.Communication
{
    /// <summary>
    /// 行情、交易 链路相关事件 和 方法
    /// </summary>
    public partial class NetLinker : Component
    {
        private TcpLink epmTrader;
        private ServerInfo currentServerInfo;

    }
}
