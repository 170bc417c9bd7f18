/*
 * Loads quote settings per exchange and goods type from an XML file into a shared keyed
 * collection, and attaches them to goods. InitNominalGroupConfig records the file name and reads
 * the file; FillConfig rereads that stored file on every call. FillConfig then gives the goods the
 * config whose key is its exchange code, a space and its numeric sort. Reading creates or updates
 * a config for each GoodsGroup element and overwrites cycles for All and Exchange elements, so
 * element order in the file decides which value wins. GetOpenTime, GetCloseTime and GetClearTime
 * read times from a goods item's attached config.
 */
using System;
using Zalrilia.Apis.Data;
using System.Xml;
using System.IO;
using System.Collections.ObjectModel;

namespace Zalrilia.Apis.CommonControl
{
    /// <summary>
    /// 品种组配置管理。
    /// </summary>
    public static class GroupConfigManager
    {
        /// <summary>
        /// Guards configs: the XML read into them here, and the callers' use of them (SyncRoot).
        /// </summary>
        private static object syncObject = new object();
        /// <summary>
        /// Keyed by each config's Id; the reader looks groups up with keys of the form "exchange
        /// sort", e.g. "18 3".
        /// </summary>
        private static GroupConfigCollection configs = new GroupConfigCollection();
        /// <summary>
        /// Set by InitNominalGroupConfig or by the property setter; FillConfig rereads whatever
        /// file this names.
        /// </summary>
        private static string nominalGroupFileName;

        public static object SyncRoot
        {
            get { return syncObject; }
        }

        public static GroupConfigCollection Configs
        {
            get { return configs; }
        }
        public static string NominalGroupFileName
        {
            get { return nominalGroupFileName; }
            // Setting the name does not read the file; the next FillConfig call does.
            set { nominalGroupFileName = value; }
        }

        #region Read Config 方法

        // 读取虚拟组的配置
        private static void ReadNominalGroupConfig(string fileName)
        {
            // No name, or no such file, leaves the configs unchanged and raises no error.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            if (!File.Exists(fileName))
            {
                return;
            }
            XmlDocument xmldoc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            // The reader is closed once the file is read, so the file is not held open.
            XmlReader xmlreader = XmlReader.Create(fileName, settings);
            try
            {
                // A malformed file is dropped silently: the load fails, finally still closes the
                // reader, and nothing is applied.
                xmldoc.Load(xmlreader);
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                xmlreader.Close();
            }
            // Only the direct children of the root configuration element are examined.
            XmlNode configuration = xmldoc["configuration"];
            if (configuration == null)
            {
                return;
            }
            foreach (XmlNode node in configuration.ChildNodes)
            {
                // All sets one cycle on the configs that exist at this point only. GoodsGroup
                // elements later in the file add groups or override their cycle, so All reaches
                // every group only when it comes after them.
                if (node.Name.Equals("All"))
                {
                    XmlNode @quote = node.ChildNodes[0];
                    if (@quote != null)
                    {
                        int cycle = 0;
                        if (@quote.Attributes != null && !int.TryParse(@quote.Attributes["Cycle"].Value, out cycle))
                        {
                            cycle = 0;
                        }
                        lock (syncObject)
                        {
                            foreach (GoodsGroupConfig ggConfig in configs)
                            {
                                ggConfig.DefaultCycle = (CycleType)cycle;
                            }
                        }
                    }
                }

                // Exchange sets the cycle of existing groups with a matching exchange code. Like
                // All, it reaches only groups defined earlier in the file.
                if (node.Name.Equals("Exchange"))
                {
                    lock (syncObject)
                    {
                        if (node.Attributes == null)
                        {
                            continue;
                        }
                        string exchange = node.Attributes["Exchange"].Value;
                        XmlNode quote = node.ChildNodes[0];
                        int cycle = 0;
                        if (quote.Attributes != null && !int.TryParse(quote.Attributes["Cycle"].Value, out cycle))
                        {
                            cycle = 0;
                        }
                        foreach (GoodsGroupConfig ggConfig in configs)
                        {
                            // Only the groups of that exchange, not those whose id "exchange sort"
                            // merely contains the code (exchange "18" and the group "81 18").
                            if (ggConfig.ExchangeCode == exchange)
                            {
                                // Monitor locks are re-entrant, so taking the same lock again
                                // inside the outer lock does not block.
                                lock (syncObject)
                                {
                                    ggConfig.DefaultCycle = (CycleType)cycle;
                                }
                            }
                        }
                    }
                }

                if (node.Name.Equals("GoodsGroup") && node.Attributes != null)
                {
                    lock (syncObject)
                    {
                        string exchange = node.Attributes["Exchange"].Value;
                        string typeString = node.Attributes["Sort"].Value;
                        int type = 0;
                        if (!int.TryParse(typeString, out type))
                        {
                            type = 0;
                        }
                        // The key joins the exchange and the raw Sort text, e.g. Exchange="18"
                        // Sort="3" gives "18 3". A non-numeric Sort makes the type 0 but keeps its
                        // text in the key.
                        string id = exchange + " " + typeString;
                        GoodsGroupConfig ggConfig = null;
                        // An existing group is updated in place, so a second GoodsGroup element
                        // with the same key overrides the first one's settings instead of adding a
                        // duplicate.
                        if (configs.Contains(id))
                        {
                            ggConfig = configs[id];
                        }
                        else
                        {
                            ggConfig = new GoodsGroupConfig(exchange, (GoodsType)type);
                            configs.Add(ggConfig);
                        }
                        XmlNode quote = node.ChildNodes[0];
                        int category = 0;
                        if (quote.Attributes != null && !int.TryParse(quote.Attributes["Category"].Value, out category))
                        {
                            category = 0;
                        }
                        ggConfig.QuoteCategory = (QuoteCategory)category;

                        int cycle = 0;
                        if (quote.Attributes != null && !int.TryParse(quote.Attributes["Cycle"].Value, out cycle))
                        {
                            cycle = 0;
                        }
                        ggConfig.DefaultCycle = (CycleType)cycle;

                        // TryParse writes 0 into scale when it fails, so the default 120 must be
                        // restored; without that step a bad Scale would give 0. A node without
                        // attributes keeps 120.
                        int scale = 120;
                        if (quote.Attributes != null && !int.TryParse(quote.Attributes["Scale"].Value, out scale))
                        {
                            scale = 120;
                        }
                        ggConfig.Scale = scale;

                        int averageLine = 2;
                        // The same reset is done for AverageLine: AverageLine="x" gives mode 2,
                        // not 0.
                        if (quote.Attributes != null && !int.TryParse(quote.Attributes["AverageLine"].Value, out averageLine))
                        {
                            averageLine = 2;
                        }
                        ggConfig.AverageLineMode = (AveragePriceCalculateMode)averageLine;

                        bool volume = false;
                        if (quote.Attributes != null && !bool.TryParse(quote.Attributes["HasVolume"].Value, out volume))
                        {
                            volume = false;
                        }
                        ggConfig.HasVolume = volume;
                        // PriceSources.NominalPrefix is one shared value, so when there are
                        // several GoodsGroup elements the last one read sets it.
                        PriceSources.NominalPrefix = node.Attributes["Prefix"].Value;

                        string exchangeName = node.Attributes["ExchangeName"].Value;
                        // The display name is applied only to exchanges already in
                        // ExchangeManager.Exchanges, so those exchanges must be loaded before this
                        // file is read for their names to take effect.
                        if (ExchangeManager.Exchanges.Contains(exchange))
                        {
                            ExchangeManager.Exchanges[exchange].Name = exchangeName;
                        }
                    }
                }
            }
        }

        public static void InitNominalGroupConfig(string fileName)
        {
            // An empty name returns before anything is stored, so an earlier file name stays in
            // place.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            nominalGroupFileName = fileName;
            ReadNominalGroupConfig(fileName);
        }

        #endregion

        public static void FillConfig(QuoteGoods goods)
        {
            // Every call rereads the stored file before anything else, even for goods that already
            // have a config. With no file name set, nothing is read.
            InitNominalGroupConfig(nominalGroupFileName);
            if (goods == null)
            {
                throw new ArgumentNullException("goods");
            }
            if (goods.Config != null)
            {
                return;
            }
            // E.g. ExchangeCode "18" and a Sort whose value is 3 give "18 3". With no matching
            // group, the goods are left without a config.
            string id = goods.ExchangeCode + " " + (int)goods.Sort;
            lock (syncObject)
            {
                if (configs.Contains(id))
                {
                    goods.SetGoodsGroupInfo(configs[id]);
                }
            }
        }

        /// <summary>
        /// 根据品种配置信息获取商品的收市时间
        /// 如果未找到配置信息则返回<see cref="DateTime.MinValue"/>
        /// </summary>
        /// <param name="goods"></param>
        /// <returns></returns>
        public static DateTime GetClearTime(QuoteGoods goods)
        {
            // Takes the first ClearPrice entry in the config's time list.
            DateTime clearTime = DateTime.MinValue;
            if (goods.Config != null)
            {
                foreach (TradeTime time in goods.Config.Time)
                {
                    if (time.TradeTimeType == TradeTimeType.ClearPrice)
                    {
                        clearTime = time.DateTime;
                        // For exchange code "91", a clear time later than the server's current
                        // time is treated as the previous day's. For example, a clear time of
                        // 16:00 with the server at 10:00 becomes 16:00 the day before.
                        if (goods.ExchangeCode == "91")
                        {
                            DateTime serverTime = ApplicationParamater.ServerTimeNow;
                            if (clearTime > serverTime)
                            {
                                clearTime = clearTime.AddDays(-1.0);
                            }
                        }
                        break;
                    }
                }
            }
            return clearTime;
        }


        /// <summary>
        /// 根据品种配置信息获取商品的开市时间
        /// 如果未找到配置信息则返回<see cref="DateTime.MinValue"/>
        /// </summary>
        /// <param name="goods"></param>
        /// <returns></returns>
        public static DateTime GetOpenTime(QuoteGoods goods)
        {
            DateTime openTime = DateTime.MinValue;
            if (goods.Config != null)
            {
                foreach (TradeTime time in goods.Config.Time)
                {
                    if (time.TradeTimeType == TradeTimeType.OpenPrice)
                    {
                        openTime = time.DateTime;
                        break;
                    }
                }
            }
            return openTime;
        }

        /// <summary>
        /// 根据品种配置信息获取商品的闭市时间
        /// 如果未找到配置信息则返回<see cref="DateTime.MaxValue"/>
        /// </summary>
        /// <param name="goods"></param>
        /// <returns></returns>
        public static DateTime GetCloseTime(QuoteGoods goods)
        {
            DateTime closeTime = DateTime.MaxValue;
            if (goods.Config != null)
            {
                // There is no break here, so when several ClosePrice entries exist the last one
                // wins, unlike the open and clear lookups, which take the first.
                foreach (TradeTime time in goods.Config.Time)
                {
                    if (time.TradeTimeType == TradeTimeType.ClosePrice)
                    {
                        closeTime = time.DateTime;
                    }
                }
            }
            return closeTime;
        }
    }

    /// <summary>
    /// 品种组配置集合。
    /// </summary>
    public class GroupConfigCollection : KeyedCollection<string, GoodsGroupConfig>
    {
        /// <summary>
        /// The constructor is internal, so only this assembly can create the collection.
        /// </summary>
        internal GroupConfigCollection()
        {
        }

        /// <summary>
        /// Scans by exchange code rather than by the keyed Id. It returns the first group of that
        /// exchange in insertion order, or null if there is none.
        /// </summary>
        public GoodsGroupConfig Find(string exchangeCode)
        {
            foreach (GoodsGroupConfig config in this)
            {
                if (config.ExchangeCode == exchangeCode)
                {
                    return config;
                }
            }
            return null;
        }

        /// <summary>
        /// Adding two configs with the same Id throws ArgumentException. The reader avoids this by
        /// checking Contains first and updating the existing config.
        /// </summary>
        protected override string GetKeyForItem(GoodsGroupConfig item)
        {
            return item.Id;
        }
    }

}
