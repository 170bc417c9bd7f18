/*
 * Maintains a log file made of a hand-written XML header, a marker comment, then one appended Log
 * element per entry. Construction either writes a fresh header with default settings or parses the
 * existing one, backing the file up and starting over when it is older than KeepDays. Every Write
 * overload ends in the four-argument Write, which, under a process-wide lock, rolls over an
 * oversized file, appends the entry and optionally echoes it to the console. Changing KeepDays or
 * MaxLength rewrites that attribute of the header's Config element and keeps the body.
 */
using System;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Windows.Forms;

namespace Zalrilia.Diagnostics
{
   /// <summary>
   /// 写文件记录。
   /// Warning:以文件作为同步互斥对象。如果要作为多个独立的Log使用，注意修改。
   /// </summary>
   /// 
   public class FileLog
   {
      #region Fields

      /// <summary>
      /// Separates the XML header from the entries; SaveConfig and ReadLogHead split the file text
      /// at its first occurrence, matched case-insensitively.
      /// </summary>
      private const string HeadEnd = "<!-- log details -->";

      /// <summary>
      /// Size in bytes (2 * 1024 * 1024 = 2,097,152) beyond which Write backs the file up and
      /// starts a new header.
      /// </summary>
      private const int DefaultMaxLength = 2 * 1024 * 1024; // 2M
      /// <summary>
      /// Days since the header StartTime after which loading an existing log rolls it over.
      /// </summary>
      private const int DefaultKeepDays = 7;

      /// <summary>
      /// Path.ChangeExtension replaces only the last extension, so app.log becomes app.bak.log.
      /// </summary>
      private const string BackupExtension = "bak.log";
      private const string FileExtension = "log";

      /// <summary>
      /// Created on first read of Default, logging beside the executable.
      /// </summary>
      private static FileLog defaultLog;

      private int m_KeepDays = DefaultKeepDays;
      private int m_MaxLength = DefaultMaxLength;
      private bool m_WriteConsole = true;

      private Version m_Version = FileLog.LogVersion;
      /// <summary>
      /// Stays MaxValue until a header is written or read; an unparsable stored time becomes
      /// MinValue, which makes the log old enough to roll over.
      /// </summary>
      private DateTime m_StartTime = DateTime.MaxValue;

      private FileInfo m_LogInfo = null;

      private String m_ProcessName = null;
      private String m_LogFileName = null;

      /// <summary>
      /// Static, so every FileLog instance in the process serializes writes and config rewrites
      /// through one lock, even for different files.
      /// </summary>
      private static object syncWriteLock = new object();
      private static readonly Version LogVersion = new Version("1.0");

      #endregion Fields

      #region Properties With Fields

      /// <summary>
      /// Builds the shared log on first access; later reads return the same instance.
      /// </summary>
      public static FileLog Default
      {
         get
         {
            if (defaultLog == null)
            {
               FileLog.InitDefaultFileLog();
            }
            return FileLog.defaultLog;
         }
      }

      private static void InitDefaultFileLog()
      {
         FileLog.defaultLog = new FileLog();
      }

      public String FileName
      {
         get { return m_LogFileName; }
      }

      public int KeepDays
      {
         get
         {
            return m_KeepDays;
         }
         set
         {
            // Only an actual change rewrites the file header; assigning the current value does
            // nothing.
            if ( m_KeepDays != value )
            {
               m_KeepDays = value;
               OnKeepDaysChanged();
            }
         }
      }

      private void OnKeepDaysChanged()
      {
         // Concatenating with an empty string formats the number with the current culture, e.g. 7
         // becomes "7", which ReadLogConfig parses back with int.TryParse.
         SaveConfig( "KeepDays", String.Empty + m_KeepDays );
      }

      public int MaxLength
      {
         get
         {
            return m_MaxLength;
         }
         set
         {
            // As with KeepDays, an unchanged value causes no file rewrite.
            if ( m_MaxLength != value )
            {
               m_MaxLength = value;
               OnMaxLengthChanged();
            }
         }
      }

      private void OnMaxLengthChanged()
      {
         SaveConfig( "MaxLength", String.Empty + m_MaxLength );
      }

      /// <summary>
      /// Rewrites the whole file with one Config attribute changed: the text before the marker is
      /// parsed, the attribute set, and document, marker and untouched body written back through
      /// CreateText, which truncates first.
      /// </summary>
      private void SaveConfig( String property, String value )
      {
         // Under the write lock, so no entry is appended between the read and the rewrite.
         lock ( syncWriteLock )
         {
         String log = ReadLog();

         // The marker must be present; without it IndexOf yields -1 and Substring throws
         // ArgumentOutOfRangeException out of the property setter.
         int headEndIndex = log.IndexOf( FileLog.HeadEnd, StringComparison.OrdinalIgnoreCase );
         int bodyStartIndex = headEndIndex + FileLog.HeadEnd.Length;

         String header = log.Substring( 0, headEndIndex );
         String body = log.Substring( bodyStartIndex );

         // A file that starts with the marker has an empty header, and the rewrite is skipped.
         if ( header.Length > 0 )
         {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml( header );

            // The indexers return null for a missing element or attribute, so a header lacking
            // LogFile, Config or the named attribute throws NullReferenceException here.
            xmlDoc["LogFile"]["Config"].Attributes[property].Value = value;

            using ( StreamWriter sw = m_LogInfo.CreateText() )
            {
               xmlDoc.Save( sw );

               sw.Write( FileLog.HeadEnd );
               sw.Write( body );
            }
         }
         }
      }

      public bool WriteConsole
      {
         get { return m_WriteConsole; }
         set { m_WriteConsole = value; }
      }

      public Version Version
      {
         get { return m_Version; }
      }

      public DateTime StartTime
      {
         get { return m_StartTime; }
      }

      #endregion Properties

      #region Constructors

      /// <summary>
      /// The executable path with its extension changed, e.g. C:\App\tool.exe becomes
      /// C:\App\tool.log; the executable name goes into the header comment.
      /// </summary>
      public FileLog()
      {
         m_ProcessName = Path.GetFileNameWithoutExtension( Application.ExecutablePath );

         m_LogFileName = Path.ChangeExtension( Application.ExecutablePath, FileLog.FileExtension );
         LoadLog( m_LogFileName );
      }

      /// <summary>
      /// Any path is accepted; its name without extension goes into the header comment.
      /// </summary>
      public FileLog( String fileName )
      {
         m_ProcessName = Path.GetFileNameWithoutExtension( fileName );

         m_LogFileName = fileName;
         LoadLog( fileName );
      }

      /// <summary>
      /// A missing file gets a fresh header with default config; an existing one has its header
      /// read and may be rolled over by age.
      /// </summary>
      private void LoadLog( String fileName )
      {
         m_LogInfo = new FileInfo( fileName );

         if ( !m_LogInfo.Exists )
         {
            CreateLogHead();
         }
         else
         {
            ReadLogConfig();
         }
      }

      /// <summary>
      /// When ReadLogHead returns an empty string, LoadXml throws XmlException and the catch writes
      /// a fresh header, truncating the file and discarding its entries.
      /// </summary>
      private void ReadLogConfig()
      {
         String headerStr = ReadLogHead();

         try
         {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml( headerStr );

            // A missing element or attribute throws NullReferenceException, which the XmlException
            // catch does not handle, so it leaves the constructor.
            String version = xmlDoc["LogFile"]["Log"].Attributes["Version"].Value;

            // An ArgumentException from a malformed version leaves m_Version at its current value.
            try
            {
               m_Version = new Version( version );
            }
            catch ( ArgumentException )
            {
            }

            String startTime = xmlDoc["LogFile"]["Log"].Attributes["StartTime"].Value;
            // TryParse uses the current culture, the same one String.Format used when
            // CreateLogHead wrote the time.
            if ( !DateTime.TryParse( startTime, out m_StartTime ) )
            {
               m_StartTime = DateTime.MinValue;
            }

            // TryParse stores 0 in the field on failure, so the default has to be reassigned.
            if ( !int.TryParse( xmlDoc["LogFile"]["Config"].Attributes["MaxLength"].Value, out m_MaxLength ) )
            {
               m_MaxLength = DefaultMaxLength;
            }

            if ( !int.TryParse( xmlDoc["LogFile"]["Config"].Attributes["KeepDays"].Value, out m_KeepDays ) )
            {
               m_KeepDays = DefaultKeepDays;
            }
         }
         catch ( XmlException )
         {
            CreateLogHead();
         }

         // TimeSpan.Days truncates: with KeepDays 7, a log started 7 days 23 hours ago is kept and
         // one started 8 days ago is backed up.
         if ( (DateTime.Now - m_StartTime).Days > m_KeepDays )
         {
            BackupLog();
         }
      }

      /// <summary>
      /// Reads the entire file text; unlike ReadLogHead, failures reach the caller.
      /// </summary>
      private string ReadLog()
      {
         String logStr = String.Empty;

         using ( FileStream logFs = m_LogInfo.Open( FileMode.Open, FileAccess.Read, FileShare.Read ) )
         {
            using ( StreamReader logSr = new StreamReader( logFs ) )
            {
               logStr = logSr.ReadToEnd();
            }
         }

         return logStr;
      }

      /// <summary>
      /// Returns the text before the marker, or an empty string when the file can't be read, the
      /// marker is absent (Substring throws and the exception is swallowed) or the marker starts
      /// the file.
      /// </summary>
      private string ReadLogHead()
      {
         String headerStr = String.Empty;

         try
         {
            using ( FileStream logFs = m_LogInfo.Open( FileMode.Open, FileAccess.Read, FileShare.Read ) )
            {
               using ( StreamReader logSr = new StreamReader( logFs ) )
               {
                  String fileStr = logSr.ReadToEnd();

                  int endIndex = fileStr.IndexOf( FileLog.HeadEnd, StringComparison.OrdinalIgnoreCase );
                  fileStr = fileStr.Substring( 0, endIndex );

                  if ( fileStr.Length > 0 )
                  {
                     headerStr = fileStr;
                  }
               }
            }
         }
         catch {}

         return headerStr;
      }

      /// <summary>
      /// Creates or truncates the file and writes the header, setting the in-memory fields to
      /// match; any I/O failure is swallowed, and a failure partway leaves the later fields
      /// unchanged.
      /// </summary>
      private void CreateLogHead()
      {
         try
         {
            using ( StreamWriter sw = m_LogInfo.CreateText() )
            {
               String line = "<!-- I am a log file with " + this.m_ProcessName + " -->";
               sw.WriteLine( line );

               line = "<LogFile>";
               sw.WriteLine( line );

               // StartTime is the process start, not the current time, so age-based rollover
               // counts from when the process began.
               DateTime startTime = Process.GetCurrentProcess().StartTime;
               line = String.Format( "<Log Version='{0}' StartTime='{1}' RunAt='{2}'/>",
                  FileLog.LogVersion, startTime, Environment.MachineName );
               sw.WriteLine( line );

               m_StartTime = startTime;
               m_Version = FileLog.LogVersion;

               line = String.Format( "<Config MaxLength='{0}' KeepDays='{1}'/>",
                  FileLog.DefaultMaxLength, FileLog.DefaultKeepDays );
               sw.WriteLine( line );

               m_MaxLength = FileLog.DefaultMaxLength;
               m_KeepDays = FileLog.DefaultKeepDays;

               line = "</LogFile>";
               sw.WriteLine( line );

               sw.WriteLine( HeadEnd );
            }
         }
         catch {}
      }

      #endregion Constructors

      #region Write Methods

      /// <summary>
      /// Reports one level down: if ex has an inner exception, that one's message, stack trace and
      /// Source (as module) are logged, and the outer message and any deeper inner exceptions are
      /// dropped.
      /// </summary>
      public void Write( Exception ex )
      {
         Exception realEx = this.FindInnerException( ex );

         String message = realEx.Message;
         if ( !String.IsNullOrEmpty( realEx.StackTrace ) )
         {
            message += Environment.NewLine + realEx.StackTrace;
         }

         Write( EntryType.Error, realEx.Source, message );
      }

      private Exception FindInnerException( Exception ex )
      {
         if ( ex.InnerException != null )
         {
            return ex.InnerException;
         }
         else
         {
            return ex;
         }
      }

      /// <summary>
      /// These overloads fill in DateTime.Now, EntryType.Information and an empty module as needed,
      /// and all end in the four-argument Write.
      /// </summary>
      public void Write( String message )
      {
         Write( String.Empty, message );
      }

      public void Write( EntryType type, String message )
      {
         Write( type, DateTime.Now, message );
      }

      public void Write( DateTime time, String message )
      {
         Write( EntryType.Information, time, message );
      }

      private void Write( String module, String message )
      {
         Write( DateTime.Now, module, message );
      }

      public void Write( EntryType type, DateTime time, String message )
      {
         Write( type, time, String.Empty, message );
      }

      public void Write( EntryType type, String module, String message )
      {
         Write( type, DateTime.Now, module, message );
      }

      public void Write( DateTime time, String module, String message )
      {
         Write( EntryType.Information, time, module, message );
      }

      public void Write( EntryType type, DateTime time, String module, String message )
      {
         try
         {
            // Enter critical section ( use critical section.)
            lock(syncWriteLock)
            {
               // FileInfo caches Exists and Length from its first query, so without Refresh the
               // size check would use stale values.
               m_LogInfo.Refresh();
               // The check runs before appending, so the file can exceed MaxLength by one entry;
               // at exactly 2,097,152 bytes there is no rollover.
               if ( m_LogInfo.Exists && m_LogInfo.Length > this.m_MaxLength )
               {
                  BackupLog();
               }

               // Type prints as the enum name or names, and Time uses the current-culture form
               // that ReadLogConfig parses.
               String entry = "<Log Type='" + type +
                  "' Time='" + time +
                  "' Module='" + module +
                  "'><![CDATA[" + message +
                  "]]></Log>";

               try
               {
                  // AppendText creates the file if it is missing; an append failure is swallowed,
                  // so the console echo still happens.
                  using ( StreamWriter sw = m_LogInfo.AppendText() )
                  {
                     sw.WriteLine( entry );
                  }
               }
               catch {}

               if ( m_WriteConsole )
               {
                  Console.WriteLine( entry );
               }
            }
         }
         catch( System.Exception e )
         {
            // Anything else thrown inside the lock, such as from BackupLog, is reported only on
            // the console and never reaches the caller.
            Console.WriteLine("-------注意-------:"+e.Message);
         }
      }

      /// <summary>
      /// Copies the live file to the .bak.log path, overwriting any earlier backup, then truncates
      /// the live file to a new header, so one backup generation is kept.
      /// </summary>
      private void BackupLog()
      {
         String backName = Path.ChangeExtension( this.m_LogFileName, BackupExtension );
         File.Copy( this.m_LogFileName, backName, true );

         CreateLogHead();
      }

      #endregion Write Methods
   }
}
