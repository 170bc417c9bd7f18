using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 港股一侧的经纪队列，按价位档分组。Tier 0 (the best price) has the key ""; tier n has the
   /// key "-ns" on the bid side and "+ns" on the ask side, e.g. "-2s", "+1s". RankCount is the
   /// number of tiers up to the deepest one with brokers, so a tier in between may be empty.
   /// </summary>
   public class BrokerOrderRank
   {
      private readonly Dictionary<string, Collection<Broker>> m_Ranks = new Dictionary<string, Collection<Broker>>();
      private int m_RankCount;

      /// <summary>
      /// 档数
      /// </summary>
      public int RankCount
      {
         get { return m_RankCount; }
      }

      /// <summary>
      /// 一档的经纪，依队列顺序；没有经纪的档为空。
      /// </summary>
      public IEnumerable<Broker> this[string rank]
      {
         get
         {
            Collection<Broker> list;
            if ( m_Ranks.TryGetValue( rank, out list ) )
            {
               return list;
            }
            return new Broker[0];
         }
      }

      /// <summary>
      /// 把经纪加到一档的末尾；rank 为 "" 或 "-ns"/"+ns"。
      /// </summary>
      public void Add( string rank, Broker broker )
      {
         Collection<Broker> list;
         if ( !m_Ranks.TryGetValue( rank, out list ) )
         {
            list = new Collection<Broker>();
            m_Ranks.Add( rank, list );
         }
         list.Add( broker );
         int tier = rank.Length == 0 ? 0 : int.Parse( rank.Substring( 1, rank.Length - 2 ) );
         if ( tier + 1 > m_RankCount )
         {
            m_RankCount = tier + 1;
         }
      }
   }
}
