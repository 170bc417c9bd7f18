/*
 * For any link other than the application or modify-password link, closes it, reloads the host
 * list and connects again when the connect timer elapses. A failure in any of these steps is
 * reported through NetEvents as ConnectTimeout.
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
using XmlData = Zalrilia.Messages;
using Zalrilia.Apis.CommonControl;

namespace Zalrilia.Apis.Communication
{
    public partial class NetLinker
    {
        #region 断线重连

        private void ConnectTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (Id != (int)EpmTraderServerType.Application && Id != (int)EpmTraderServerType.ModifyPassword)
            {
                AddinConsole.FileLog.Write(Id.ToString() + " 超时反应 自动断开重连.");
                try
                {
                    StopConnectTimer();
                    Close();
                    AddHost();
                    Connect();
                }
                catch
                {
                    // This also catches the InvalidOperationException that Connect throws for an
                    // empty ServerList.
                    ResponseNetEvents(NetEventType.ConnectTimeout);
                }
            }
        }

        private void StartConnectTimer()
        {
        }

        private void StopConnectTimer()
        {
        }

        #endregion
    }
}
