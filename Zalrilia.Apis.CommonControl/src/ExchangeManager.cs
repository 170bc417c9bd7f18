/*
 * Holds two process-wide keyed collections: exchanges looked up by code, and exchange changes
 * looked up by key. Both are created once and exposed through get-only properties, so every caller
 * fills and queries the same instances.
 */
using Zalrilia.Apis.Data;
using System.Collections.ObjectModel;

namespace Zalrilia.Apis.CommonControl
{
    public static class ExchangeManager
    {
        private static ExchangeCollection exchanges = new ExchangeCollection();
        private static ExchangeChangeList exchangechanges = new ExchangeChangeList();

        public static ExchangeCollection Exchanges
        {
            get { return exchanges; }
        }

        public static ExchangeChangeList ChangeList
        {
            get { return exchangechanges; }
        }
    }

    /// <summary>
    /// Adding a second item with an existing key throws ArgumentException.
    /// </summary>
    public class ExchangeChangeList : KeyedCollection<string, ExchangeChange>
    {
        protected override string GetKeyForItem(ExchangeChange item)
        {
            return item.Key;
        }
    }

    public class ExchangeCollection : KeyedCollection<string, Exchange>
    {
        protected override string GetKeyForItem(Exchange item)
        {
            return item.Code;
        }
    }
}
