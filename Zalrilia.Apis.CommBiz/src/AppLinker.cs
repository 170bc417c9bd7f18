using System.Collections.Generic;
using Zalrilia.Apis.Communication;
using Zalrilia.Messages;

namespace Zalrilia.Apis.CommBiz
{
    /// <summary>
    /// 提供给主程序的连接器
    /// </summary>
    public class AppLinker
    {
        private NetLinker m_netlinker;
        private bool m_IsReSendedLogin = false;
        public NetLinker Netlinker
        {
            get { return m_netlinker; }
            set { m_netlinker = value; }
        }
        /// <summary>
        /// 获取代理信息
        /// </summary>
        public ProxyLink Proxy
        {
            // Proxy reads and writes straight through to the current NetLinker, so replacing
            // Netlinker also replaces the proxy seen here.
            get { return m_netlinker.Proxy; }
            set { m_netlinker.Proxy = value; }
        }

        /// <summary>
        /// 清空观察者
        /// </summary>
        public void ClearOberServers()
        {
            Oberservers.Clear();
        }
        /// <summary>
        /// 增加观察者
        /// </summary>
        /// <param name="link"></param>
        public void AddQuoteLinkObservers(QuoteLinker link)
        {

        }
        protected IList<QuoteLinker> Oberservers = new List<QuoteLinker>();

    
        public AppLinker()
        {
            // The linker is created before EpmTrader is touched, because the next line reaches
            // EpmTrader through it.
            m_netlinker = new NetLinker();
            Netlinker.EpmTrader.IsLoginValid = true;
        }

        /// <summary>
        /// 程序启动服务
        /// </summary>
        public bool AppLicotionLogOn
        {
            get
            {
                // This reads a static on NetLinker, so it reports the same value for every
                // AppLinker instance.
                return NetLinker.ApplicotionLogOn;
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            Netlinker.Close();
        }

        /// <summary>
        /// 连接
        /// </summary>
        /// <returns></returns>
        public void Connect()
        {
            Netlinker.Connect();
        }

        /// <summary>
        /// 登陆
        /// </summary>
        /// <returns></returns>
        public void Login(string userName, string password, string version)
        {
            Netlinker.Login(userName, password, version);
        }


        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="oldPassword"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        public void ModifyPassword(string userName, string oldPassword, string newPassword)
        {
            Netlinker.ModifyPassword(userName, oldPassword, newPassword);
        }


        /// <summary>
        /// 设置修改密码参数
        /// </summary>
        public void SetNewPassWord()
        {
            Netlinker.SetNewPassWord();
        }

        /// <summary>
        /// 以气象套接口报文的方式请求数据
        /// </summary>
        /// <param name="funCode"></param>
        /// <param name="rs"></param>
        public void RequestData(int funCode, XmlDataSet rs, PrimaryFunction function = PrimaryFunction.Notify)
        {
            // Function is the primary tag and funCode the secondary tag. The DataSet must be set
            // before MakeDatagramByDataSet builds the datagram from it.
            DatagramPack pack = new DatagramPack();
            pack.SetFunctionTag((int)function);
            pack.SetFunctionTag2(funCode);
            pack.SetDataSet(rs);
            Zalrilia.Communication.Datagram datagram = pack.MakeDatagramByDataSet();
            Netlinker.RequestApp(datagram);
        }


        /// <summary>
        /// 比较原始密码
        /// </summary>
        /// <param name="oldpassword">旧密码</param>
        /// <returns></returns>
        public bool IsPassWord(string oldpassword)
        {
            // Every call goes through Netlinker, which the constructor creates, so it is never
            // null unless a caller assigns null to Netlinker.
            return Netlinker.IsPassWord(oldpassword);
        }
        
        /// <summary>
        /// Determines whether this instance is enabled.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </returns>
        public bool IsEnabled()
        {
            return Netlinker.Enabled;
        }

        /// <summary>
        /// Reinits the net linker.
        /// </summary>
        public void ReInitNetLinker()
        {
            // Reinitialises the existing NetLinker in place rather than replacing it, so
            // references to Netlinker held elsewhere stay valid.
            Netlinker.ReInitLinker();
        }
    }
}
