/*
 * Keys plates by their Code, so a plate is looked up by code and a duplicate code throws on Add.
 */
using System;
using System.Collections.ObjectModel;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 板块集合，按板块代码索引。
   /// </summary>
   public class PlateCollection : KeyedCollection<string, Plate>
   {
      protected override string GetKeyForItem( Plate item )
      {
         return item.Code;
      }
   }
}
