/*
 * Acts as a shared static registry for quote data. It maps external column names to property
 * names, keeps the category dictionaries, the visible goods, the custom plates, the static index
 * list and the nominal-quote settings, and turns rows of the in-memory Goods cache into QuoteGoods
 * objects. Each lookup reuses a matching object from VisibleGoods when there is one. Otherwise it
 * reads a Goods cache row, applies default values, fills the grid config through
 * GroupConfigManager, and then adds extension data from the StockAddition or WarrantsAddition
 * cache. Categories come from the filter text: Sort values are matched against the heads of
 * Default, and Exchange values go through group configs. Until Default is populated, every sort
 * resolves to the fallback "3".
 */
using System;
using System.Collections.Generic;
using Zalrilia.Diagnostics;
using Zalrilia.Apis.Data;
using System.Data;

namespace Zalrilia.Apis.CommonControl
{
    /// <summary>
    /// 报价类别管理
    /// </summary>
    public static class QuoteCategoryManager
    {
        /// <summary>
        /// 默认自定义板块代码
        /// </summary>
        public const string DefaultCustomPlateCode = "ZXG";

        /// <summary>
        /// Keys are source column names and values are property names; MapField reads it. The
        /// dictionary uses FormatHelper.StringEqualityComparer, so how keys are matched depends on
        /// that comparer. The static constructor fills it before any member of the class can be
        /// used.
        /// </summary>
        private static readonly Dictionary<string, string> fieldMap = new Dictionary<string, string>(FormatHelper.StringEqualityComparer);
        /// <summary>
        /// Returns the same mutable instance, not a copy, so an entry a caller adds changes what
        /// MapField returns for everyone.
        /// </summary>
        public static Dictionary<string, string> FieldMap
        {
            get { return fieldMap; }
        }

        /// <summary>
        /// Shared by every caller. Assigning through the setter swaps the instance for the whole
        /// process rather than changing the old dictionary.
        /// </summary>
        static QuoteCategoryDictionary m_CurrentList = new QuoteCategoryDictionary();
        /// <summary>
        /// 当前报价列表
        /// </summary>
        public static QuoteCategoryDictionary CurrentSource
        {
            // Nothing in this class reads it; it only stores it for other code.
            get { return m_CurrentList; }
            set { m_CurrentList = value; }
        }

        /// <summary>
        /// This is the dictionary whose keys GetSortCategory scans to turn a sort code into a
        /// category number. It has no setter, so it can only be filled in place.
        /// </summary>
        static QuoteCategoryDictionary m_List = new QuoteCategoryDictionary();
        /// <summary>
        /// 默认报价列表
        /// </summary>
        public static QuoteCategoryDictionary Default
        {
            // Exposes the live instance. Adding or removing heads here directly changes how
            // GetCategory classifies filters.
            get { return m_List; }
        }

        /// <summary>
        /// 是否标名报价开关
        /// </summary>
        private static bool hasNominalQuote;
        /// <summary>
        /// A plain static flag. This class only stores it and takes no action based on it; the same
        /// holds for the nominal exchange code, abbreviation and filter expression below.
        /// </summary>
        public static bool HasNominalQuote
        {
            get { return QuoteCategoryManager.hasNominalQuote; }
            set { QuoteCategoryManager.hasNominalQuote = value; }
        }
        /// <summary>
        /// 标名交易所代码
        /// </summary>
        private static string nominalExchangeCode;
        /// <summary>
        /// 标名交易所代码
        /// </summary>
        public static string NominalExchangeCode
        {
            get { return QuoteCategoryManager.nominalExchangeCode; }
            set { QuoteCategoryManager.nominalExchangeCode = value; }
        }

        /// <summary>
        /// 标名交易所简称
        /// </summary>
        private static string nominalExchangeAbbr;

        /// <summary>
        /// 标名交易所简称
        /// </summary>
        public static string NominalExchangeAbbr
        {
            get { return QuoteCategoryManager.nominalExchangeAbbr; }
            set { QuoteCategoryManager.nominalExchangeAbbr = value; }
        }

        /// <summary>
        /// 标名报价可选的交易所范围的过滤表达式
        /// </summary>
        private static string nominalQuoteFilterExpression;
        /// <summary>
        /// 标名报价过滤表达式
        /// </summary>
        public static string NominalQuoteFilterExpression
        {
            get { return QuoteCategoryManager.nominalQuoteFilterExpression; }
            set { QuoteCategoryManager.nominalQuoteFilterExpression = value; }
        }



        #region 静态构造器
        /// <summary>
        /// 静态构造器
        /// </summary>
        static QuoteCategoryManager()
        {
            // Dictionary.Add throws on a duplicate key, so each source name may appear only once
            // in this list; a repeated key would make the type initializer fail and the class
            // unusable. As an example, MapField("Pr") returns "Last" and MapField("Chg") returns
            // "Change".
            fieldMap.Add(@"Exchange", "ExchangeCode");
            fieldMap.Add(@"SName", "Name");
            fieldMap.Add(@"Sector1", "SectorCode");
            fieldMap.Add(@"ChgRt", "ChangeRate");
            fieldMap.Add(@"Pr", "Last");
            fieldMap.Add(@"Chg", "Change");
            fieldMap.Add(@"TVolume", "TotalVolume");
            fieldMap.Add(@"OverturnRt", "TurnoverRate");
            fieldMap.Add(@"OpenPr", "Open");
            fieldMap.Add(@"ClosePrLast", "Preclose");
            fieldMap.Add(@"HighPr", "High");
            fieldMap.Add(@"LowPr", "Low");
            fieldMap.Add(@"TrdSum", "TotalTurnover");
            fieldMap.Add(@"APr", "Average");
            fieldMap.Add(@"Insite", "InsideVolume");
            fieldMap.Add(@"outsite", "OutsideVolume");
            fieldMap.Add(@"ORatio", "CommissionedRatio");
            fieldMap.Add(@"Ospread", "CommissionedPoor");
            fieldMap.Add(@"Vratio", "VolumeRatio");
            fieldMap.Add(@"Buy", "Bid");
            fieldMap.Add(@"Sell", "Ask");
            fieldMap.Add(@"LShares", "NegotiableShares");
            fieldMap.Add(@"TShares", "TotalShares");
            fieldMap.Add(@"LMktVal", "NegotiableMarketValue");
            fieldMap.Add(@"MktVal", "TotalMarketValue");
            fieldMap.Add(@"EPSBasic", "Eps");
            fieldMap.Add(@"BoardLot", "LotSize");
            fieldMap.Add(@"Currency", "PriceCurrency");
            fieldMap.Add(@"expirydate", "MaturityDate");
            fieldMap.Add(@"Strike", "ExercisePrice");
            fieldMap.Add(@"Leverage", "LeverageRate");
            fieldMap.Add(@"PremRt", "PremiumRate");
            fieldMap.Add(@"RealLR", "RealLeverageRate");
            fieldMap.Add(@"ImplVlt", "ImpliedVolatility");
            fieldMap.Add(@"MktTot", "OutRate");
            fieldMap.Add(@"EntRatio", "EntitlementRatio");
            fieldMap.Add(@"MoneyRt", "EquivalenceRatio");
            fieldMap.Add(@"CallPrice", "CallPrice");
            fieldMap.Add(@"ToCallPrice", "ToCallPrice");
            fieldMap.Add(@"Wrtlistingdate", "ListingDate");
            fieldMap.Add(@"lasttdate", "LastTradeDate");
            fieldMap.Add(@"Tot", "TotalQuantity");
            fieldMap.Add(@"WrtSort", "WarrantsType");
            fieldMap.Add(@"Class", "CbbcType");
            fieldMap.Add(@"Settle", "Settle");
            fieldMap.Add(@"YClear", "Presettle");
            fieldMap.Add(@"position", "OpenInterest");
            fieldMap.Add(@"Addp", "InterestIncremental");
            fieldMap.Add(@"WtUnit", "PriceUnit");
        }
        #endregion

        /// <summary>
        /// A first-look pool for FindGoods, SelectStaticIndex and SelectGoods. They scan it
        /// linearly with Equals against an exchange-and-code key and return the stored instance, so
        /// a caller gets the same object that is already on display. When it is null or empty, the
        /// scan is skipped and objects are built from the cache.
        /// </summary>
        static System.Collections.ObjectModel.ReadOnlyCollection<QuoteGoods> m_VisibleReadOnly;
        /// <summary>
        /// 可见商品
        /// </summary>
        public static System.Collections.ObjectModel.ReadOnlyCollection<QuoteGoods> VisibleGoods
        {
            get { return QuoteCategoryManager.m_VisibleReadOnly; }
            set { QuoteCategoryManager.m_VisibleReadOnly = value; }
        }

        /// <summary>
        /// SelectCustomPlateGoods reads this collection. While it is null, every plate lookup
        /// returns an empty array.
        /// </summary>
        static Zalrilia.Apis.Data.PlateCollection customPlate;
        public static Zalrilia.Apis.Data.PlateCollection CustomPlate
        {
            get { return QuoteCategoryManager.customPlate; }
            set { QuoteCategoryManager.customPlate = value; }
        }

        static Zalrilia.Apis.Data.StaticIndexCollection staticIndex;
        public static Zalrilia.Apis.Data.StaticIndexCollection StaticIndex
        {
            get { return QuoteCategoryManager.staticIndex; }
            set
            {
                // The value is stored before the event is raised, so handlers already see the new
                // collection.
                QuoteCategoryManager.staticIndex = value;
                // The event fires on every assignment, including null or the same instance, and
                // the sender is always null because the class is static.
                if (StaticIndexChanged != null)
                    StaticIndexChanged(null, EventArgs.Empty);
            }
        }
        /// <summary>
        /// A static event: subscribers stay referenced by the class until they unsubscribe.
        /// </summary>
        public static event EventHandler StaticIndexChanged;

        #region Function
        /// <summary> 
        /// 获取符合查询条件的商品数据集
        /// </summary>
        public static DataRow[] GetGoodsByQuery(string expression)
        {
            // Passes the expression straight to the cache helper; ForeachGoodRow makes the same
            // call with an exchange code.
            return Caches.GetDataTableByCacheType(MemoryCacheType.Goods, expression);
        }

        /// <summary>
        /// 查找商品
        /// </summary>
        public static QuoteGoods FindGoods(string exchangeCode, string goodsCode)
        {
            DataRow row;
            // The visible pool is checked first, so goods already on display are returned as that
            // instance, without a cache read or config fill.
            if (m_VisibleReadOnly != null && m_VisibleReadOnly.Count > 0)
            {
                Goods goodsKey = new Goods(exchangeCode, goodsCode);
                foreach (QuoteGoods goods in m_VisibleReadOnly)
                {
                    if (goods.Equals(goodsKey))
                        return goods;
                }
            }
            // Fallback path: the object is built from the Goods cache row for this exchange and
            // code.
            row = Caches.Find(MemoryCacheType.Goods, exchangeCode, goodsCode);
            if (row != null)
            {
                int sort = 0;
                // When TryParse fails it sets sort to 0, so unreadable Sort text becomes GoodsType
                // 0.
                int.TryParse(row["Sort"].ToString(), out sort);
                GoodsType type = (GoodsType)sort;
                // Category comes from this single sort value through GetSortCategory. For example,
                // Sort "4" picks the first Default head whose Sorts list contains 4, and the
                // result is "3" when no head matches.
                QuoteCategory category = GetCategory(new string[] { String.Empty + (int)type });
                QuoteGoods goods = new QuoteGoods(exchangeCode, goodsCode, category);
                goods.MarketCode = row["MarketCode"].ToString();
                goods.Name = row["Name"].ToString();
                goods.Area = row["Area"].ToString();
                // The initial 1 is overwritten by TryParse, which writes 0 on failure; the real
                // fallback is the <= 0 check. So "" becomes 0 and then 1, "-5" becomes 1, and
                // "100" stays 100.
                int lotSize = 1;
                int.TryParse(row["LotSize"].ToString(), out lotSize);
                goods.LotSize = lotSize <= 0 ? 1 : lotSize;
                goods.PriceCurrency = row["Currency"].ToString();
                goods.PriceUnit = row["PriceUnit"].ToString();
                goods.Sort = (GoodsType)sort;
                // The sort variable is reused for Sort2 after Sort has been assigned; text that
                // fails to parse gives Sort2 = 0.
                int.TryParse(row["Sort2"].ToString(), out sort);
                goods.Sort2 = sort;
                // TryParse zeroes the out value on failure, so the default of 0.1 has to be
                // restored explicitly, as it is here.
                double MinimumFluctuation = 0.1;
                if (!double.TryParse(row["MiniFluct"].ToString(), out MinimumFluctuation))
                    MinimumFluctuation = 0.1;
                goods.MinimumFluctuation = (decimal)MinimumFluctuation;
                // On failure the decimal place count is set back to 2 the same way.
                int DecimalPlace = 2;
                if (!int.TryParse(row["DecimalPlace"].ToString(), out DecimalPlace))
                    DecimalPlace = 2;
                goods.DecimalPlaces = DecimalPlace;
                goods.SectorCode = row["SectorCode"].ToString();
                goods.OfficialSector = row["OfficialSector"].ToString();
                goods.CompanyCode = String.Empty + row["CompanyCode"];
                goods.RelevanceCode = String.Empty + row["RelateCode"];
                // DecimalPlace is reused here as a day count. ListingDate in the Goods row is a
                // number of days after the reference date. A value of 0, or text that won't parse,
                // gives the reference date itself; 365 gives exactly one year later, because the
                // reference year is not a leap year.
                DecimalPlace = 0;
                DateTime refDate = new DateTime(1900, 1, 1);
                if (!int.TryParse(String.Empty + row["ListingDate"], out DecimalPlace))
                    DecimalPlace = 0;
                goods.ListingDate = refDate.AddDays(DecimalPlace);

                #region 获取报价网格配置
                // Grid config is applied after the base fields are set and before the extension
                // data is filled.
                GroupConfigManager.FillConfig(goods);
                #endregion 报价网格配置

                // This can overwrite ListingDate and other fields for warrant and stock
                // categories; see FillExtentData.
                FillExtentData(goods);

                return goods;
            }
            // Returns null only when the goods is in neither the visible pool nor the Goods cache.
            return null;
        }

        /// <summary>
        /// 扩展属性数据填充
        /// </summary>
        public static void FillExtentData(QuoteGoods goodsIn)
        {
            // Only Stock and FutureStockIndex, which read StockAddition, and Cbbc and Warrants,
            // which read WarrantsAddition, get extra data. Every other category, and any goods
            // with no addition row, keeps its properties unchanged. The result depends on the
            // Category chosen earlier, so a wrong category skips this data.
            switch (goodsIn.Category)
            {
                case QuoteCategory.Stock:
                case QuoteCategory.FutureStockIndex:
                    {
                        DataRow row = Caches.Find(MemoryCacheType.StockAddition, goodsIn.ExchangeCode, goodsIn.GoodsCode);
                        if (row != null)
                        {
                            decimal decimalValue = new Decimal(0);
                            // Each numeric column follows the same pattern: text that fails to
                            // parse, including the empty string that DBNull.ToString gives,
                            // becomes 0.
                            if (!Decimal.TryParse(row["Eps"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.Eps = decimalValue;

                            if (!Decimal.TryParse(row["YearEps"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.YearEps = decimalValue;

                            long longValue = 0;
                            // Share counts are parsed as Int64; text that won't parse or is out of
                            // range becomes 0.
                            if (!Int64.TryParse(row["NegotiableShares"].ToString(), out longValue))
                                longValue = 0;
                            goodsIn.NegotiableShares = longValue;

                            if (!Int64.TryParse(row["TotalShares"].ToString(), out longValue))
                                longValue = 0;
                            goodsIn.TotalShares = longValue;

                            if (!Decimal.TryParse(row["Naps"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.Naps = decimalValue;

                            if (!Decimal.TryParse(row["Naps1"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.Naps1 = decimalValue;

                            if (!Decimal.TryParse(row["NetProfit"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.NetProfit = decimalValue;

                            if (!Decimal.TryParse(row["NetAssets"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.NetAssets = decimalValue;
                            // Unlike the other columns, this one is unboxed directly rather than
                            // parsed. The stored object must be boxed as the enum or its
                            // underlying integer type, and a DBNull here throws
                            // InvalidCastException.
                            goodsIn.FinancialState = ((Zalrilia.Apis.Data.FinancialState)row["FinancialState"]);

                            if (!Decimal.TryParse(row["OperatingIncome"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.OperatingIncome = decimalValue;

                            if (!Decimal.TryParse(row["NetOperatingIncome"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.NetOperatingIncome = decimalValue;

                            if (!Decimal.TryParse(row["OperatingProfitRatio"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.OperatingProfitRatio = decimalValue;

                            if (!Decimal.TryParse(row["AssetLiabilityRatio"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.AssetsLiabilityRatio = decimalValue;

                            if (!Decimal.TryParse(row["CapitalAdequacyRatio"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.CapitalAdequacyRatio = decimalValue;

                            if (!Decimal.TryParse(row["Roe"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.Roe = decimalValue;

                            if (!Decimal.TryParse(row["Cps"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.Cps = decimalValue;

                            if (!Decimal.TryParse(row["Ups"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.Ups = decimalValue;

                            if (!Decimal.TryParse(row["Cenps"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.Cenps = decimalValue;

                            if (!Decimal.TryParse(row["NetProfitRate"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.NetProfitRate = decimalValue;

                            if (!Decimal.TryParse(row["NetProfitGrowthRate"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.NetProfitGrowthRate = decimalValue;

                            if (!Decimal.TryParse(row["CashFlowPerShare"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.CashFlowPerShare = decimalValue;

                            if (!Decimal.TryParse(row["FreeCashFlow"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.FreeCashFlow = decimalValue;

                            if (!Decimal.TryParse(row["LastDps"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.LastDps = decimalValue;

                            if (!Decimal.TryParse(row["DividendPerShare1"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.DividendPerShare1 = decimalValue;

                            if (!Decimal.TryParse(row["DividendPerShare"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.DividendPerShare = decimalValue;

                            if (!Decimal.TryParse(row["DividendRatio"].ToString(), out decimalValue))
                                decimalValue = new Decimal(0);
                            goodsIn.DividendRatio = decimalValue;

                            // Concatenating with String.Empty turns a null value into "" instead
                            // of throwing.
                            goodsIn.ReportCurrency = String.Empty + row["ReportCurrency"];
                            // FinancialTitle takes the raw text of the EndDate column.
                            goodsIn.FinancialTitle = String.Empty + row["EndDate"];
                        }
                    }
                    break;
                case QuoteCategory.Cbbc:
                case QuoteCategory.Warrants:
                    {

                        // Warrant and callable bull/bear data comes from a separate cache keyed
                        // the same way as the Goods cache.
                        DataRow row = Caches.Find(MemoryCacheType.WarrantsAddition, goodsIn.ExchangeCode, goodsIn.GoodsCode);
                        if (row != null)
                        {
                            int wrtSort = 0;
                            if (!Int32.TryParse(row["WarrantsSort"].ToString(), out wrtSort))
                                wrtSort = 0;
                            goodsIn.WarrantsType = ((Zalrilia.Apis.Data.WarrantsType)wrtSort);
                            char charCode = '\0';
                            // char.TryParse succeeds only for a string of exactly one character;
                            // anything else gives '\0'. The character code itself is cast to the
                            // enum, so "C" becomes enum value 67.
                            if (!char.TryParse(row["Direction"].ToString(), out charCode))
                                charCode = '\0';
                            goodsIn.Direction = ((Zalrilia.Apis.Data.WarrantsDirection)charCode);
                            wrtSort = 0;
                            if (!Int32.TryParse(row["Nature"].ToString(), out wrtSort))
                                wrtSort = 0;
                            goodsIn.Nature = ((Zalrilia.Apis.Data.WarrantsNature)wrtSort);
                            charCode = '\0';
                            if (!char.TryParse(row["Cbbc"].ToString(), out charCode))
                                charCode = '\0';
                            goodsIn.CbbcType = ((Zalrilia.Apis.Data.CbbcType)charCode);
                            DateTime dteValue = DateTime.MinValue;
                            // ListingDate is replaced only when the helper parses a date.
                            // Otherwise the day-count date set in FindGoods or SelectGoods stays.
                            if (DateTimeHelper.TryParse(row["ListingDate"], out dteValue))
                                goodsIn.ListingDate = dteValue;
                            DateTime MaturityDate = DateTime.MinValue;
                            if (DateTimeHelper.TryParse(row["MaturityDate"], out MaturityDate))
                                goodsIn.MaturityDate = MaturityDate;
                            // ToString on a DBNull column yields "", so a missing issuer gives an
                            // empty string rather than null.
                            goodsIn.Issuer = row["Issuer"].ToString();
                            goodsIn.IssuerName = row["IssuerName"].ToString();
                        }
                        break;
                    }
            }
        }


        /// <summary>
        /// 选择默认自定义板块商品集
        /// </summary>
        public static DataRow[] SelectDefaultCustomPlateGoods()
        {
            // Same as SelectCustomPlateGoods with the fixed code DefaultCustomPlateCode.
            return SelectCustomPlateGoods(DefaultCustomPlateCode);
        }

        /// <summary>
        /// 选择自定义板块商品集
        /// </summary>
        public static DataRow[] SelectCustomPlateGoods(string plateCode)
        {
            // Always returns an array, which is empty when there are no plates or the code is
            // missing. Rows follow the order of plate.GoodsList, and plate members with no Goods
            // cache row are skipped without notice.
            List<DataRow> rows = new List<DataRow>();
            if (CustomPlate != null && CustomPlate.Contains(plateCode))
            {
                Plate plate = CustomPlate[plateCode];
                if (plate != null)
                {
                    foreach (Goods plateGoods in plate.GoodsList)
                    {
                        DataRow row = Caches.Find(MemoryCacheType.Goods, plateGoods.ExchangeCode, plateGoods.GoodsCode);
                        if (row != null)
                        {
                            rows.Add(row);
                        }
                    }
                }
            }
            return rows.ToArray();
        }

        /// <summary>
        /// 选择静态指标商品集
        /// </summary>
        public static GoodsKeyedCollection SelectStaticIndex()
        {
            // The result collection is created with the Null category whatever the index entries
            // are.
            QuoteCategory category = QuoteCategory.Null;

            GoodsKeyedCollection goodsList = new GoodsKeyedCollection(category);
            if (StaticIndex != null)
            {
                // Each static index entry is matched against the visible pool with Equals. Only
                // entries not found there go through FindGoods, and entries that FindGoods also
                // cannot resolve are dropped.
                foreach (StaticIndex sIndex in StaticIndex)
                {
                    bool exists = false;
                    if (m_VisibleReadOnly != null && m_VisibleReadOnly.Count > 0)
                    {
                        foreach (QuoteGoods goods in m_VisibleReadOnly)
                        {
                            if (goods.Equals(sIndex))
                            {
                                goodsList.Add(goods);
                                exists = true;
                                break;
                            }
                        }
                    }
                    if (!exists)
                    {
                        // FindGoods scans the visible pool again before it reads the cache, so for
                        // entries missed above this is effectively a cache build.
                        QuoteGoods subGoods = FindGoods(sIndex.ExchangeCode, sIndex.GoodsCode);
                        if (subGoods != null)
                            goodsList.Add(subGoods);
                    }
                }
            }
            return goodsList;
        }

        /// <summary>
        /// 选择指数成分商品集
        /// </summary>
        public static DataRow[] SelectIndexComponentRow(QuoteGoods goodsMain)
        {
            // Step one: fetch the IndexComponent rows whose own exchange and code match this
            // goods. Each such row names an index in its IndexCode column.
            string expression = @"(Exchange='" + goodsMain.ExchangeCode + @"' And GoodsCode='" + goodsMain.GoodsCode + @"') ";

            DataRow[] rows = Caches.Select(MemoryCacheType.IndexComponent, expression, "GoodsCode asc");

            // Step two builds one OR filter over the Goods table: the goods itself plus each found
            // IndexCode limited to Sort 8 or 13. With components I1 and I2 it reads "(Exchange='X'
            // And SecCode='A') Or (SecCode='I1' And ( Sort='8' Or Sort='13')) Or (SecCode='I2'
            // ...) Or" before trimming.
            expression = @"(Exchange='" + goodsMain.ExchangeCode + @"' And SecCode='" + goodsMain.GoodsCode + @"') Or";

            foreach (DataRow row in rows)
            {
                expression += @" (SecCode='" + row["IndexCode"] + @"' And ( Sort='8' Or Sort='13')) Or";
            }
            // The expression always starts non-empty, so this always runs. It removes the final
            // two characters, the dangling "Or", and leaves a trailing space that the filter
            // ignores.
            if (expression.Length > 0)
            {
                expression = expression.Substring(0, expression.Length - 2);
            }
            // This queries the Goods DataTable directly rather than through Caches.Select, and
            // sorts the matches by SecCode in ascending order.
            rows = Caches.MemoryData[MemoryCacheType.Goods].Select(expression, "SecCode ASC");
            return rows;
        }



        /// <summary>
        /// 选择交易所商品集
        /// </summary>
        public static DataRow[] SelectGoodsExchangeRow(GoodsBase goods)
        {
            // Null goods throws; otherwise all rows of that exchange come back ordered by exchange
            // and then code.
            if (goods == null)
            {
                throw new ArgumentNullException("goods");
            }
            return Caches.Select(MemoryCacheType.Goods, @"Exchange='" + goods.ExchangeCode + @"'", "Exchange asc, SecCode asc");
        }

        /// <summary>
        /// 选择商品类型的商品集
        /// </summary>
        public static DataRow[] SelectGoodsSortRow(Goods goods)
        {
            if (goods == null)
            {
                throw new ArgumentNullException("goods");
            }
            // The Sort enum is written as its integer value, so the filter compares against the
            // numeric text in the Sort column.
            return Caches.Select(MemoryCacheType.Goods, @"Exchange='" + goods.ExchangeCode + @"' And Sort='" + (int)goods.Sort + @"'", "Exchange asc, SecCode asc");
        }

        /// <summary>
        /// 查询符合表达式的可能的商品行集合
        /// </summary>
        /// <param name="needsorted">是否需要排序</param>
        public static DataRow[] SelectGoodsRow(string expression, bool needsorted)
        {
            DataRow[] rows = null;
            // Any expression containing the text "IndexCode" is run against the IndexComponent
            // table instead of Goods. Each component row is then resolved to its Goods row.
            if (expression.Contains("IndexCode"))
            {
                DataRow[] symbolRows = Caches.Select(MemoryCacheType.IndexComponent, expression, (needsorted == true) ? "Exchange,GoodsCode asc" : null);
                List<DataRow> goodsRows = new List<DataRow>();
                DataRow row = null;
                foreach (DataRow symbolRow in symbolRows)
                {
                    // Rows.Find looks up the Goods table's primary key with (Exchange, GoodsCode)
                    // in that order, so the table needs a two-column key in that order. Components
                    // with no Goods row are left out.
                    row = Caches.MemoryData[MemoryCacheType.Goods].Rows.Find(new object[] { symbolRow["Exchange"], symbolRow["GoodsCode"] });
                    if (row != null)
                    {
                        goodsRows.Add(row);
                    }
                }
                // In this branch, sorting applies to the component rows, so the output order
                // follows them rather than the Goods columns.
                rows = goodsRows.ToArray();
            }
            else
            {
                // When needsorted is false, a null sort is passed and the cache decides the order.
                rows = Caches.Select(MemoryCacheType.Goods, expression, (needsorted == true) ? "Exchange asc, SecCode asc" : null);
            }
            return rows;
        }

        /// <summary>
        /// 枚举交易所下所有商品
        /// </summary>
        public static DataRow[] ForeachGoodRow(string exchangecode)
        {
            return Caches.GetDataTableByCacheType(MemoryCacheType.Goods, exchangecode);
        }

        /// <summary>
        /// 选择商品集
        /// </summary>
        public static GoodsKeyedCollection SelectGoods(string expression)
        {
            // Every QuoteGoods built here gets one shared category, unlike FindGoods, which
            // derives a category from each row's own Sort.
            QuoteCategory category = QuoteCategory.Null;
            DataRow[] rows;
            if (expression.Contains("IndexCode"))
            {
                DataRow[] symbolRows = Caches.Select(MemoryCacheType.IndexComponent, expression, "GoodsCode asc");
                List<DataRow> goodsRows = new List<DataRow>();
                DataRow row = null;
                foreach (DataRow symbolRow in symbolRows)
                {
                    row = Caches.MemoryData[MemoryCacheType.Goods].Rows.Find(new object[] { symbolRow["Exchange"], symbolRow["GoodsCode"] });
                    if (row != null)
                    {
                        goodsRows.Add(row);
                        // The category is overwritten for each resolved row, so the last resolved
                        // component's Sort decides. If nothing resolves, it stays Null.
                        category = GetCategory(new string[] { row["Sort"].ToString() });
                    }
                }
                rows = goodsRows.ToArray();
            }
            else
            {
                // For ordinary filters, the category is inferred from the Sort or Exchange
                // conditions in the expression text.
                category = GetCategory(expression);
                rows = Caches.Select(MemoryCacheType.Goods, expression, "SecCode asc");
            }


            GoodsKeyedCollection goodsList = new GoodsKeyedCollection(category);
            // If no rows match, an empty collection with the chosen category is returned.
            if (rows.Length > 0)
            {
                foreach (DataRow row in rows)
                {
                    string exchangeCode = row["Exchange"].ToString();
                    string goodsCode = row["SecCode"].ToString();
                    bool exists = false;
                    if (m_VisibleReadOnly != null && m_VisibleReadOnly.Count > 0)
                    {
                        Goods goodsKey = new Goods(exchangeCode, goodsCode);
                        foreach (QuoteGoods goods in m_VisibleReadOnly)
                        {
                            if (goods.Equals(goodsKey))
                            {
                                // The Contains check stops the same visible instance from being
                                // added twice when the rows repeat a goods.
                                if (!goodsList.Contains(goods))
                                {
                                    goodsList.Add(goods);
                                }
                                exists = true;
                                break;
                            }
                        }
                    }
                    if (!exists)
                    {
                        // From here on the object is built with the same defaults as FindGoods:
                        // lot size at least 1, tick 0.1, two decimal places, and a listing date
                        // counted in days from the reference date.
                        int sort = 0;
                        int.TryParse(row["Sort"].ToString(), out sort);
                        QuoteGoods goods = new QuoteGoods(exchangeCode, goodsCode, category);
                        goods.MarketCode = row["MarketCode"].ToString();
                        goods.Name = row["Name"].ToString();
                        goods.Area = row["Area"].ToString();
                        int lotSize = 1;
                        int.TryParse(row["LotSize"].ToString(), out lotSize);
                        goods.LotSize = lotSize <= 0 ? 1 : lotSize;
                        goods.PriceCurrency = row["Currency"].ToString();
                        goods.PriceUnit = row["PriceUnit"].ToString();
                        goods.Sort = (GoodsType)sort;
                        int.TryParse(row["Sort2"].ToString(), out sort);
                        goods.Sort2 = sort;
                        double MinimumFluctuation = 0.1;
                        if (!double.TryParse(row["MiniFluct"].ToString(), out MinimumFluctuation))
                            MinimumFluctuation = 0.1;
                        goods.MinimumFluctuation = (decimal)MinimumFluctuation;
                        int DecimalPlace = 2;
                        if (!int.TryParse(row["DecimalPlace"].ToString(), out DecimalPlace))
                            DecimalPlace = 2;
                        goods.DecimalPlaces = DecimalPlace;
                        goods.SectorCode = row["SectorCode"].ToString();
                        goods.OfficialSector = row["OfficialSector"].ToString();
                        goods.CompanyCode = String.Empty + row["CompanyCode"];
                        goods.RelevanceCode = String.Empty + row["RelateCode"];
                        DecimalPlace = 0;
                        DateTime refDate = new DateTime(1900, 1, 1);
                        if (!int.TryParse(String.Empty + row["ListingDate"], out DecimalPlace))
                            DecimalPlace = 0;
                        goods.ListingDate = refDate.AddDays(DecimalPlace);

                        // Config is filled before the object is added; extension data is filled
                        // after, on the same instance already in the collection.
                        GroupConfigManager.FillConfig(goods);
                        if (!goodsList.Contains(goods))
                            goodsList.Add(goods);
                        FillExtentData(goods);
                    }
                }
            }
            return goodsList;
        }


        /// <summary>
        /// 根据子集配置确定报价类型
        /// </summary>
        private static QuoteCategory GetCategory(string[] sorts)
        {
            // With several sort codes, each one is mapped to a category number and duplicates are
            // dropped. If they all map to one category, that number is returned; if they map to
            // two, the known pairs below decide. For example, two sorts mapping to "7" and "14"
            // give ",7,14,", which becomes "7,14" and then FutureOption.
            if (sorts.Length > 1)
            {
                #region 合并所有可能的商品类型判断
                string categoryList = ",";
                for (int i = 0; i < sorts.Length; i++)
                {
                    string category = GetSortCategory(sorts[i]);
                    if (!categoryList.Contains("," + category + ","))
                    {
                        categoryList += category + @",";
                    }
                }
                if (categoryList.Length > 1)
                {
                    // This strips the leading and trailing commas, so ",7,14," becomes "7,14".
                    // With two or more sorts, categoryList always holds at least one value here.
                    categoryList = categoryList.Substring(1, categoryList.Length - 2);
                }
                #endregion

                string[] categories = categoryList.Split(',');
                // The pair checks require exactly two distinct categories, so their order here
                // doesn't change the result. Three or more distinct categories fall through to
                // Basic.
                if (categories.Length > 1)
                {

                    // 所有的选项为期货和期货期权返回期货期权混合分类
                    if (JudgeStringElememt(categories, "7", "14"))
                    {
                        return QuoteCategory.FutureOption;
                    }

                    // 所有的选项为牛熊证和权证牛熊返回权证牛熊混合分类
                    if (JudgeStringElememt(categories, "12", "13"))
                    {
                        return QuoteCategory.WarrantsCbbc;
                    }

                    // 所有的选项为权证和权证牛熊返回权证分类
                    if (JudgeStringElememt(categories, "10", "12"))
                    {
                        return QuoteCategory.Warrants;
                    }
                    // 所有的选项为股票和指数返回股票类
                    if (JudgeStringElememt(categories, "4", "5"))
                    {
                        return QuoteCategory.Stock;
                    }
                    // 其他情况按抬头处理
                    return QuoteCategory.Basic;
                }
                else
                {
                    // GetSortCategory always returns integer text, so this conversion parses.
                    return (QuoteCategory)(Convert.ToInt32(categories[0]));
                }
            }
            else
            {
                // A single sort skips the merge. The array must not be empty; the string overload
                // always passes at least one element.
                return (QuoteCategory)(Convert.ToInt32(GetSortCategory(sorts[0])));
            }
        }

        /// <summary>
        /// 根据条件字符串获取报价商品类型
        /// </summary>
        /// <remarks>
        ///1.有商品类别条件时，按类别获取商品类型
        ///2.多个交易所时，按交易所组合判断
        ///3.只有一个交易所时，从配置中获取商品类型
        ///</remarks>
        private static QuoteCategory GetCategory(string filter)
        {
            // Sort conditions take priority. For example, "Sort='4' Or Sort='5'" gives "4,5", and
            // those two values decide the category regardless of any Exchange condition.
            string sorts = GetKeyValues("Sort", filter);
            if (sorts.Length > 0)
            {
                return GetCategory(sorts.Split(','));
            }

            string exchanges = GetKeyValues("Exchange", filter);
            // With no Exchange condition, exchanges is "", and Split returns one empty element, so
            // the single-exchange branch below runs with an empty code.
            string[] exchangeCodes = exchanges.Split(',');
            if (exchangeCodes.Length > 1)
            {
                // 多市场单商品
                if (JudgeStringElememt(exchangeCodes, "17", "18", "81"))
                {
                    return QuoteCategory.Stock;
                }
            }
            else
            {
                try
                {
                    // Any exception here, for example when no config matches the exchange or its
                    // QuoteCategory is not numeric, is caught and logged to the console, and Basic
                    // is returned.
                    return (QuoteCategory)Convert.ToInt32(GroupConfigManager.Configs.Find(exchanges).QuoteCategory);
                }
                catch (Exception exp)
                {
                    Console.WriteLine("取抬头类型:" + exp.Message + ";" + exp.StackTrace);
                    return QuoteCategory.Basic;
                }
            }
            return QuoteCategory.Stock;
        }

        /// <summary>
        /// 得到条件中指定key的值
        /// </summary>
        public static string GetKeyValues(string key, string filter)
        {
            // Spaces are removed first, so "Sort = '4'" matches, but values come back with their
            // internal spaces removed. The key is matched as a plain substring, so "Sort=" also
            // matches inside a longer name ending in it.
            filter = filter.Replace(" ", String.Empty);
            key += @"=";
            int idxofstart = -1;
            int idxofend = -1;
            string values = String.Empty;

            // For each occurrence of the key, the text between the next pair of single quotes is
            // read, even when other text comes between the key and the quote.
            idxofstart = filter.IndexOf(key);
            if (idxofstart >= 0)
            {
                idxofstart = filter.IndexOf(@"'", idxofstart);
            }
            while (idxofstart >= 0)
            {
                idxofend = filter.IndexOf(@"'", idxofstart + 1);
                if (idxofend > idxofstart)
                {
                    string value = filter.Substring(idxofstart + 1, idxofend - idxofstart - 1);
                    // Values are wrapped in commas for a whole-token duplicate check. For example,
                    // "Sort='4' Or Sort='5' Or Sort='4'" gives "4,5".
                    string valueList = @"," + values + @",";
                    if (!valueList.Contains(@"," + value + @","))
                    {
                        values += value + @",";
                    }
                }
                // The search for the next key resumes at the closing quote of the value just read.
                idxofstart = filter.IndexOf(key, idxofend);
                if (idxofstart < 0)
                {
                    break;
                }
                idxofstart = filter.IndexOf(@"'", idxofstart);
            }
            // Strips the trailing comma left by the last append, so "4," becomes "4". No match
            // returns "".
            if (values.Length > 1)
            {
                values = values.Substring(0, values.Length - 1);
            }
            return values;
        }

        /// <summary>
        /// 根据类型字符转换为交易所报价类型
        /// </summary>
        private static string GetSortCategory(string sortcode)
        {
            // The code and each head list are wrapped in commas so only whole tokens match: "1"
            // does not match inside ",12,".
            sortcode = @"," + sortcode + @",";
            foreach (QuoteCategoryHead head in m_List.Keys)
            {
                string headSorts = @"," + head.Sorts + ",";
                // Head Sorts may be written with full-width commas or spaces; both are normalized
                // before matching.
                string normalizedSorts = headSorts.Replace("，", @",").Replace(" ", String.Empty);
                // The first matching head in the dictionary's key enumeration order wins when
                // several heads list the same code.
                if (normalizedSorts.Contains(sortcode))
                {
                    return Convert.ToString((int)head.Type);
                }
            }
            // Any code not listed by a head maps to "3".
            return @"3";
        }

        /// <summary>
        /// 判断数组中数据元素（部分元素）是否与字符数组的对应元素匹配
        /// </summary>
        private static bool JudgeStringElememt(string[] arys, params string[] elements)
        {
            // Returns true when arys has the same length as elements and every entry of arys
            // equals one of elements. It does not check that each element occurs, so {"7","7"}
            // against ("7","14") also passes; callers pass de-duplicated arrays.
            if (arys.Length != elements.Length)
            {
                return false;
            }
            // Matched entries are blanked in a copy, so the caller's array stays whole for its next
            // check.
            arys = (string[])arys.Clone();

            for (int i = 0; i < arys.Length; i++)
            {
                for (int j = 0; j < elements.Length; j++)
                {
                    if (arys[i] == elements[j])
                    {
                        arys[i] = String.Empty;
                    }
                }
            }
            foreach (string s in arys)
            {
                if (!String.IsNullOrEmpty(s))
                {
                    return false;

                }
            }
            return true;
        }

        /// <summary>
        /// Returns the mapped name, or the input unchanged when it is not a key. For example, "Pr"
        /// gives "Last" and "Foo" gives "Foo". A null name makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public static string MapField(string fieldname)
        {
            if (fieldMap.ContainsKey(fieldname))
                return fieldMap[fieldname];
            else
                return fieldname;
        }
        #endregion functions
    }
}
