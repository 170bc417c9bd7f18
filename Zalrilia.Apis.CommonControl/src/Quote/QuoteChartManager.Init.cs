using System;
using FINANCEPRICELib;

namespace Zalrilia.Apis.CommonControl.Quote
{
   /// <summary>
   /// 图表引擎的初始化 (the part of QuoteChartManager that creates the chart engine objects).
   /// </summary>
   public static partial class QuoteChartManager
   {
      /// <summary>
      /// Creates the chart object and its global settings object, subscribes the chart's two
      /// callbacks (history requests and menu messages) to the handlers above and marks the
      /// manager as initialised. AddWare calls it while no chart exists yet; a host may call it
      /// when IsInited is false, before SetSystemFileName.
      /// </summary>
      public static void Init()
      {
         FinanceChart = new PriceChartClass();
         FinanceGlobal = new GlobalAttribClass();
         FinanceChart.RequestHistoryPrice += new _IPriceChartEvents_RequestHistoryPriceEventHandler( FinanceChart_RequestHistoryPrice );
         FinanceChart.OnMenuMessage += new _IPriceChartEvents_OnMenuMessageEventHandler( FinanceChart_OnMenuMessage );
         m_IsInit = true;
      }
   }
}
