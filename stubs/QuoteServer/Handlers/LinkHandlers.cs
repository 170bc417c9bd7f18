// Stand-in server: stands in for the application and quote server the client logs in to.
// Link handlers: the ping of the server speed test (AppTestLinker).
using System;
using System.IO;
using Zalrilia.Communication;
using Zalrilia.Messages;

namespace QuoteServer.Handlers
{
   /// <summary>
   /// 链路：Ping 测试
   /// </summary>
   internal static class LinkHandlers
   {
      public static void Register( Dispatcher dispatcher )
      {
         dispatcher.Add( (int)PrimaryFunction.CheckNetPingPong, (int)ControlFunction.RequestDefault, Ping );
      }

      /// <summary>
      /// Ping：应答 Tag=ExecResult、Tag2=RequestDefault，18 字节
      /// [int32 Ping 次数][int32 成功次数][1][int32 失败次数][int32 最大客户数][1]（小端）
      /// </summary>
      private static void Ping( Session session, Datagram datagram )
      {
         int count = session.Server.CountPing();
         MemoryStream stream = new MemoryStream();
         BinaryWriter writer = new BinaryWriter( stream );
         writer.Write( count );
         writer.Write( count );
         writer.Write( (byte)1 );
         writer.Write( 0 );
         writer.Write( session.Server.Settings.MaxClients );
         writer.Write( (byte)1 );
         writer.Flush();
         session.SendRaw( PrimaryFunction.ExecResult, (int)ControlFunction.RequestDefault, stream.ToArray() );
         QuoteServerHost.Write( session + " ping " + count + ", " + stream.Length + " bytes" );
      }
   }
}
