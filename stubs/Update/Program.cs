// Stand-in for the updater: stands in for Update.exe, the program UpdateManager starts to update
// the client. It writes the arguments it got, one a line, to Update.args.txt beside itself and exits.
using System;
using System.IO;

namespace Update
{
   public static class Program
   {
      public static int Main( string[] args )
      {
         string folder = Path.GetDirectoryName( typeof( Program ).Assembly.Location );
         File.WriteAllLines( Path.Combine( folder, "Update.args.txt" ), args );
         return 0;
      }
   }
}
