/*
 * Sends and receives Datagram frames over one TCP socket. Both constructors end in Init, which
 * wraps the socket in a stream and writer and gives the point its id. Open starts a background
 * reader thread that turns frames back into Datagrams and raises DatagramReceived. It also starts
 * an optional timer that writes header-only heartbeat frames. Send and the timer share one lock so
 * whole frames never interleave. A read or heartbeat failure goes to Fail, Dispose ends in QUIT,
 * and the state lock lets only the first of these close the stream and raise StateChanged.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Zalrilia.Communication
{
   /// <summary>
   /// TCP 通讯端点：按帧收发 Datagram。
   /// 客户端用 (host, port) 构造（构造时即连接），服务端用已接受的 Socket 构造；两端都调用 Open 开始收发。
   /// 帧格式（小端，BinaryWriter/BinaryReader）：
   /// Tag(byte) Tag2(ushort) Mode(int) SessionId(uint) 数据长度(int) 数据。
   /// 数据长度为 -1 的帧是心跳帧，只有帧头，接收端将其丢弃，不作为报文上报。
   /// </summary>
   public class TcpPoint : IDisposable
   {
      /// <summary>心跳帧的长度标记</summary>
      private const int HeartbeatLength = -1;

      /// <summary>连接超时（毫秒）</summary>
      private const int ConnectTimeout = 6000;

      /// <summary>
      /// Shared by every instance and advanced with Interlocked.Increment, so ids start at 1 and
      /// stay distinct across threads.
      /// </summary>
      private static int s_LastSocketId = 0;

      private Socket m_Socket;
      private NetworkStream m_Stream;
      private BinaryWriter m_Writer;
      /// <summary>
      /// Held for a whole frame, so a heartbeat from the timer thread cannot land between a Send's
      /// header and its data.
      /// </summary>
      private object m_SendLock = new object();
      /// <summary>
      /// Guards only the move to QUIT or ERROR, so teardown and its StateChanged event happen once.
      /// </summary>
      private object m_StateLock = new object();
      private Thread m_ReadThread;
      private Timer m_HeartbeatTimer;
      /// <summary>
      /// In seconds; Open multiplies it by 1000, so the default 30 gives a 30000 ms timer period.
      /// </summary>
      private int m_HeartbeatInterval = 30;
      private CommunicationState m_State;
      private DatagramResolver m_Resolver = new DatagramResolver();

      /// <summary>
      /// 客户端：连接 host:port，连接失败或 6 秒内无响应时抛出异常
      /// </summary>
      public TcpPoint( string host, int port )
      {
         TcpClient client = new TcpClient();
         // BeginConnect plus a bounded wait gives the connect a 6000 ms limit that a plain Connect
         // call lacks.
         IAsyncResult result = client.BeginConnect( host, port, null, null );
         if ( !result.AsyncWaitHandle.WaitOne( ConnectTimeout ) )
         {
            client.Close();
            throw new TimeoutException( "连接 " + host + ":" + port + " 超时" );
         }
         // Reached only when the wait finished in time; EndConnect throws here if the connection
         // itself failed.
         client.EndConnect( result );
         Init( client.Client );
      }

      /// <summary>
      /// 服务端：包装一个已由 TcpListener/Socket.Accept 接受的连接，之后同样调用 Open 开始收发
      /// </summary>
      public TcpPoint( Socket acceptedSocket )
      {
         Init( acceptedSocket );
      }

      private void Init( Socket socket )
      {
         m_Socket = socket;
         // The stream owns the socket, so closing the stream in Dispose or Fail also closes the
         // socket.
         m_Stream = new NetworkStream( socket, true );
         m_Writer = new BinaryWriter( m_Stream );
         SocketId = Interlocked.Increment( ref s_LastSocketId );
         m_State = CommunicationState.OPENING;
      }

      /// <summary>收到报文（在接收线程上触发，心跳帧不触发）</summary>
      public event EventHandler<DatagramEventArgs> DatagramReceived;

      /// <summary>状态改变</summary>
      public event EventHandler<CommunicationStateEventArgs> StateChanged;

      /// <summary>本进程内唯一的连接编号</summary>
      public int SocketId { get; private set; }

      /// <summary>对端地址</summary>
      public IPEndPoint RemoteEndPoint
      {
         get { return (IPEndPoint)m_Socket.RemoteEndPoint; }
      }

      /// <summary>当前状态</summary>
      public CommunicationState State
      {
         get { return m_State; }
      }

      /// <summary>报文数据解析器</summary>
      public DatagramResolver Resolver
      {
         get { return m_Resolver; }
      }

      /// <summary>是否定时发送心跳帧</summary>
      public bool HeartbeatEnabled { get; set; }

      /// <summary>心跳间隔（秒）</summary>
      public int HeartbeatInterval
      {
         get { return m_HeartbeatInterval; }
         set { m_HeartbeatInterval = value; }
      }

      /// <summary>
      /// 开始收发：启动后台接收线程，启用心跳时启动心跳计时
      /// </summary>
      public void Open()
      {
         m_ReadThread = new Thread( new ThreadStart( ReadLoop ) );
         m_ReadThread.IsBackground = true;
         m_ReadThread.Name = "TcpPoint " + SocketId;
         // State and the OPENED event come before the thread starts, so handlers see OPENED before
         // any DatagramReceived.
         m_State = CommunicationState.OPENED;
         RaiseStateChanged( CommunicationState.OPENED );
         m_ReadThread.Start();
         if ( HeartbeatEnabled )
         {
            int period = m_HeartbeatInterval * 1000;
            // The first heartbeat also waits one full period, not zero.
            m_HeartbeatTimer = new Timer( new TimerCallback( SendHeartbeat ), null, period, period );
         }
      }

      /// <summary>
      /// 发送一个报文；连接已断开时抛出异常
      /// </summary>
      public void Send( Datagram datagram )
      {
         byte[] data = datagram.GetData();
         lock ( m_SendLock )
         {
            // The datagram's own SessionId is written as is, and the length is that of the data
            // array written right after it.
            WriteHeader( datagram.Tag, datagram.Tag2, datagram.Mode, datagram.SessionId, data.Length );
            m_Writer.Write( data );
            m_Writer.Flush();
         }
      }

      /// <summary>
      /// 关闭连接，状态变为 QUIT
      /// </summary>
      public void Dispose()
      {
         // A second Dispose returns here without closing again, and the ERROR state still moves to
         // QUIT.
         lock ( m_StateLock )
         {
            if ( m_State == CommunicationState.QUIT )
            {
               return;
            }
            m_State = CommunicationState.QUIT;
         }
         if ( m_HeartbeatTimer != null )
         {
            m_HeartbeatTimer.Dispose();
         }
         // Closing the stream makes the blocked reader throw, and Fail then returns because the
         // state is already QUIT.
         m_Stream.Close();
         RaiseStateChanged( CommunicationState.QUIT );
      }

      private void WriteHeader( byte tag, ushort tag2, int mode, uint sessionId, int length )
      {
         m_Writer.Write( tag );
         m_Writer.Write( tag2 );
         m_Writer.Write( mode );
         m_Writer.Write( sessionId );
         m_Writer.Write( length );
      }

      private void SendHeartbeat( object state )
      {
         // The timer can still fire after the switch is turned off or the link has left OPENED, so
         // each tick checks both first.
         if ( !HeartbeatEnabled || m_State != CommunicationState.OPENED )
         {
            return;
         }
         try
         {
            lock ( m_SendLock )
            {
               // All header fields are zero, and the length is -1, which the reader skips.
               WriteHeader( 0, 0, 0, 0, HeartbeatLength );
               m_Writer.Flush();
            }
         }
         catch ( Exception )
         {
            Fail();
         }
      }

      /// <summary>
      /// 接收线程：逐帧读取，丢弃心跳帧，其余帧作为报文上报；读失败或对方关闭时状态变为 ERROR
      /// </summary>
      private void ReadLoop()
      {
         try
         {
            BinaryReader reader = new BinaryReader( m_Stream );
            while ( true )
            {
               // The reads follow the header order that WriteHeader uses; a closed stream throws
               // EndOfStreamException here, and the loop ends through Fail.
               byte tag = reader.ReadByte();
               ushort tag2 = reader.ReadUInt16();
               int mode = reader.ReadInt32();
               uint sessionId = reader.ReadUInt32();
               int length = reader.ReadInt32();
               // Heartbeats carry no data, so the loop goes straight to the next header. Any other
               // negative length makes ReadBytes throw.
               if ( length == HeartbeatLength )
               {
                  continue;
               }
               byte[] data = reader.ReadBytes( length );
               // ReadBytes returns fewer bytes when the stream ends mid-frame, so a short array is
               // treated as end of stream.
               if ( data.Length < length )
               {
                  throw new EndOfStreamException();
               }
               Datagram datagram = new Datagram();
               datagram.Tag = tag;
               datagram.Tag2 = tag2;
               datagram.Mode = mode;
               datagram.SessionId = sessionId;
               datagram.SetData( data );
               EventHandler<DatagramEventArgs> handler = DatagramReceived;
               if ( handler != null )
               {
                  // The handler runs on the reader thread. An exception it throws is caught below,
                  // ends the loop and sets ERROR.
                  handler( this, new DatagramEventArgs( datagram ) );
               }
            }
         }
         catch ( Exception )
         {
            Fail();
         }
      }

      private void Fail()
      {
         lock ( m_StateLock )
         {
            // A link already in QUIT or ERROR is left as it is, so a failing read after Dispose
            // raises no ERROR event.
            if ( m_State == CommunicationState.QUIT || m_State == CommunicationState.ERROR )
            {
               return;
            }
            m_State = CommunicationState.ERROR;
         }
         if ( m_HeartbeatTimer != null )
         {
            m_HeartbeatTimer.Dispose();
         }
         m_Stream.Close();
         RaiseStateChanged( CommunicationState.ERROR );
      }

      private void RaiseStateChanged( CommunicationState state )
      {
         EventHandler<CommunicationStateEventArgs> handler = StateChanged;
         if ( handler != null )
         {
            handler( this, new CommunicationStateEventArgs( state ) );
         }
      }
   }
}
