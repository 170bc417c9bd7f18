/*
 * Checks rolling news, the information windows and the keys-wizard search after logging in as demo
 * to a local quote server. The constructor starts that server, loads the update configuration and
 * logs in, and Dispose closes every linker and stops the server, so each test gets its own
 * session. The news test polls a NewsList found inside the news strip until the feed fills it. The
 * section test compares window URLs against the information root the logon set. The wizard test
 * puts a three-row table into the KeyGhost cache and searches it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zalrilia.Apis;
using Zalrilia.Apis.CommBiz;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.CommResponse;
using Zalrilia.Apis.Information;

namespace Zalrilia.Tests
{
   /// <summary>
   /// News, information windows and the keys wizard, against the stand-in server where they
   /// need it (the news and the logon reply's information root).
   /// </summary>
   [Collection( "LinkerManager" )]
   public class InformationTests : IDisposable
   {
      /// <summary>
      /// The port SessionTests.StartServer returned; the section test builds the expected
      /// information root from it, so it must be the port the login used.
      /// </summary>
      private readonly int m_Port;

      public InformationTests()
      {
         m_Port = SessionTests.StartServer();
         // Read from the application's startup folder, so Config\Update.config must sit beside the
         // test binaries.
         UpdateManager.Load( System.IO.Path.Combine( Application.StartupPath, @"Config\Update.config" ) );
         Assert.Equal( LogOnState.Success, SessionTests.Login( m_Port, "demo", "demo123" ) );
      }

      public void Dispose()
      {
         // Linkers are closed before the server stops, and the next test's constructor starts a
         // new one.
         LinkerManager.CloseAllLinker();
         QuoteServer.QuoteServerHost.Stop();
      }

      [Fact]
      public void RollingNewsFillTheStripNewestFirstAndALaterRequestGetsOnlyLaterNews()
      {
         QuoteNewsRelevance strip = new QuoteNewsRelevance();
         // Found before the feed starts; the loop below watches its Items, which are null or empty
         // until the first reply.
         NewsList list = Find<NewsList>( strip );
         using ( NewsFeed feed = new NewsFeed( strip, null ) )
         {
            feed.SetGoods( new QuoteGoods( "81", "00700", QuoteCategory.Stock ) );
            // Waits at most 10 seconds in 50 ms steps; the list is read after the feed is
            // disposed, so its items must outlast the feed.
            DateTime end = DateTime.Now.AddSeconds( 10 );
            while ( ( list.Items == null || list.Items.Count == 0 ) && DateTime.Now < end )
            {
               Thread.Sleep( 50 );
            }
         }
         // the strip's 最新新闻: the user's rolling news columns (700001, 700002), newest first
         Assert.NotEmpty( list.Items );
         for ( int i = 0; i < list.Items.Count; i++ )
         {
            Assert.Contains( list.Items[i].KindName, new string[] { "港股要闻", "财经评论" } );
            // Each time must be strictly earlier than the one before, so two items with the same
            // time fail the check.
            Assert.True( i == 0 || list.Items[i - 1].Time > list.Items[i].Time );
         }
         // Needs at least two items; asking for news after the second item's time must return
         // exactly the first one, so the server gives only items strictly later than the time
         // sent.
         NewsResponseData later = (NewsResponseData)SessionTests.WaitResponse( (int)AppFunction.RollingNews,
            delegate { LinkerManager.RequestRollingNews( list.Items[1].Time, NewsFeed.NewsLength ); } );
         Assert.Equal( list.Items[0].Id, Assert.Single( later.List ).Id );
      }

      [Fact]
      public void SectionsOpenTheirWindowAtThePathUnderTheLogonRepliesInformationRoot()
      {
         Uri root = new Uri( "http://127.0.0.1:" + m_Port + "/" );
         // The root is http on loopback at the server's port with a trailing slash, so relative
         // paths resolve beneath it.
         Assert.Equal( root, ApplicationParamater.InformationRoot );
         InformationForm form = InfoManager.OpenSubSite( WebSiteType.HSharesChannel, "Channel/HShares.aspx" );
         Assert.Equal( new Uri( root, "Channel/HShares.aspx" ), form.Url );
         Assert.Equal( "资讯", form.Text );
         // the section keeps its window and navigates it again
         Assert.Same( form, InfoManager.OpenSubSite( WebSiteType.HSharesChannel, "Channel/Index.aspx" ) );
         Assert.Equal( new Uri( root, "Channel/Index.aspx" ), form.Url );
         Assert.Equal( new Uri( root, "TodayRead.aspx?NavType=TodayRead" ), InfoManager.OpenTodayRead().Url );
         // Dispose of the class does not close this window, so the test disposes it itself.
         form.Dispose();
      }

      [Fact]
      public void KeysWizardFindsASecurityByItsCodeOrItsSpellLetters()
      {
         DataTable table = new DataTable();
         // Rows are filled by position in the order InitKeysWizardColumn gives; Codes reads the
         // second value as Value2, and the seventh holds the spell letters.
         table.Columns.AddRange( Caches.InitKeysWizardColumn() );
         table.Rows.Add( "81", "00700", "1", null, "腾讯控股", null, "TXKG", (int)KeysWizardFilters.Quote );
         table.Rows.Add( "81", "00005", "1", null, "汇丰控股", null, "HFKG", (int)KeysWizardFilters.Quote );
         table.Rows.Add( "18", "600000", "1", null, "浦发银行", null, "PFYH", (int)KeysWizardFilters.Quote );
         // Three securities: two under exchange 81 and one six-digit code under exchange 18.
         Caches.Add( MemoryCacheType.KeyGhost, table );

         // the main window's search: securities, shortest codes first
         Assert.Equal( new string[] { "00700" }, Codes( "007" ) );
         // The letters are given in lower case but HFKG is stored in upper case, so spell matching
         // ignores case.
         Assert.Equal( new string[] { "00005" }, Codes( "hf" ) );
         // "0" starts both HK codes but not 600000, so codes match from their start; both are five
         // characters, and 00005 comes before 00700 although it was added after it.
         Assert.Equal( new string[] { "00005", "00700" }, Codes( "0" ) );
      }

      private static List<string> Codes( string text )
      {
         // Search gives DataRows; only the code column is compared.
         return KeysWizard.Search( text, KeysWizardFilters.SecurityType, null ).ConvertAll( delegate( DataRow row ) { return (string)row["Value2"]; } );
      }

      /// <summary>
      /// Depth-first: each child is checked before its own children, and the first match wins;
      /// gives null when the tree holds none.
      /// </summary>
      private static T Find<T>( Control parent ) where T : Control
      {
         foreach ( Control control in parent.Controls )
         {
            T found = control as T ?? Find<T>( control );
            if ( found != null )
            {
               return found;
            }
         }
         return null;
      }
   }
}
