// Stand-in server: stands in for the application and quote server the client logs in to.
// The console program: reads its settings file (the first argument, or QuoteServer.config beside
// the exe), starts the server and runs until Ctrl+C or the process is ended.
using System;
using System.Threading;

namespace QuoteServer
{
   public static class Program
   {
      public static int Main( string[] args )
      {
         string configFile = args.Length > 0 ? args[0] : QuoteServerHost.DefaultConfigFile;
         QuoteServerHost.Log = Console.Out;
         int port;
         try
         {
            port = QuoteServerHost.Start( configFile );
         }
         catch ( Exception ex )
         {
            Console.Error.WriteLine( "QuoteServer: cannot start with " + configFile + ": " + ex.Message );
            return 1;
         }
         Console.WriteLine( "QuoteServer listening on port " + port + " (Ctrl+C stops it)" );

         ManualResetEvent stopped = new ManualResetEvent( false );
         Console.CancelKeyPress += delegate( object sender, ConsoleCancelEventArgs e )
         {
            e.Cancel = true;
            stopped.Set();
         };
         stopped.WaitOne();
         QuoteServerHost.Stop();
         return 0;
      }
   }
}
