/*
 * Holds one shared BrokerCollection for the whole process.
 */
using System;
using Zalrilia.Apis.Data.DataManager;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 经纪表：所有港股经纪，按经纪代码索引。
   /// </summary>
   public static class BrokerManager
   {
      /// <summary>
      /// It is created once and is readonly, and the property has no setter, so every caller fills
      /// and reads this same instance.
      /// </summary>
      private static readonly BrokerCollection brokers = new BrokerCollection();

      public static BrokerCollection Brokers
      {
         get { return brokers; }
      }
   }
}
