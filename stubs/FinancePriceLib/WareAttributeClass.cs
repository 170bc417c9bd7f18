// Stand-in for FINANCEPRICELib.WareAttributeClass, the ware (instrument) description handed to
// the FINANCEPRICELib COM chart engine (interop assembly Interop.FINANCEPRICELib).
// Only the properties QuoteChartManager sets and reads.
using System;

namespace FINANCEPRICELib
{
   public class WareAttributeClass
   {
      public string Name { get; set; }
      public string Ware { get; set; }
      public string Type { get; set; }
      public string HqKind { get; set; }
      public string PriceType { get; set; }
      public string HqWare { get; set; }
      public string Logo { get; set; }
      public string HqExchange { get; set; }
      /// <summary>Trading sections "hhmm,hhmm,…".</summary>
      public string TradeHour { get; set; }
      /// <summary>"yyyyMMdd".</summary>
      public string TradeDate { get; set; }

      public int Rate { get; set; }
      public int SellPoint { get; set; }
      public int PriceDigit { get; set; }
      public int HqExchangeCode { get; set; }
      /// <summary>1 when the ware has a volume, else 0.</summary>
      public int IsHasVolume { get; set; }

      /// <summary>Tick size, e.g. 0.01.</summary>
      public double HqDecimal { get; set; }
      public double ShowDecimal { get; set; }
      public double HighLimit { get; set; }
      public double LowLimit { get; set; }
   }
}
