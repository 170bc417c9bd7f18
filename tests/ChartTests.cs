using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zalrilia.Apis;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.CommonControl.Quote;
using Zalrilia.Apis.Data;

namespace Zalrilia.Tests
{
   /// <summary>
   /// A chart window (ChartForm) of a goods against the stand-in server, logged in as demo with the
   /// main window shown: its history reaches the chart engine, and the engine's own menu changes
   /// its cycle and exports its bars.
   /// </summary>
   [Collection( "LinkerManager" )]
   public class ChartTests : IDisposable
   {
      private readonly MainForm m_Main;

      public ChartTests()
      {
         m_Main = QuoteListTests.ShowMainWindow();
      }

      public void Dispose()
      {
         QuoteListTests.CloseWindows( m_Main );
      }

      [Fact]
      public void AChartGetsItsBarsAndItsMenuChangesTheCycleAndExportsThem()
      {
         // the engine asks for a view's mines once its history has arrived
         int histories = 0;
         EventHandler<ReqViewHisArgs> mines = delegate( object sender, ReqViewHisArgs e ) { Interlocked.Increment( ref histories ); };
         QuoteChartManager.RequestMine += mines;
         QuoteGoods goods = QuoteCategoryManager.FindGoods( "81", "00700" );
         DateTime tradeDate = goods.Config.TradeDate;
         try
         {
            // day bars up to the weekday before the trading date (today, on a weekend the Friday
            // before), the last closing at the previous close of goods.xml
            DateTime last = DateTime.Today;
            while ( last.DayOfWeek == DayOfWeek.Saturday || last.DayOfWeek == DayOfWeek.Sunday )
            {
               last = last.AddDays( -1 );
            }
            do
            {
               last = last.AddDays( -1 );
            }
            while ( last.DayOfWeek == DayOfWeek.Saturday || last.DayOfWeek == DayOfWeek.Sunday );
            // the 分时 view shows the group's trading date: once the quote links have pushed theirs
            // (the nominal link's last), it is set to the last whole day
            Assert.True( QuoteListTests.WaitFor( delegate { return GroupConfigManager.Configs.Contains( "250 38" ) && GroupConfigManager.Configs["250 38"].TradeDate != DateTime.MinValue; } ) );
            goods.Config.TradeDate = last;
            ChartForm chart = ChartForm.Open( goods );
            Assert.True( QuoteListTests.WaitFor( delegate { return histories == 1; } ) );
            string[] lines = Export( chart, "81_00700_3.txt" );
            Assert.Equal( 302, lines.Length );
            Assert.Equal( "腾讯控股\t81 00700\t日线", lines[0] );
            string[] bar = lines[301].Split( '\t' );
            Assert.Equal( new string[] { last.ToString( "yyyy-MM-dd" ), "385.600" }, new string[] { bar[0], bar[4] } );

            // the engine's K线 item: the minute bars are asked for, arrive and are exported
            Click( chart, "K线" );
            Assert.True( QuoteListTests.WaitFor( delegate { return histories == 2; } ) );
            lines = Export( chart, "81_00700_2.txt" );
            Assert.Equal( 302, lines.Length );
            Assert.Equal( "腾讯控股\t81 00700\t分钟K线", lines[0] );

            // the engine's 分时 item: that day's minute bars of its session (Mark "0930,1600")
            Click( chart, "分时" );
            Assert.True( QuoteListTests.WaitFor( delegate { return histories == 3; } ) );
            lines = Export( chart, "81_00700_1.txt" );
            Assert.Equal( 2 + 390, lines.Length );
            Assert.Equal( "腾讯控股\t81 00700\t分时", lines[0] );
            Assert.StartsWith( last.ToString( "yyyy-MM-dd" ) + " 09:30\t", lines[2] );
            Assert.StartsWith( last.ToString( "yyyy-MM-dd" ) + " 15:59\t", lines[391] );
         }
         finally
         {
            goods.Config.TradeDate = tradeDate;
            QuoteChartManager.RequestMine -= mines;
         }
      }

      /// <summary>
      /// Clicks 导出数据 on the chart's menu and reads the file written.
      /// </summary>
      private static string[] Export( ChartForm chart, string name )
      {
         string file = Path.Combine( ChartForm.ExportFolder, name );
         File.Delete( file );
         Click( chart, "导出数据" );
         Assert.Equal( "已导出 " + file, chart.statusLabel.Text );
         return File.ReadAllLines( file );
      }

      /// <summary>
      /// Clicks an item of the chart window's right-click menu (the engine's).
      /// </summary>
      private static void Click( ChartForm chart, string text )
      {
         foreach ( ToolStripItem item in chart.quoteChart1.ContextMenuStrip.Items )
         {
            if ( item.Text == text )
            {
               item.PerformClick();
            }
         }
      }
   }
}
