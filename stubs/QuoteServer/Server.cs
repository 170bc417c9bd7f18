// Stand-in server: stands in for the application and quote server the client logs in to.
// The listener: accepts connections on the settings' address and port, makes one Session per
// connection and hands each received Datagram to the Dispatcher. It also keeps what the sessions
// share: the users file, the logon data, each user's current application link and check code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using QuoteServer.Handlers;

namespace QuoteServer
{
   /// <summary>
   /// 替身服务器：监听、会话表与共享数据
   /// </summary>
   internal class Server
   {
      private TcpListener m_Listener;
      private Thread m_AcceptThread;
      private List<Session> m_Sessions = new List<Session>();
      private Dictionary<string, Session> m_AppSessions = new Dictionary<string, Session>();
      private Dictionary<string, string> m_CheckCodes = new Dictionary<string, string>();
      private int m_PingCount;

      public Server( ServerSettings settings )
      {
         Settings = settings;
         Users = new UserStore( Path.Combine( settings.DataFolder, "users.xml" ) );
         Logon = new XmlDocument();
         Logon.Load( Path.Combine( settings.DataFolder, "logon.xml" ) );

         Dispatcher = new Dispatcher();
         UserHandlers.Register( Dispatcher );
         LinkHandlers.Register( Dispatcher );
         QuoteHandlers.Register( Dispatcher );
         CacheHandlers.Register( Dispatcher );
         MarketHandlers.Register( Dispatcher );
         RequestHandlers.Register( Dispatcher );
         PushHandlers.Register( Dispatcher );
         NewsHandlers.Register( Dispatcher );
         HistoryHandlers.Register( Dispatcher );
         BrokerHandlers.Register( Dispatcher );
      }

      public ServerSettings Settings { get; private set; }

      /// <summary>用户文件</summary>
      public UserStore Users { get; private set; }

      /// <summary>登录应答的公共部分（logon.xml）</summary>
      public XmlDocument Logon { get; private set; }

      /// <summary>报文分派表</summary>
      public Dispatcher Dispatcher { get; private set; }

      /// <summary>监听的端口</summary>
      public int Port { get; private set; }

      public void Start()
      {
         IPAddress address = IPAddress.Parse( Settings.Address );
         if ( Settings.Port != 0 )
         {
            m_Listener = new TcpListener( address, Settings.Port );
            m_Listener.Start();
         }
         else
         {
            // 客户端的端口是 short：从 9100 起找一个 32767 以下的空闲端口
            for ( int port = 9100; m_Listener == null; port++ )
            {
               TcpListener listener = new TcpListener( address, port );
               try
               {
                  listener.Start();
                  m_Listener = listener;
               }
               catch ( SocketException )
               {
                  if ( port >= short.MaxValue )
                  {
                     throw;
                  }
               }
            }
         }
         Port = ( (IPEndPoint)m_Listener.LocalEndpoint ).Port;
         m_AcceptThread = new Thread( new ThreadStart( AcceptLoop ) );
         m_AcceptThread.IsBackground = true;
         m_AcceptThread.Name = "QuoteServer accept";
         m_AcceptThread.Start();
         QuoteServerHost.Write( "listening on " + Settings.Address + ":" + Port + ", data in " + Settings.DataFolder );
      }

      public void Stop()
      {
         m_Listener.Stop();
         Session[] sessions;
         lock ( m_Sessions )
         {
            sessions = m_Sessions.ToArray();
         }
         foreach ( Session session in sessions )
         {
            session.Close();
         }
         QuoteServerHost.Write( "stopped" );
      }

      private void AcceptLoop()
      {
         while ( true )
         {
            Socket socket;
            try
            {
               socket = m_Listener.AcceptSocket();
            }
            catch ( Exception )
            {
               // 监听已停止
               return;
            }
            try
            {
               Session session = new Session( this, socket );
               lock ( m_Sessions )
               {
                  m_Sessions.Add( session );
               }
               QuoteServerHost.Write( session + " connected" );
               session.Open();
            }
            catch ( Exception ex )
            {
               // 对方已断开等：只丢弃这个连接
               QuoteServerHost.Write( "accept failed: " + ex.Message );
               socket.Close();
            }
         }
      }

      /// <summary>会话关闭后由会话调用</summary>
      internal void Remove( Session session )
      {
         lock ( m_Sessions )
         {
            m_Sessions.Remove( session );
            if ( session.User != null )
            {
               Session current;
               if ( m_AppSessions.TryGetValue( session.User, out current ) && current == session )
               {
                  m_AppSessions.Remove( session.User );
               }
            }
         }
         QuoteServerHost.Write( session + " closed" );
      }

      /// <summary>
      /// 记下用户当前的应用链路，返回该用户此前仍在的应用链路（没有时为 null）
      /// </summary>
      internal Session SetAppSession( string user, Session session )
      {
         lock ( m_Sessions )
         {
            Session previous;
            m_AppSessions.TryGetValue( user, out previous );
            m_AppSessions[user] = session;
            return previous == session ? null : previous;
         }
      }

      /// <summary>
      /// 用户的行情校验码（登录应答的 HqCheck，客户端交给各 QuoteLinker）：每个用户在本次运行中
      /// 第一次登录时生成，之后不变
      /// </summary>
      internal string GetCheckCode( string user )
      {
         lock ( m_CheckCodes )
         {
            string code;
            if ( !m_CheckCodes.TryGetValue( user, out code ) )
            {
               code = Guid.NewGuid().ToString( "N" );
               m_CheckCodes.Add( user, code );
            }
            return code;
         }
      }

      /// <summary>已应答的 Ping 次数（含本次）</summary>
      internal int CountPing()
      {
         return Interlocked.Increment( ref m_PingCount );
      }
   }
}
