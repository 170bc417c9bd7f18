/*
 * Checks whether one server is usable. TestSpeed opens a TCP connection on a new thread, times the
 * connect, and sends a ping datagram shared by all instances. The reply comes back through the
 * link's ErrorMsg callback into DatagramResponse, which reads ping counts from an 18-byte payload
 * and grades the success ratio into a LinkerUseStatus. It then raises ResponseTest with the
 * address, the status and the connect time. A failed connect, or any exception while handling a
 * reply, is reported through the same callback as Unuseable with 4000. ResponseTest must be
 * assigned before TestSpeed, which otherwise returns at once; Dispose detaches the callback and
 * releases the link.
 */
using System;
using Zalrilia.Messages;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Communication;
using System.Threading;

namespace Zalrilia.Apis.CommBiz
{
    /// <summary>
    /// 提供给主程序的连接测试器
    /// </summary>
    public class AppTestLinker
    {
        /// <summary>
        /// Tag is cast to byte and Tag2 to ushort when they are stamped on the datagram;
        /// DatagramResponse also compares each reply's function code against Tag2.
        /// </summary>
        public static PrimaryFunction Tag = PrimaryFunction.CheckNetPingPong;
        public static ControlFunction Tag2 = ControlFunction.RequestDefault;
        /// <summary>
        /// The field initializer sets this to null before the static constructor body runs, so the
        /// datagram is always built once and sent by every instance.
        /// </summary>
        public static Zalrilia.Communication.Datagram Datagram = null;

        /// <summary>
        /// Written on the worker thread in TestSpeed and read later in DatagramResponse.
        /// </summary>
        TimeSpan ConTimeSpan;
        public delegate void ResponseTestHandle(string address, LinkerUseStatus status, int speed);
        public ResponseTestHandle ResponseTest;

        static AppTestLinker()
        {
            if(Datagram == null)
            {
                Datagram = new Zalrilia.Communication.Datagram();
                Datagram.Tag = (byte)Tag;
                Datagram.Tag2 = (ushort)Tag2;        
            }
        }

        TcpLink Linker;

        /// <summary>
        /// Initializes a new instance of the <see cref="AppTestLinker"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        public AppTestLinker(ServerInfo info)
        {
            Linker = new TcpLink();
            // Replies arrive through the ErrorMsg callback, so DatagramResponse must filter out
            // anything that is not the ping answer.
            Linker.ErrorMsg = new TcpLink.ErrorMsgEventHandler(DatagramResponse);
            Linker.HostList.Add(info);
        }

        /// <summary>
        /// Datagrams the response.
        /// </summary>
        /// <param name="lFunCode">The l fun code.</param>
        /// <param name="pRs">The p rs.</param>
        private void DatagramResponse(int lFunCode, Zalrilia.Communication.Datagram pRs)
        {
            try
            {
                // Replies with another function code, or with no datagram, are dropped without
                // raising ResponseTest.
                if (lFunCode != (int)Tag2 || pRs == null)
                    return;

                byte[] bytes = pRs.GetData();
                // The layout read below is ping count (int), ok count (int), one skipped byte,
                // fail count (int) and a client figure (int). That is 17 of the 18 required bytes.
                if (bytes.Length != 18)
                    return;
                LinkerUseStatus status = LinkerUseStatus.Unuseable;

                int MaxClient = 4000;
                int iSeek = 0;
                int PingNum = 0;
                int PingOkNum = 0;
                int PingFailNum = 0;

                PingNum = BitConverter.ToInt32(bytes, iSeek);
                iSeek += sizeof(int);

                PingOkNum = BitConverter.ToInt32(bytes, iSeek);
                iSeek += sizeof(int);

                iSeek += 1;

                PingFailNum = BitConverter.ToInt32(bytes, iSeek);
                iSeek += sizeof(int);

                MaxClient = BitConverter.ToInt32(bytes, iSeek);
                iSeek += sizeof(int);

                // Example: 10 pings with 9 ok gives 0.9, which is Useable; 7 ok gives 0.7, which
                // is Busy; 5 ok gives Unuseable, and so does a ping count of zero.
                double p = PingNum > 0 ? (double)PingOkNum / PingNum : 0d;
                if (p >= 0.9)
                    status = LinkerUseStatus.Useable;
                else if (p >= 0.6)
                    status = LinkerUseStatus.Busy;
                else
                    status = LinkerUseStatus.Unuseable;

                // The speed passed on is the connect time in milliseconds measured in TestSpeed,
                // which replaces the value parsed from the payload.
                MaxClient = (int)ConTimeSpan.TotalMilliseconds;
                ResponseTest(Linker.RemoteIP + ":" + Linker.RemotePort, status, MaxClient);
            }
            catch (Exception ex)
            {
                // The inner try keeps an exception thrown by the subscriber itself from escaping
                // the callback.
                try
                {
                    ResponseTest(Linker.RemoteIP + ":" + Linker.RemotePort, LinkerUseStatus.Unuseable, 4000);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Tests the speed.
        /// </summary>
        public void TestSpeed()
        {
            if (ResponseTest == null)
                return;

            Thread startThread = new Thread(new ThreadStart(() =>
                {
                    DateTime dt = DateTime.Now;
                    if (Linker.CreateConnect())
                    {
                        // Only the connect is timed; waiting for the reply is not part of the
                        // reported speed.
                        ConTimeSpan = DateTime.Now - dt;
                        Linker.Send(Datagram);
                    }
                    else
                    {
                        try
                        {
                            ResponseTest(Linker.RemoteIP + ":" + Linker.RemotePort, LinkerUseStatus.Unuseable, 4000);
                        }
                        catch
                        {
                        }
                        return;
                    }
                }
                ));
            startThread.Start();
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            // ErrorMsg is cleared first so that DatagramResponse cannot fire during disposal; a
            // second Dispose finds Linker null and does nothing.
            if (Linker != null)
            {
                try
                {
                    Linker.ErrorMsg = null;
                    Linker.Dispose();
                    Linker = null;
                }
                catch (Exception ex)
                {
                }
            }
        }
    }
}
