/*
 * Keyed collection of sectors, indexed by their Code.
 */
using System;
using System.Collections.ObjectModel;
using Zalrilia.Apis.Common;

namespace Zalrilia.Apis.Data.Common
{
   /// <summary>
   /// 行业集合，按行业代码索引。
   /// </summary>
   public class SectorCollection : KeyedCollection<string, Sector>
   {
      /// <summary>
      /// Adding a second sector with an existing code throws ArgumentException.
      /// </summary>
      protected override string GetKeyForItem( Sector item )
      {
         return item.Code;
      }
   }
}
