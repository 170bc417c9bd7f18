/*
 * Three event-argument types: a response with its server type, function code and an untyped data
 * object; a code with raw bytes; and a server's network-state change. Each holds only what its
 * constructor is given. Every property is settable except ResponseEventArgs.ServerType, which is
 * fixed at construction.
 */
using System;
using Zalrilia.Apis.Data;
using Zalrilia.Messages;

namespace Zalrilia.Apis.CommBiz
{
    /// <summary>
    /// 返回数据
    /// </summary>
    public class ResponseEventArgs : EventArgs
    {
        private ServerType m_ServerType;
        private int m_FunCode;
        private object m_Data;

        /// <summary>
        /// Has no setter, so it keeps the value passed to the constructor.
        /// </summary>
        public ServerType ServerType
        {
            get { return m_ServerType; }
        }

        public int FunCode
        {
            get { return m_FunCode; }
            set { m_FunCode = value; }
        }
        /// <summary>
        /// Typed as object, so no shape is enforced on the payload here.
        /// </summary>
        public object Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        public ResponseEventArgs(ServerType serverType, int funcode, object data)
        {
            m_ServerType = serverType;
            m_FunCode = funcode;
            m_Data = data;
        }
    }
    /// <summary>
    /// 连接令牌
    /// </summary>
    public class ConnditionArgs : EventArgs
    {
        private int m_Code;
        private Byte[] m_byteData;

        public int Code
        {
            get { return m_Code; }
            set { m_Code = value; }
        }

        /// <summary>
        /// The array is stored by reference, not copied, so later changes by the sender show
        /// through.
        /// </summary>
        public Byte[] ByteData
        {
            get { return m_byteData; }
            set { m_byteData = value; }
        }

        public ConnditionArgs(int code, Byte[] bytes)
        {
            // Assigns through the public setters, whereas the other constructors in this file
            // write their fields directly.
            Code = code;
            ByteData = bytes;
        }
    }

    /// <summary>
    /// 通讯状态改变事件
    /// </summary>
    public class ClientNetEventArgs:EventArgs
    {
        private ServerInfo m_serverInfo;
        private ClientNetState m_clientNetState;

        /// <summary>
        /// 服务器信息
        /// </summary>
        public ServerInfo ServerInfo
        {
            get { return m_serverInfo; }
            set { m_serverInfo = value; }
        }

        /// <summary>
        /// 通讯状态
        /// </summary>
        public ClientNetState ClientNetState
        {
            get { return m_clientNetState; }
            set { m_clientNetState = value; }
        }

        /// <summary>
        /// 事件
        /// </summary>
        /// <param name="serverinfo">服务器信息</param>
        /// <param name="clientNetState">通讯状态</param>
        public ClientNetEventArgs(ServerInfo serverinfo, ClientNetState clientNetState)
        {
            m_serverInfo = serverinfo;
            m_clientNetState = clientNetState;
        }
    }
}
