/*
 * Checks that FileLog writes each entry as a Log element carrying its type, time and module, with
 * the text in a CDATA section, after a "log details" header comment and in write order. It also
 * checks that once the file reaches MaxLength, a later write moves the file to a backup beside it
 * and starts a new file.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using Zalrilia.Diagnostics;

namespace Zalrilia.Tests
{
   public class FileLogTests
   {
      [Fact]
      public void EntriesStandInTheFileAndALongFileMovesToItsBackup()
      {
         string dir = Path.Combine( Path.GetTempPath(), "filelog-" + Guid.NewGuid().ToString( "N" ) );
         Directory.CreateDirectory( dir );
         string file = Path.Combine( dir, "app.log" );
         FileLog log = new FileLog( file );
         log.Write( EntryType.Warning, "Quote", "first entry" );
         log.Write( EntryType.Error, "Link", "second entry" );

         string text = File.ReadAllText( file );
         Assert.Contains( "<!-- log details -->", text );
         Assert.Matches( new Regex( "<Log Type='Warning' Time='[^']+' Module='Quote'><!\\[CDATA\\[first entry\\]\\]></Log>" ), text );
         Assert.True( text.IndexOf( "first entry" ) < text.IndexOf( "second entry" ) );

         // Setting MaxLength to the current length puts the file at its limit, so one of the next
         // two writes must move it; the test only checks where the first and last entries end up.
         log.MaxLength = text.Length;
         log.Write( EntryType.Information, "Quote", new string( 'x', 200 ) );
         log.Write( EntryType.Information, "Quote", "after the move" );

         // The backup name puts ".bak" before the extension, so app.log becomes app.bak.log in the
         // same directory.
         string backup = Path.Combine( dir, "app.bak.log" );
         Assert.True( File.Exists( backup ) );
         Assert.Contains( "first entry", File.ReadAllText( backup ) );
         string restarted = File.ReadAllText( file );
         Assert.Contains( "after the move", restarted );
         Assert.DoesNotContain( "first entry", restarted );
      }
   }
}
