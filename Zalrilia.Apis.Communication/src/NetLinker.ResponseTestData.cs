/*
 * Declares a static handler hook for a raw Datagram. Because the field is static, one assignment
 * is shared by every NetLinker instance.
 */
using Zalrilia;
using Zalrilia.Communication;
using Zalrilia.Messages;
using Zalrilia.Quote;
using Zalrilia.Diagnostics;
using ServerInfo = Zalrilia.Apis.Data.ServerInfo;
using ControlFunction = Zalrilia.Messages.ControlFunction;
using Zalrilia.Apis.Data;
using ApisMessages=Zalrilia.Apis.Messages;
using XmlData=Zalrilia.Messages;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.Messages;

namespace Zalrilia.Apis.Communication
{
    public partial class NetLinker
    {
        #region 服务器请求返回事件处理

        public delegate void ResponseTestDataHandle(Zalrilia.Communication.Datagram datagram);

        public static ResponseTestDataHandle ResponseTestData;


        #endregion
    }
}
