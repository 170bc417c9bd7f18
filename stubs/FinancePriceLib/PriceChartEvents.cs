// Stand-in for the event delegates of the FINANCEPRICELib COM chart engine (interop assembly
// Interop.FINANCEPRICELib). The names follow the form a COM interop import gives to the
// delegates of an event interface: _IPriceChartEvents_<Event>EventHandler. The parameter
// lists are those of QuoteChartManager's handlers (QuoteChartManager.cs:268, :327).
using System;

namespace FINANCEPRICELib
{
   /// <summary>
   /// PriceChartClass.RequestHistoryPrice: the chart asks for the history of a ware.
   /// strStartDate is the later bound, strEndDate the earlier one (both "yyyyMMddHHmmss" or empty
   /// for "the latest lPriceNum bars"); lDataCycle is the view's cycle.
   /// </summary>
   public delegate void _IPriceChartEvents_RequestHistoryPriceEventHandler( int lExchangeCode, string strWareCode, string strStartDate, string strEndDate, int lPriceNum, int lDataCycle );

   /// <summary>
   /// PriceChartClass.OnMenuMessage: a menu or mouse message from a view to its container.
   /// </summary>
   public delegate void _IPriceChartEvents_OnMenuMessageEventHandler( int lMessageType, int lSubMessageType, int lExchangeCode, string strWare, string strParam );
}
