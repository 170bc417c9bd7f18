// Stand-in for FINANCEPRICELib.GlobalAttribClass, the global settings object of the
// FINANCEPRICELib COM chart engine (interop assembly Interop.FINANCEPRICELib).
using System;

namespace FINANCEPRICELib
{
   public class GlobalAttribClass
   {
      /// <summary>
      /// The directory the chart keeps its system files in, as last set.
      /// </summary>
      public string SystemFileName { get; private set; }

      public void SetSystemFileName( string bstrFileName )
      {
         SystemFileName = bstrFileName;
      }
   }
}
