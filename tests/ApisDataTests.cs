/*
 * Checks the goods types of Zalrilia.Apis.Data: equality and hash codes that ignore the type and
 * category of a goods and go by exchange and code, lookups in GoodsKeyedCollection by goods or by
 * Id, and the tiers of a BrokerOrderRank.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xunit;
using Zalrilia.Apis.Data;

namespace Zalrilia.Tests
{
   public class ApisDataTests
   {
      [Fact]
      public void GoodsOfTheSameExchangeAndCodeAreEqualAndFindEachOtherInTheKeyedCollection()
      {
         QuoteGoods hsbc = new QuoteGoods( "81", "00005", QuoteCategory.Stock );
         QuoteGoods other = new QuoteGoods( "81", "00700", QuoteCategory.Stock );

         // Equality holds across QuoteGoods, Goods and StaticIndex and in both directions. The
         // exchange and the code must both match: "81" against "18" fails as surely as "00005"
         // against "00700".
         Assert.True( hsbc.Equals( new Goods( "81", "00005" ) ) );
         Assert.True( new Goods( "81", "00005" ).Equals( hsbc ) );
         Assert.True( hsbc.Equals( new StaticIndex( "81", "00005" ) ) );
         Assert.False( hsbc.Equals( new Goods( "81", "00700" ) ) );
         Assert.False( hsbc.Equals( new Goods( "18", "00005" ) ) );
         // Equal goods give equal hash codes, so hash-keyed lookups treat a Goods and a QuoteGoods
         // of the same exchange and code as one key.
         Assert.Equal( hsbc.GetHashCode(), new Goods( "81", "00005" ).GetHashCode() );

         GoodsKeyedCollection list = new GoodsKeyedCollection( QuoteCategory.Stock, new Collection<QuoteGoods> { other, hsbc } );
         // The key's category is Null while the listed goods is Stock. It is still found, so the
         // collection matches on exchange and code alone.
         QuoteGoods key = new QuoteGoods( "81", "00005", QuoteCategory.Null );
         Assert.True( list.Contains( key ) );
         // Index 1 because hsbc was passed second, after other.
         Assert.Equal( 1, list.IndexOf( key ) );
         Assert.Equal( 1, list.IndexOf( new Goods( "81", "00005" ).Id ) );
         Assert.Equal( -1, list.IndexOf( new Goods( "81", "09999" ).Id ) );
         Assert.False( list.Contains( new QuoteGoods( "81", "09999", QuoteCategory.Stock ) ) );
      }

      [Fact]
      public void BrokerQueueTiersRunToTheDeepestTierWithBrokers()
      {
         BrokerOrderRank bid = new BrokerOrderRank();
         bid.Add( "", new Broker( "1234" ) );
         bid.Add( "", new Broker( "5678" ) );
         // Brokers are added only at "" and "-2s". RankCount is expected to be 3 and "-1s" to read
         // as empty, so the tiers run from "" to the deepest tier given, with any skipped tier
         // present but empty.
         bid.Add( "-2s", new Broker( "4321" ) );

         Assert.Equal( 3, bid.RankCount );
         Assert.Equal( new[] { "1234", "5678" }, Codes( bid[""] ) );
         Assert.Empty( bid["-1s"] );
         Assert.Equal( new[] { "4321" }, Codes( bid["-2s"] ) );
      }

      private static string[] Codes( IEnumerable<Broker> brokers )
      {
         List<string> codes = new List<string>();
         foreach ( Broker broker in brokers )
         {
            codes.Add( broker.Code );
         }
         return codes.ToArray();
      }
   }
}
