// Stand-in server: stands in for the application and quote server the client logs in to.
// One connection: wraps the accepted socket in Zalrilia.Messages' TcpPoint, passes each received Datagram to
// the server's Dispatcher and sends the replies.
using System;
using System.Net.Sockets;
using Zalrilia.Communication;
using Zalrilia.Messages;

namespace QuoteServer
{
   /// <summary>
   /// 一个连接的会话
   /// </summary>
   internal class Session
   {
      private TcpPoint m_Point;
      private string m_Remote;

      public Session( Server server, Socket socket )
      {
         Server = server;
         m_Point = new TcpPoint( socket );
         m_Remote = m_Point.RemoteEndPoint.ToString();
         m_Point.DatagramReceived += new EventHandler<DatagramEventArgs>( Point_DatagramReceived );
         m_Point.StateChanged += new EventHandler<CommunicationStateEventArgs>( Point_StateChanged );
      }

      public Server Server { get; private set; }

      /// <summary>登录成功的用户名，未登录时为 null</summary>
      public string User { get; set; }

      /// <summary>连接已断开（之后不再发送，如行情推送的定时器据此停止）</summary>
      public bool Closed { get; private set; }

      public void Open()
      {
         m_Point.Open();
      }

      /// <summary>发送报文；连接已断开时忽略</summary>
      public void Send( Datagram datagram )
      {
         try
         {
            m_Point.Send( datagram );
         }
         catch ( Exception ex )
         {
            QuoteServerHost.Write( this + " send failed: " + ex.Message );
         }
      }

      /// <summary>发送 XML 报文：主数据为 primary，可带若干表</summary>
      public void SendXml( PrimaryFunction tag, int tag2, XmlDataRow primary, params XmlDataTable[] tables )
      {
         XmlDataSet dataSet = new XmlDataSet( primary );
         foreach ( XmlDataTable table in tables )
         {
            dataSet.Add( table );
         }
         DatagramPack pack = new DatagramPack();
         pack.SetFunctionTag( (byte)tag );
         pack.SetFunctionTag2( tag2 );
         pack.SetDataSet( dataSet );
         Send( pack.MakeDatagramByDataSet() );
      }

      /// <summary>发送只有功能号与原始数据的报文</summary>
      public void SendRaw( PrimaryFunction tag, int tag2, byte[] data )
      {
         Datagram datagram = new Datagram();
         datagram.Tag = (byte)tag;
         datagram.Tag2 = (ushort)tag2;
         datagram.SetData( data );
         Send( datagram );
      }

      public void Close()
      {
         m_Point.Dispose();
      }

      private void Point_DatagramReceived( object sender, DatagramEventArgs e )
      {
         try
         {
            if ( !Server.Dispatcher.Dispatch( this, e.Datagram ) )
            {
               QuoteServerHost.Write( this + " unhandled Tag " + e.Datagram.Tag + " Tag2 " + e.Datagram.Tag2 );
            }
         }
         catch ( Exception ex )
         {
            QuoteServerHost.Write( this + " Tag " + e.Datagram.Tag + " Tag2 " + e.Datagram.Tag2 + " failed: " + ex );
         }
      }

      private void Point_StateChanged( object sender, CommunicationStateEventArgs e )
      {
         if ( e.State == CommunicationState.ERROR || e.State == CommunicationState.QUIT )
         {
            Closed = true;
            Server.Remove( this );
         }
      }

      public override string ToString()
      {
         return "[" + m_Remote + ( User == null ? "" : " " + User ) + "]";
      }
   }
}
