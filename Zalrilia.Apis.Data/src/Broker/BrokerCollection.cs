/*
 * Lets brokers be looked up by their code.
 */
using System;
using System.Collections.ObjectModel;

namespace Zalrilia.Apis.Data.DataManager
{
   /// <summary>
   /// 经纪集合，按经纪代码索引。
   /// </summary>
   public class BrokerCollection : KeyedCollection<string, Broker>
   {
      /// <summary>
      /// Each broker's key is its Code, so KeyedCollection throws when a second broker with the
      /// same code is added.
      /// </summary>
      protected override string GetKeyForItem( Broker item )
      {
         return item.Code;
      }
   }
}
