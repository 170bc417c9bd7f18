/*
 * Builds the right-click "related goods" menu entries for a selected quote row. The public entry
 * point turns the goods' numeric sort into a comma-wrapped key and tests it against the comma
 * lists in the fields below. Each matching category calls a private helper, which writes a filter
 * expression, usually probes the goods cache with it, and adds an entry only when rows come back.
 * Every entry goes into one static collection through AddRelatePricToCollection. That collection
 * is cleared at the start of each call and returned, so the order of the calls decides the menu
 * order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Zalrilia.Apis.CommonControl.Properties;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.CommonControl.Quote
{
    /// <summary>
    /// 报价表格右键菜单选项获取类
    /// </summary>
    public static class QuoteRelevanceExpress
    {
        /// <summary>
        /// Each list is wrapped in commas so that a search for ",n," only matches whole codes. For
        /// example ",1," is not found in ",18,19,".
        /// </summary>
        private static string strQzYSZ = ",7,";        //衍生证
        private static string strQzNXZ = ",18,19,";    //牛熊证
        private static string strQzGBQZ = ",20,";          //港香 股本權證
        private static string strQzGNQZ = ",37,";
        private static string strQz = ",7,18,19,20,37,";   //权证(衍生证和牛熊证)   
        private static string strZq = ",6,14,15,16,17,";   //债券
        private static string strStockSort = ",1,2,9,10,11,39,"; //股票版块
        private static string strQzAndZq = ",6,7,14,15,16,17,18,19,20,37,"; //权证品种关联标的证券
        private static string strQH = ",21,22,23,24,25,26,32,33,";//期货类型
        private static string strExchangeAndSort = ",3,4,5,8,12,21,22,23,24,25,26,27,28,29,30,31,32,33,34,35,36,";//交易所品种
        private static string strOtherExchangeAndSort = ",21,22,23,24,25,26,27,28,29,32,"; //可以出现交易所其他     
        private static string strImportantIndex = ",13,";                 //重要指数品种
        /// <summary>
        /// Shared result collection. The same instance is cleared and refilled on every call to
        /// GetRelevanceExpress, so a caller that keeps the returned reference sees it change on the
        /// next call.
        /// </summary>
        private static Collection<RelevanceExpress> relatepric = new Collection<RelevanceExpress>();
        /// <summary>
        /// Gets the relevance menu.
        /// </summary>
        /// <param name="goods">The goods.</param>
        /// <returns>RelevanceMenu</returns>
        public static Collection<RelevanceExpress> GetRelevanceExpress(QuoteGoods goods)
        {
            // Clearing first keeps entries from the previous goods out of this menu.
            relatepric.Clear();

            // Sort 18 gives ",18,". That key matches strQzNXZ, strQz and strQzAndZq, so the goods
            // gets both the underlying-security entry and the related bull/bear entry.
            string sortKey = "," + (int)goods.Sort + ",";
            string sort = ((int)goods.Sort).ToString(), exchangeCode = goods.ExchangeCode,
                code = goods.GoodsCode, comCode = goods.CompanyCode,
                sort2 = goods.Sort2.ToString(), relationCode = goods.RelevanceCode;
            //差价合约 原油差价，道指差价，白银差价，现货迷你，现货黄金
            if (goods.ExchangeCode == "250")
            {
                // This special entry is added before any sort-based entry, so it always heads the
                // list for this exchange.
                AddRelateExchangeSpecial(goods, "关联商品");
            }
            // These three branches are exclusive. An exchange-traded sort gets the per-exchange
            // entry even when its exchange is the nominal one.
            if (strExchangeAndSort.Contains(sortKey))
            {
                AddRelatedExchangeSort(goods);
            }
            else if (exchangeCode == QuoteCategoryManager.NominalExchangeCode)
            {
                AddRelateExchangeSort(goods, QuoteCategoryManager.NominalExchangeAbbr);
            }
            else if (strImportantIndex.Contains(sortKey))
            {
                // With one argument, AddSameSort lists every goods of this sort under the default
                // "重要指数" caption.
                AddSameSort(sort);
                AddStockRelateSort(code, "关联指数期货", "25");
                AddStockRelateSort(code, "关联指数期权", "35");
            }


            // This runs independently of the branch above, so futures sorts such as 21 get both
            // the same-exchange entry and the other-exchange entry.
            if (strOtherExchangeAndSort.Contains(sortKey))
            {
                AddRelatedOtherExchangeSort(goods);
            }

            if (strStockSort.Contains(sortKey))
            {
                AddRelatedSector(goods);
                AddRelateCompany(comCode);
                AddStockRelateSort(code, "关联股票期货", "33");
                AddStockRelateSort(code, "关联股票期权", "34");
            }

            // Warrants and bonds point to their underlying through RelevanceCode, and that is what
            // AddRelatedStock uses.
            if (strQzAndZq.Contains(sortKey))
            {
                AddRelatedStock(goods);       //关联标的证券           
            }

            if (strQz.Contains(sortKey))
            {
                // The sub-lists do not overlap, so at most one related-warrant entry is added
                // here. Sorts 20 and 37 share one caption but use different Sort filters.
                if (strQzYSZ.Contains(sortKey))
                {
                    AddQZReltedQZYSZ(goods, "相关衍生证");
                }
                else if (strQzNXZ.Contains(sortKey))
                {
                    AddQZReltedQZNXZ(goods, "相关牛熊证");
                }
                else if (strQzGBQZ.Contains(sortKey))
                {
                    AddQZReltedQZGBQZ(goods, "相关股本权证");
                }
                else if (strQzGNQZ.Contains(sortKey))
                {
                    AddQZReltedQZGNQZ(goods, "相关股本权证");
                }
            }

            // strZq is a subset of strQzAndZq, so the block at 112 never runs for bonds. The bond
            // entry is never added twice.
            if (strZq.Contains(sortKey))
            {
                AddRelatedZQ(goods);  //相关债券证券类型
            }
            if (strQH.Contains(sortKey))
            {   //期货类型
                AddFutruesRelatedStock(goods);
            }

            // Every goods that is neither a warrant/bond nor on the nominal exchange looks for
            // instruments that reference its own GoodsCode or RelevanceCode. Each helper adds
            // nothing when the cache has no match.
            if (!strQzAndZq.Contains(sortKey) && exchangeCode != QuoteCategoryManager.NominalExchangeCode)
            {
                AddRelatedFuturesEx(relationCode, sort);
                AddRelatedQZ(goods);
                AddRelatedNXZ(goods);
                AddQZReltedQZGBQZ(goods, "关联股本权证");
                AddQZReltedQZGNQZ(goods, "关联股本权证");
                AddRelatedZQ(goods);
            }

            //判断是否有指数
            AddRelatedIndex(goods);
            // Sorts 23 and 32 link to each other, so gold spot and gold futures each offer the
            // other.
            if (sort == "23")
            {
                AddSameSort("32", "关联黄金期货");
            }
            if (sort == "32")
            {
                AddSameSort("23", "关联黄金现货");
            }
            // Custom plates are added last, so they always sit at the end of the menu.
            AddRelatedZDY(goods);
            return relatepric;
        }

        /// <summary>
        /// 添加自定义商品板块相关的表达式。
        /// </summary>
        /// <param name="goods"></param>
        /// <returns></returns>
        private static void AddRelatedZDY(QuoteGoods goods)
        {
            // Keyed by plate name. When two plates share a name, only the first plate's code is
            // kept.
            Dictionary<string, string> plateCodes = new Dictionary<string, string>();
            // Without custom plates the method returns before adding anything.
            if (QuoteCategoryManager.CustomPlate == null)
            {
                return;
            }

            foreach (var item in QuoteCategoryManager.CustomPlate)
            {
                // Contains uses QuoteGoods equality, so the match depends on how QuoteGoods
                // compares instances.
                if (item.GoodsList.Contains(goods) && !plateCodes.ContainsKey(item.Name))
                {
                    plateCodes.Add(item.Name, item.Code);
                }
            }
            foreach (var item in plateCodes)
            {
                // The plate code is stored as the expression, and the UserPlate type tells
                // consumers to treat it as a plate code rather than a filter.
                AddRelatePricToCollection(item.Key, item.Value, RelevanceExpressType.UserPlate);
            }
        }

        /// <summary>
        /// Unlike the other helpers, this adds its fixed list of exchange/code pairs without
        /// querying the cache, so the entry appears even if none of those rows are loaded.
        /// </summary>
        private static void AddRelateExchangeSpecial(QuoteGoods goods, string name)
        {
            //差价合约
            string expression = " (Exchange='100' and  SecCode='XAUUSD') or " +
                " (Exchange='100' and  SecCode='DINIW') or " +
                " (Exchange='75' and  SecCode='CLC00') or " +
                " (Exchange='69' and  SecCode='DJI') or " +
                " (Exchange='91' and  SecCode='AGTD') or" +
                " (Exchange='91' and  SecCode='AUTD') or" +
                " (Exchange='100' and  SecCode='XAGUSD') or" +
                " (Exchange='100' and  SecCode='XAUUSD') ";
            AddRelatePricToCollection(name, expression, RelevanceExpressType.Express);
        }

        /// <summary>
        /// 添加交易所品种到相关信息表达式的集合里里面.
        /// </summary>
        /// <param name="goods">The goods.</param>
        private static void AddRelatedExchangeSort(QuoteGoods goods)
        {
            // An exchange unknown to ExchangeManager gets no entry here, because its name is
            // needed for the caption below.
            if (!ExchangeManager.Exchanges.Contains(goods.ExchangeCode))
            {
                return;
            }
            // The filter uses the integer value of Sort, but the caption's resource key uses
            // goods.Sort's own string form. These two forms can differ.
            string expression = "Sort='" + (int)goods.Sort + "' And Exchange='" + goods.ExchangeCode + "'";
            DataRow[] rows = Caches.Select(MemoryCacheType.Goods, expression, "seccode asc");
            if (rows.Length > 0)
            {
                string name = String.Format("{0}({1})", Resources.ResourceManager.GetString("GoodsType_" + goods.Sort), ExchangeManager.Exchanges[goods.ExchangeCode].Name);
                AddRelatePricToCollection(name, expression, RelevanceExpressType.Express);
            }
        }

        /// <summary>
        /// Same filter as AddRelatedExchangeSort, but without the ExchangeManager check. The
        /// caption is "nominal exchange name(exchangeName)" when a nominal quote is configured and
        /// known, and otherwise "exchangeName(exchangeName)".
        /// </summary>
        private static void AddRelateExchangeSort(QuoteGoods goods, string exchangeName)
        {
            string expression = "Sort='" + (int)goods.Sort + "' And Exchange='" + goods.ExchangeCode + "'";
            DataRow[] rows = Caches.Select(MemoryCacheType.Goods, expression, "seccode asc");
            if (rows.Length > 0)
            {
                string name = exchangeName;
                if (QuoteCategoryManager.HasNominalQuote && ExchangeManager.Exchanges.Contains(QuoteCategoryManager.NominalExchangeCode))
                {
                    name = ExchangeManager.Exchanges[QuoteCategoryManager.NominalExchangeCode].Name;
                }
                name = String.Format("{0}({1})", name, exchangeName);
                AddRelatePricToCollection(name, expression, RelevanceExpressType.Express);
            }

        }

        /// <summary>
        /// The only place entries are created. Code is Name plus Expression, so two entries with
        /// the same caption but different filters still get distinct codes.
        /// </summary>
        private static void AddRelatePricToCollection(string name, string expression, RelevanceExpressType relate)
        {
            RelevanceExpress rp = new RelevanceExpress();
            rp.Name = name;
            rp.Expression = expression;
            rp.Code = rp.Name + rp.Expression;
            rp.ExpressType = relate;
            relatepric.Add(rp);
        }

        private static void AddSameSort(string sort)
        {
            AddSameSort(sort, "重要指数");
        }

        /// <summary>
        /// The entry is added only when at least one cached goods has this sort, so empty
        /// categories stay off the menu.
        /// </summary>
        private static void AddSameSort(string sort, string text)
        {
            string expression = "Sort='" + sort + "'";
            DataRow[] rows = Caches.Select(MemoryCacheType.Goods, expression, "seccode asc");
            if (rows.Length > 0)
            {
                AddRelatePricToCollection(text, expression, RelevanceExpressType.Express);
            }
        }

        /// <summary>
        /// Adds the stock relate sort.
        /// </summary>
        /// <param name="relateCode">The relate code.</param>
        /// <param name="text">The text.</param>
        /// <param name="sort">The sort.</param>
        private static void AddStockRelateSort(string relateCode, string text, string sort)
        {
            // Finds derivatives of the given sort whose RelateCode equals this stock's or index's
            // code. For example, sort 25 gives index futures on an index.
            string expression = "RelateCode='" + relateCode + "' And  Sort='" + sort + "' ";
            DataRow[] rows = Caches.Select(MemoryCacheType.Goods, expression, "seccode asc");
            if (rows.Length > 0)
            {
                AddRelatePricToCollection(text, expression, RelevanceExpressType.Express);
            }
        }

        /// <summary>
        /// 添加其他交易所关联信息表达式到集合里面.
        /// </summary>
        /// <param name="goods">The goods.</param>
        private static void AddRelatedOtherExchangeSort(QuoteGoods goods)
        {
            // Matches the same sort on every exchange except the goods' own. This complements the
            // same-exchange entry added earlier.
            string expression = "Sort='" + (int)goods.Sort + "' And Exchange<>'" + goods.ExchangeCode + "'";
            DataRow[] rows = Caches.Select(MemoryCacheType.Goods, expression, "seccode asc");
            if (rows.Length > 0)
            {
                string name = Resources.ResourceManager.GetString("GoodsType_" + goods.Sort) + "(其他)";
                AddRelatePricToCollection(name, expression, RelevanceExpressType.Express);
            }

        }

        /// <summary>
        /// The caption falls back to goods.Sort's string form when the sector code is unknown.
        /// </summary>
        private static void AddRelatedSector(QuoteGoods goods)
        {
            string sectorName;
            if (SectorManager.Sectors.Contains(goods.SectorCode))
            {
                sectorName = SectorManager.Sectors[goods.SectorCode].Name;
            }
            else
            {
                sectorName = goods.Sort.ToString();
            }
            string mainlandExpression = "SectorCode='" + goods.SectorCode + "' And (Exchange='17' Or Exchange='18')";
            string hkExpression = "SectorCode='" + goods.SectorCode + "' And Exchange='81'";

            // Both sector entries are always added, but the goods' own market comes first: Hong
            // Kong first for exchange 81, mainland first otherwise. These three entries are added
            // without checking the cache for rows.
            if (!goods.ExchangeCode.Equals("81"))
            {
                string mainlandName = sectorName + "(深沪)";
                AddRelatePricToCollection(mainlandName, mainlandExpression, RelevanceExpressType.Express);
                string hkName = sectorName + "(港交所)";
                AddRelatePricToCollection(hkName, hkExpression, RelevanceExpressType.Express);
            }
            else
            {
                string hkName = sectorName + "(港交所)";
                AddRelatePricToCollection(hkName, hkExpression, RelevanceExpressType.Express);

                string mainlandName = sectorName + "(深沪)";
                AddRelatePricToCollection(mainlandName, mainlandExpression, RelevanceExpressType.Express);
            }

            string allName = sectorName + "(全部)";
            string allExpression = "SectorCode='" + goods.SectorCode + "' ";
            AddRelatePricToCollection(allName, allExpression, RelevanceExpressType.Express);
        }

        /// <summary>
        /// A missing company code adds nothing, which avoids a filter that matches every goods with
        /// an empty CompanyCode.
        /// </summary>
        private static void AddRelateCompany(string comcode)
        {
            if (string.IsNullOrEmpty(comcode)) { return; }
            string expression = "CompanyCode='" + comcode + "'";
            DataRow[] rows = Caches.Select(MemoryCacheType.Goods, expression, "seccode asc");
            // This needs more than one row, so a company with a single listed security gets no
            // "关联股票" entry.
            if (rows.Length > 1)
            {
                AddRelatePricToCollection("关联股票", expression, RelevanceExpressType.Express);
            }

        }

        /// <summary>
        /// Looks up the underlying security by exact SecCode match on RelevanceCode. An empty
        /// RelevanceCode adds nothing.
        /// </summary>
        private static void AddRelatedStock(QuoteGoods goods)
        {
            if (string.IsNullOrEmpty(goods.RelevanceCode))
            {
                return;
            }
            string expression = " SecCode='" + goods.RelevanceCode + "'";
            DataRow[] rows = Caches.Select(MemoryCacheType.Goods, expression, "seccode asc");
            if (rows.Length > 0)
            {
                AddRelatePricToCollection("关联证券", expression, RelevanceExpressType.Express);
            }

        }

        /// <summary>
        /// Adds the QZ reltedQZYSZ.
        /// </summary>
        /// <param name="goods">The goods.</param>
        private static void AddQZReltedQZYSZ(QuoteGoods goods, string text)
        {
            // For a derivative warrant, this lists other sort-7 warrants that share its
            // underlying, because it filters on RelevanceCode rather than the warrant's own code.
            if (string.IsNullOrEmpty(goods.RelevanceCode))
            {
                return;
            }
            string expression = "RelateCode='" + goods.RelevanceCode + "' And  Sort='7' ";
            DataRow[] rows = Caches.Select(MemoryCacheType.Goods, expression, "seccode asc");
            if (rows.Length > 0)
            {
                AddRelatePricToCollection(text, expression, RelevanceExpressType.Express);
            }

        }

        /// <summary>
        /// 添加权证关联的牛熊证.
        /// </summary>
        /// <param name="goods">The goods.</param>
        /// <param name="text">The text.</param>
        private static void AddQZReltedQZNXZ(QuoteGoods goods, string text)
        {
            // Same approach as the sort-7 helper, covering both bull/bear sorts 18 and 19 under a
            // single entry.
            if (string.IsNullOrEmpty(goods.RelevanceCode))
            {
                return;
            }
            string expression = "RelateCode='" + goods.RelevanceCode + "' And ( Sort='18' Or Sort='19' )";
            DataRow[] rows = Caches.Select(MemoryCacheType.Goods, expression, "seccode asc");
            if (rows.Length > 0)
            {
                AddRelatePricToCollection(text, expression, RelevanceExpressType.Express);
            }

        }

        /// <summary>
        /// Adds the QZ reletedQZGBQZ.
        /// </summary>
        /// <param name="goods">The goods.</param>
        private static void AddQZReltedQZGBQZ(QuoteGoods goods, string text)
        {
            // This filters on the goods' own GoodsCode. Called from the warrant branch, it finds
            // warrants whose RelateCode is this warrant's code. Called from the block at 112, it
            // finds warrants on this stock.
            if (string.IsNullOrEmpty(goods.GoodsCode))
            {
                return;
            }
            string expression = "RelateCode='" + goods.GoodsCode + "' And Sort='20' ";
            DataRow[] rows = Caches.Select(MemoryCacheType.Goods, expression, "seccode asc");
            if (rows.Length > 0)
            {
                AddRelatePricToCollection(text, expression, RelevanceExpressType.Express);
            }

        }

        /// <summary>
        /// Same as AddQZReltedQZGBQZ but for sort 37. Both captions are supplied by the caller.
        /// </summary>
        private static void AddQZReltedQZGNQZ(QuoteGoods goods, string text)
        {
            if (string.IsNullOrEmpty(goods.GoodsCode))
            {
                return;
            }
            string expression = "RelateCode='" + goods.GoodsCode + "' And Sort='37' ";
            DataRow[] rows = Caches.Select(MemoryCacheType.Goods, expression, "seccode asc");
            if (rows.Length > 0)
            {
                AddRelatePricToCollection(text, expression, RelevanceExpressType.Express);
            }

        }

        /// <summary>
        /// Lists bonds of every bond sort whose RelateCode is this goods' code.
        /// </summary>
        private static void AddRelatedZQ(QuoteGoods goods)
        {
            if (string.IsNullOrEmpty(goods.GoodsCode))
            {
                return;
            }
            string expression = "RelateCode='" + goods.GoodsCode + "' And (Sort='6' Or Sort='14' Or Sort='15' Or Sort='16' Or Sort='17')";
            DataRow[] rows = Caches.Select(MemoryCacheType.Goods, expression, "seccode asc");
            if (rows.Length > 0)
            {
                AddRelatePricToCollection("关联债券", expression, RelevanceExpressType.Express);
            }

        }

        private static void AddFutruesRelatedStock(QuoteGoods goods)
        {
            // Sort2's string form is padded to two digits before the LIKE match. For example,
            // Sort2 = 5 gives '%05%'.
            if (string.IsNullOrEmpty(goods.Sort2.ToString()))
            {
                return;
            }
            string code = goods.Sort2.ToString();
            if (code.Length < 2)
            {
                code = "0" + code;
            }
            // Substring matching means RelateCode can hold several codes, and the stock matches if
            // any of them contains the padded value.
            string expression = "( Sort='1' Or Sort='2' Or Sort='9' Or Sort='10' Or Sort='11' Or Sort='39' )" + " And RelateCode like '%" + code + "%'";
            DataRow[] rows = Caches.Select(MemoryCacheType.Goods, expression, "seccode asc");
            if (rows.Length > 0)
            {
                AddRelatePricToCollection("关联证券", expression, RelevanceExpressType.Express);
            }

        }

        /// <summary>
        /// relateCode is a comma-separated list of codes. An empty value adds nothing.
        /// </summary>
        private static void AddRelatedFuturesEx(string relateCode, string sort)
        {
            if (string.IsNullOrEmpty(relateCode))
            {
                return;
            }
            // Only the first character of the whole string is stripped here. Later codes keep
            // their zeros until the per-code strip in the loop.
            if (relateCode.StartsWith("0"))
            {
                relateCode = relateCode.Remove(0, 1);
            }

            string expression = "";
            DataRow[] rows = null;

            // These are substring tests on the whole list, so "5,20" matches the first check and
            // "18" the second, and both entries can be added.
            if (relateCode.Contains("20"))
            {
                expression = "Sort2='20'";
                rows = Caches.Select(MemoryCacheType.Goods, expression, "seccode asc");
                if (rows.Length > 0)
                {
                    AddRelatePricToCollection("关联黄金现货", expression, RelevanceExpressType.Express);
                }
            }
            if (relateCode.Contains("18"))
            {
                expression = "Sort2='18'";
                rows = Caches.Select(MemoryCacheType.Goods, expression, "seccode asc");
                if (rows.Length > 0)
                {
                    AddRelatePricToCollection("关联黄金期货", expression, RelevanceExpressType.Express);
                }
            }

            // For example, "05,07" becomes "5,07" above. The split gives "5" and "07", and the
            // loop turns "07" into "7". Both are allowed, which builds " Sort2='5' Or Sort2='7'
            // Or".
            string[] codes = relateCode.Split(new char[] { ',' });
            string sortOrSortArray = "";
            string onecode = "";
            foreach (var code in codes)
            {
                if (!String.IsNullOrEmpty(code))
                {
                    onecode = code;
                    if (onecode.StartsWith("0"))
                    {
                        onecode = onecode.Remove(0, 1);
                    }

                    // Codes outside this comma-wrapped list, such as 18 and 20 which are handled
                    // above, are left out of the futures filter.
                    if (",1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,19,21,".Contains(("," + onecode + ",")))
                    {
                        sortOrSortArray = sortOrSortArray + " Sort2='" + onecode + "' Or";
                    }
                }
            }

            // An empty accumulator means no code passed the filter, so no entry is added.
            if (sortOrSortArray.Length > 2)
            {
                // This cuts the trailing "Or", leaving " Sort2='5' Or Sort2='7' ", which is
                // bracketed so the sort condition holds for every Sort2 term.
                sortOrSortArray = sortOrSortArray.Substring(0, sortOrSortArray.Length - 2);
                expression = "(" + sortOrSortArray + ") And ( Sort='21' Or Sort='22' Or Sort='24' ) ";
                rows = Caches.Select(MemoryCacheType.Goods, expression, "seccode asc");
                if (rows.Length > 0)
                {
                    AddRelatePricToCollection("关联商品期货", expression, RelevanceExpressType.Express);
                }
            }

        }

        /// <summary>
        /// Lists sort-7 warrants that reference this goods' code.
        /// </summary>
        private static void AddRelatedQZ(QuoteGoods goods)
        {
            if (string.IsNullOrEmpty(goods.GoodsCode))
            {
                return;
            }
            string expression = "RelateCode='" + goods.GoodsCode + "' And (Sort='7')";
            DataRow[] rows = Caches.Select(MemoryCacheType.Goods, expression, "seccode asc");
            if (rows.Length > 0)
            {
                AddRelatePricToCollection("关联衍生证", expression, RelevanceExpressType.Express);
            }

        }

        /// <summary>
        /// Lists sorts 18 and 19 that reference this goods' code.
        /// </summary>
        private static void AddRelatedNXZ(QuoteGoods goods)
        {
            if (string.IsNullOrEmpty(goods.GoodsCode))
            {
                return;
            }
            string expression = "RelateCode='" + goods.GoodsCode + "' And ( Sort='18' Or Sort='19' )";
            DataRow[] rows = Caches.Select(MemoryCacheType.Goods, expression, "seccode asc");
            if (rows.Length > 0)
            {
                AddRelatePricToCollection("关联牛熊证", expression, RelevanceExpressType.Express);
            }

        }

        /// <summary>
        /// This checks the index-component cache rather than the goods cache. When the goods
        /// appears as a component, the entry it adds has an empty expression and the IndexCode
        /// type.
        /// </summary>
        private static void AddRelatedIndex(QuoteGoods goods)
        {
            string expression = "Exchange='" + goods.ExchangeCode + "' And GoodsCode='" + goods.GoodsCode + "'";
            DataRow[] rows = Caches.Select(MemoryCacheType.IndexComponent, expression, "GoodsCode asc");
            if (rows.Length > 0)
            {
                AddRelatePricToCollection("关联指数", string.Empty, RelevanceExpressType.IndexCode);
            }
        }
    }
}
