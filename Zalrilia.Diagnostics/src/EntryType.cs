/*
 * Flag values for log entry kinds; combined values print as comma-separated names.
 */
using System;

namespace Zalrilia.Diagnostics
{
   [Flags]
   public enum EntryType
   {
      None = 0,
      Error = 1,
      Warning = 2,
      Information = 4,
      
      SuccessAudit = 8,
      FailureAudit = 16,
      MemoryQuote = 32
   }
}
