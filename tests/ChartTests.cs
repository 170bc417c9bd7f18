using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zalrilia.Apis;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.CommonControl.Quote;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.CommResponse;

namespace Zalrilia.Tests
{
   /// <summary>
   /// A chart window (ChartForm) of a goods against the stand-in server, logged in as demo with the
   /// main window shown: its history, mines and ticks reach the chart engine stand-in, and its
   /// bars are exported.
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
      public void AChartGetsItsDayBarsMinesAndTicksAndExportsItsBars()
      {
         QuoteGoods goods = QuoteCategoryManager.FindGoods( "81", "00700" );
         ChartForm chart = ChartForm.Open( goods );
         int view = chart.quoteChart1.ViewHanlde;
         // day bars up to the weekday before the trading date (today, on a weekend the Friday
         // before), the last closing at the previous close of goods.xml; its mines and
         // adjustments of mines.xml within them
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
         Assert.True( QuoteListTests.WaitFor( delegate { return Summary( view ).Contains( "Mines: 2, adjustments: 1" ); } ), Summary( view ) );
         Assert.Contains( "Goods: 81 00700 腾讯控股", Summary( view ) );
         Assert.Contains( "Bars: 300 (10810 bytes)", Summary( view ) );
         Assert.Contains( "Last bar: " + last.ToString( "yyyy-MM-dd" ) + " 00:00:00 close " + 385.6f, Summary( view ) );

         // a trade of the goods reaches the engine
         Assert.True( QuoteListTests.WaitFor( delegate { return !Summary( view ).Contains( "Last tick: -" ); } ), Summary( view ) );
         Assert.Contains( "Last tick: " + (double)goods.Last + " " + goods.Time.ToString( "yyyyMMddHHmmss" ), Summary( view ) );

         string file = Path.Combine( ChartForm.ExportFolder, "81_00700_3.txt" );
         File.Delete( file );
         foreach ( ToolStripItem item in chart.chartMenu.Items )
         {
            if ( item.Text == "导出数据" )
            {
               item.PerformClick();
            }
         }
         string[] lines = File.ReadAllLines( file );
         Assert.Equal( 302, lines.Length );
         Assert.Equal( "腾讯控股\t81 00700\t日线", lines[0] );
         string[] bar = lines[301].Split( '\t' );
         Assert.Equal( new string[] { last.ToString( "yyyy-MM-dd" ), "385.600" }, new string[] { bar[0], bar[4] } );
         Assert.Equal( "已导出 " + file, chart.statusLabel.Text );
      }

      private static string Summary( int view )
      {
         return QuoteChartManager.GetViewSummary( view );
      }
   }
}
