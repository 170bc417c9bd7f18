/*
 * Centralizes how quote grids look: shared fonts, a color scheme, and per-category column layouts
 * kept in the QuoteCategoryManager Default and CurrentSource dictionaries. Load(fileName) reads
 * the colors and each category's field list from an XML configuration; on any exception it falls
 * back to the parameterless Load, which builds a built-in color scheme and a category-0 layout.
 * CreateField turns the CurrentSource layout of a category into grid columns, reusing existing
 * ones and disposing the rest. CustomDrawCell and CustomDrawCellDefault take DevExpress cell-draw
 * event arguments and rewrite each cell's text through the public formatters, and CustomDrawCell
 * also colors the cell. The drawing and color helpers read m_Default directly, so DefaultColor or
 * one of the Load overloads must run before them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Xml;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Zalrilia.Apis.CommonControl.Quote;
using Zalrilia.Apis.CommonControl.Properties;
using Zalrilia.Apis.Data;
using Zalrilia.Diagnostics;
using System.Collections.ObjectModel;

namespace Zalrilia.Apis.CommonControl
{
    /// <summary>
    /// 行情源统一值定义
    /// </summary>
    public static class PriceSources
    {
        #region private for source

        /// <summary>
        /// Placeholder text for a missing value: a zero price or volume, a DateTime.MinValue time
        /// or date, goods with no trade time, or an amount when the previous close is zero.
        /// </summary>
        private const string ClosePriceString = "-";
        /// <summary>
        /// Base fonts are created once and shared through the getters below; ApplyFontStyle never
        /// changes them, it builds new Font objects from their family and size.
        /// </summary>
        private static Font priceTabFont = new Font("宋体", 9.75F, FontStyle.Regular);
        private static Font priceHeadFont = new Font("宋体", 9.75F, FontStyle.Regular);
        private static Font rowFieldFont = new Font("宋体", 9.0F, FontStyle.Regular);
        private static Font rowHeadFont = new Font("宋体", 9.75F, FontStyle.Regular);
        private static Font rowStateFont = new Font("宋体", 10.125F, FontStyle.Regular);
        private static Font rowValueFont = new Font("Arial", 9.0F, FontStyle.Regular);
        private static Font maxNumberFont = new Font("Arial", 21.75F, FontStyle.Regular);
        private static Font magnifyNumberFont = new Font("Arial", 13.7F, FontStyle.Regular);

        /// <summary>
        /// 报价表头字体
        /// </summary>
        public static Font PriceTabFont
        {
            get
            {
                return priceTabFont;
            }
        }

        /// <summary>
        /// 各行情源头箱体
        /// </summary>
        public static Font PriceHeadFont
        {
            get
            {
                return priceHeadFont;
            }
        }

        /// <summary>
        /// 行情表行动态信息字体
        /// </summary>
        public static Font RowFieldFont
        {
            get
            {
                return rowFieldFont;
            }
        }

        /// <summary>
        /// 各行情变更字体
        /// </summary>
        public static Font RowHeadFont
        {
            get
            {
                return rowHeadFont;
            }
        }

        /// <summary>
        /// 各行情源状态字体
        /// </summary>
        public static Font StateFont
        {
            get
            {
                return rowStateFont;
            }
        }

        /// <summary>
        /// 行情正文
        /// </summary>
        public static Font RowValueFont
        {
            get
            {
                return rowValueFont;
            }
        }

        /// <summary>
        /// 报价窗大数字动态字体
        /// </summary>
        public static Font MaxNumberFont
        {
            get
            {
                return maxNumberFont;
            }
        }

        /// <summary>
        /// 放大镜数字动态字体
        /// </summary>
        public static Font MagnifyNumberFont
        {
            get
            {
                return magnifyNumberFont;
            }
        }

        /// <summary>
        /// Active color scheme; null until DefaultColor triggers the parameterless Load or either
        /// Load overload assigns it. CalcColor and CustomDrawCell read this field directly, not
        /// through DefaultColor, so they need it set first.
        /// </summary>
        private static PriceColor m_Default;

        /// <summary>
        /// 行情源默认颜色方案
        /// </summary>
        public static PriceColor DefaultColor
        {
            get
            {
                // The first read loads the built-in scheme, which also seeds category 0 in both
                // category dictionaries if it is absent.
                if (m_Default == null)
                {
                    Load();
                }
                return m_Default;
            }
        }

        #endregion

        /// <summary>
        /// 初始化完成加载
        /// </summary>
        private static void Load()
        {
            // Constructor order is normal, up, down, sustained, hot-track, the same order
            // Load(fileName) uses for the Normal, Up, Down, Sustained and HotTrack attributes, so
            // here up is red and down is lime.
            m_Default = new PriceColor(Color.WhiteSmoke, Color.Red, Color.Lime, Color.Gold, Color.FromArgb(2, 226, 244));

            //将默认品种类型加入品种类型字典
            QuoteCategoryDictionary dictionary = QuoteCategoryManager.Default;
            // Category 0 is the fallback category; Load(fileName) also maps a non-numeric Code
            // attribute to 0, so both paths share this entry.
            int code = 0;
            // Same layout value Load(fileName) uses when a category has no LayoutUse attribute.
            string layout = "1";

            // Added only when absent, so a category-0 layout already read from XML is kept rather
            // than replaced by this built-in list.
            if (dictionary.Find((QuoteCategory)code) == null)
            {
                // Nineteen fields, each 75 wide and visible; CreateField passes a field's position
                // here as the column's VisibleIndex, so this order is the order of columns on
                // screen.
                Collection<QuoteCategoryDetail> collection = new Collection<QuoteCategoryDetail>();
                int width = 75;
                bool isVisible = true;
                collection.Add(new QuoteCategoryDetail("MarketCode", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Name", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Time", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Bid", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Ask", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Last", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Change", width, isVisible));
                collection.Add(new QuoteCategoryDetail("ChangeRate", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Open", width, isVisible));
                collection.Add(new QuoteCategoryDetail("High", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Low", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Preclose", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Average", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Amplitude", width, isVisible));
                collection.Add(new QuoteCategoryDetail("LotSize", width, isVisible));
                collection.Add(new QuoteCategoryDetail("PriceCurrency", width, isVisible));
                collection.Add(new QuoteCategoryDetail("PriceUnit", width, isVisible));
                collection.Add(new QuoteCategoryDetail("ExchangeCode", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Sort", width, isVisible));
                // The empty string means this head lists no goods type codes.
                dictionary.Add(new QuoteCategoryHead((QuoteCategory)code, string.Empty, layout), collection);
            }

            // CurrentSource gets its own collection, built separately, so editing one dictionary's
            // field list does not change the other's; CreateField reads only CurrentSource.
            dictionary = QuoteCategoryManager.CurrentSource;

            if (dictionary.Find((QuoteCategory)code) == null)
            {
                Collection<QuoteCategoryDetail> collection = new Collection<QuoteCategoryDetail>();
                int width = 75;
                bool isVisible = true;
                collection.Add(new QuoteCategoryDetail("MarketCode", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Name", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Time", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Bid", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Ask", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Last", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Change", width, isVisible));
                collection.Add(new QuoteCategoryDetail("ChangeRate", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Open", width, isVisible));
                collection.Add(new QuoteCategoryDetail("High", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Low", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Preclose", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Average", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Amplitude", width, isVisible));
                collection.Add(new QuoteCategoryDetail("LotSize", width, isVisible));
                collection.Add(new QuoteCategoryDetail("PriceCurrency", width, isVisible));
                collection.Add(new QuoteCategoryDetail("PriceUnit", width, isVisible));
                collection.Add(new QuoteCategoryDetail("ExchangeCode", width, isVisible));
                collection.Add(new QuoteCategoryDetail("Sort", width, isVisible));
                dictionary.Add(new QuoteCategoryHead((QuoteCategory)code, string.Empty, layout), collection);
            }
            
        }

        /// <summary>
        /// 通过顾问XML配置文件加载
        /// </summary>
        public static void Load(string fileName)
        {
            // Any exception in this block (missing file, missing element or attribute, bad color
            // text) goes to the catch. m_Default may already be replaced and some categories added
            // by then; the fallback overwrites m_Default with the built-in scheme, while
            // categories added before the failure stay.
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(fileName);
                // ConvertFromString parses each color attribute; text it cannot convert throws and
                // sends the whole load to the fallback.
                ColorConverter colorConverter = new ColorConverter();

                //颜色信息
                XmlNode priceColor = xmlDocument["configuration"]["PriceColor"];
                // configuration/PriceColor must carry all five attributes Normal, Up, Down,
                // Sustained and HotTrack; reading Value on a missing attribute throws and ends in
                // the fallback.
                Color normalColor = (Color)colorConverter.ConvertFromString(priceColor.Attributes["Normal"].Value);
                Color upColor = (Color)colorConverter.ConvertFromString(priceColor.Attributes["Up"].Value);
                Color downColor = (Color)colorConverter.ConvertFromString(priceColor.Attributes["Down"].Value);
                Color sustainedcolor = (Color)colorConverter.ConvertFromString(priceColor.Attributes["Sustained"].Value);
                Color hotTrack = (Color)colorConverter.ConvertFromString(priceColor.Attributes["HotTrack"].Value);
                // The new scheme replaces m_Default only after all five colors parsed, so a bad
                // color leaves the previous scheme until the fallback runs.
                m_Default = new PriceColor(normalColor, upColor, downColor, sustainedcolor, hotTrack);

                //报价品种类型配置信息
                QuoteCategoryDictionary dictionary = QuoteCategoryManager.Default;
                // Each element child of configuration/PriceQuote is one category with a required
                // Code, optional LayoutUse and Sorts, and a required Fields child.
                XmlNode priceQuote = xmlDocument["configuration"]["PriceQuote"];
                foreach (XmlNode xmlNode in priceQuote.ChildNodes)
                {
                    // A comment between the categories is no category.
                    if (xmlNode.NodeType != XmlNodeType.Element) continue;
                    //**品种类型Code,int型，之所以用int,是为了可以做类似叠加出另一类型
                    int code = 0;
                    // Code is required: a missing attribute throws and triggers the fallback. A
                    // non-numeric value becomes 0 and merges with the default category; e.g.
                    // Code="x" and Code="0" both map to category 0, and only the first one read is
                    // kept.
                    if (!int.TryParse(xmlNode.Attributes["Code"].Value, out code))
                    {
                        code = 0;
                    }
                    string layout = "1";
                    // Without LayoutUse the category gets layout "1", as in the built-in default.
                    if (xmlNode.Attributes["LayoutUse"] != null)
                    {
                        layout = xmlNode.Attributes["LayoutUse"].Value;
                    }
                    // The goods type codes of the category (QuoteCategoryManager.GetCategory reads
                    // them from the head), e.g. Sorts="1,2,3".
                    string sorts = string.Empty;
                    if (xmlNode.Attributes["Sorts"] != null)
                    {
                        sorts = xmlNode.Attributes["Sorts"].Value;
                    }
                    // The first category read for a code wins, and an entry left by an earlier
                    // Load call is not replaced, so loading a second file does not refresh
                    // existing layouts.
                    if (dictionary.Find((QuoteCategory)code) == null)
                    {
                        Collection<QuoteCategoryDetail> collection = new Collection<QuoteCategoryDetail>();
                        // Fields is required; without it the indexer returns null, ChildNodes
                        // throws and the fallback runs.
                        foreach (XmlNode xmlField in xmlNode["Fields"].ChildNodes)
                        {
                            if (xmlField.NodeType != XmlNodeType.Element) continue;
                            // Name is required; each field element becomes one column, in document
                            // order.
                            string name = xmlField.Attributes["Name"].Value;
                            int width = 75;
                            if (xmlField.Attributes["Width"] != null)
                            {
                                // A Width that does not parse leaves width at 0, not 75;
                                // CreateField skips widths that are not positive, so e.g.
                                // Width="wide" leaves the column at its current width.
                                int.TryParse(xmlField.Attributes["Width"].Value, out width);
                            }
                            int showFlag = 1;
                            if (xmlField.Attributes["Visible"] != null)
                            {
                                // Any nonzero number shows the field and "0" hides it; text that
                                // does not parse sets showFlag to 0, so e.g. Visible="true" hides
                                // the field.
                                int.TryParse(xmlField.Attributes["Visible"].Value, out showFlag);
                            }
                            QuoteCategoryDetail detail = new QuoteCategoryDetail(name, width, showFlag != 0);
                            collection.Add(detail);
                        }
                        // The head keeps the code, the Sorts text and the layout; the field
                        // collection is stored as its value.
                        dictionary.Add(new QuoteCategoryHead((QuoteCategory)code, sorts, layout), collection);
                    }
                }

                //单一品种当前使用品种类型
                dictionary = QuoteCategoryManager.CurrentSource;
                // The same category list is parsed again into CurrentSource, giving it separate
                // but equal collections, with the same first-wins rule per code.
                priceQuote = xmlDocument["configuration"]["PriceQuote"];
                foreach (XmlNode xmlNode in priceQuote.ChildNodes)
                {
                    // A comment between the categories is no category.
                    if (xmlNode.NodeType != XmlNodeType.Element) continue;
                    //**品种类型Code,int型，之所以用int,是为了可以做类似叠加出另一类型
                    int code = 0;
                    if (!int.TryParse(xmlNode.Attributes["Code"].Value, out code))
                    {
                        code = 0;
                    }
                    string layout = "1";
                    if (xmlNode.Attributes["LayoutUse"] != null)
                    {
                        layout = xmlNode.Attributes["LayoutUse"].Value;
                    }
                    // The goods type codes of the category (QuoteCategoryManager.GetCategory reads
                    // them from the head), e.g. Sorts="1,2,3".
                    string sorts = string.Empty;
                    if (xmlNode.Attributes["Sorts"] != null)
                    {
                        sorts = xmlNode.Attributes["Sorts"].Value;
                    }
                    if (dictionary.Find((QuoteCategory)code) == null)
                    {
                        Collection<QuoteCategoryDetail> collection = new Collection<QuoteCategoryDetail>();
                        foreach (XmlNode xmlField in xmlNode["Fields"].ChildNodes)
                        {
                            if (xmlField.NodeType != XmlNodeType.Element) continue;
                            string name = xmlField.Attributes["Name"].Value;
                            int width = 75;
                            if (xmlField.Attributes["Width"] != null)
                            {
                                int.TryParse(xmlField.Attributes["Width"].Value, out width);
                            }
                            int show = 1;
                            if (xmlField.Attributes["Visible"] != null)
                            {
                                int.TryParse(xmlField.Attributes["Visible"].Value, out show);
                            }
                            QuoteCategoryDetail detail = new QuoteCategoryDetail(name, width, show != 0);
                            collection.Add(detail);
                        }
                        dictionary.Add(new QuoteCategoryHead((QuoteCategory)code, sorts, layout), collection);
                    }
                }

            }
            catch
            {
                // Fallback: restores the built-in color scheme and seeds category 0 where missing.
                Load();
            }
        }

        /// <summary>
        /// Put in front of the goods name in Name cells for goods on the nominal exchange; while it
        /// is null the name shows unchanged.
        /// </summary>
        private static string nominalPrefix;

        /// <summary>
        /// 名义报价品种前缀
        /// </summary>
        public static string NominalPrefix
        {
            get { return nominalPrefix; }
            set { nominalPrefix = value; }
        }

        /// <summary>
        /// 根据品种类型(GoodsType)创建列表列
        /// </summary>
        public static void CreateField(GridColumnCollection gridCollection, QuoteCategory category)
        {
            // Only the column collection is checked; the category is looked up below and an
            // unknown one changes nothing.
            if (gridCollection == null)
            {
                throw new ArgumentNullException("gridCollection");
            }
            // Lookup editors must exist before the per-field CreateField assigns them to the Sort
            // and ExchangeCode columns.
            CreateRepository();
            QuoteCategoryDictionary dictionary = QuoteCategoryManager.CurrentSource;
            // Layouts come only from CurrentSource; for a category with no head, the existing
            // columns are left untouched.
            QuoteCategoryHead head = dictionary.Find(category);
            if (head != null)
            {
                Collection<QuoteCategoryDetail> details = dictionary[head];
                Collection<string> fields = new Collection<string>();
                // The loop index, not a count of visible fields, becomes VisibleIndex, so hidden
                // or null entries leave gaps; e.g. fields A (hidden) and B give B the index 1.
                for (int index = 0; index < details.Count; index++)
                {
                    QuoteCategoryDetail detail = details[index];
                    if (detail != null)
                    {
                        string fieldName = detail.FieldName;
                        CreateField(gridCollection, detail, index);
                        // Hidden fields are listed too, so their columns are kept (but not
                        // visible) and only columns of other fields are removed below.
                        fields.Add(fieldName);
                    }
                }
                int columnIndex = 0;
                // Columns not listed for the category are disposed. Disposing removes the column
                // from the collection, so the next column moves into the same index, which is why
                // columnIndex is only advanced for columns that are kept.
                while (columnIndex < gridCollection.Count)
                {
                    GridColumn column = gridCollection[columnIndex];
                    if (!fields.Contains(column.FieldName))
                    {
                        // Disposing removes the column from gridCollection, so the next column
                        // moves into this index and must not be skipped.
                        column.Dispose();
                        continue;
                    }
                    columnIndex++;
                }
            }
        }

        //**************字段视图格式初始化

        private static RepositoryItemLookUpEdit exchangeList;

        /// <summary>
        /// Shared lookup editor that shows goods type names for the Sort column; built once by
        /// CreateRepository.
        /// </summary>
        private static RepositoryItemLookUpEdit sortList;

        /// <summary>
        /// Set before the editors are built, so the editors are created at most once per process
        /// and shared by every grid.
        /// </summary>
        private static bool repositoryCreated;

        /// <summary>
        /// These name lists drive formatting by field name. A field may be in several lists, and
        /// later checks in CreateField and the draw methods overwrite earlier ones; e.g. ChangeRate
        /// is in fieldsRate, fieldsCompareZero and fieldsDecimal2.
        /// </summary>
        private static Collection<string> fieldsRowFieldFont = new Collection<string>(new string[] { 
                "Sort", "Sort2", "Name", "AName", "HName", "PriceCurrency", "ExchangeCode", "PriceUnit" });
        /// <summary>
        /// Fields drawn in the Sustained color by CustomDrawCell regardless of value.
        /// </summary>
        private static Collection<string> fieldsSustained = new Collection<string>(new string[] { 
                "ExchangeCode", "MarketCode", "Name", "AName", "ACode", "HCode", "HName", "Sort", "Sort2", "TotalVolume", "Volume","TotalTurnover","HTotalTurnover", "ATotalTurnover", "AskVolume", "BidVolume", 
                "OpenInterest", "PreOpenInterest", "InterestIncremental", "NegotiableShares", "TotalMarketValue","TotalShares", "NegotiableMarketValue" });
        /// <summary>
        /// Fields drawn in the Normal color by CustomDrawCell regardless of value.
        /// </summary>
        private static Collection<string> fieldsNormal = new Collection<string>(new string[] { 
                "Preclose", "PE", "TurnoverRate", "Amplitude","Time", "LotSize", "PriceCurrency", "PriceUnit","UnitValue","ExerciseWay"
            });
        /// <summary>
        /// Fields colored by their sign and shown as rates; a value that does not parse as decimal
        /// is treated as 0.
        /// </summary>
        private static Collection<string> fieldsCompareZero = new Collection<string>(new string[] { 
                "ChangeRate", "Change", "CommissionedPoor","CommissionedRatio","AChangeRate",
                "HChangeRate","PremiumRate","AHLastRate"
        });
        /// <summary>
        /// Fields CustomDrawCell colors against the goods' previous close: above is Up, below is
        /// Down.
        /// </summary>
        private static Collection<string> fieldsComparePreclose = new Collection<string>(new string[] { 
                "Ask", "Bid", "Last", "High","YearHigh",
                "YearLow","Low","Open","Average","Presettle",
                "Settle", "RecoveryPrice","RecoveryFromLast","HLast","ALast"
        });
        /// <summary>
        /// New columns get a fixed four-decimal grid format, but drawn text uses each goods' own
        /// DecimalPlaces through PriceFormat.
        /// </summary>
        private static Collection<string> fieldsDecimalPlace = new Collection<string>(new string[] { 
                "Ask", "Bid", "Last","ALast","HLast", "High","YearHigh",
                "YearLow","Low","Preclose","Open","Average",
            "Change","Presettle","Settle","RecoveryPrice","RecoveryFromLast",
            "ExercisePrice","OutBidAverage","OutAskAverage"});
        /// <summary>
        /// Rate fields not also in fieldsCompareZero are shown by PriceRateFormat without being
        /// colored by sign.
        /// </summary>
        private static Collection<string> fieldsRate = new Collection<string>(new string[] { 
                "ChangeRate", "Amplitude", "CommissionedRatio","TurnoverRate","PE","PB","VolumeRatio",
        "AChangeRate",	"HChangeRate","AHLastRate","PremiumRate","HEntitlementRation","AEntitlementRatio"});
        /// <summary>
        /// New columns for these fields are right-aligned with a two-decimal numeric format.
        /// </summary>
        private static Collection<string> fieldsDecimal2 = new Collection<string>(new string[] { 
                "ChangeRate", "AChangeRate",	"HChangeRate","AHLastRate","PremiumRate","Amplitude", "CommissionedRatio",
                "TurnoverRate","PE", "PB", "Eps", "YearEps", "Naps", "Roe", "DividendPerShare","NetProfitRate",
            "NetProfitGrowthRate","CashFlowPerShare","DividendYield","OperatingProfitRatio","AssetsLiabilityRatio",
            "CapitalAdequacyRatio","LeverageRate","RealLeverageRate","Delta",
            "EntitlementRatio","HEntitlementRation","AEntitlementRation","BreakevenPoint",
            "EquivalenceRatio","PremiumRate","ImpliedVolatility","OutRate",
            "TotalTurnover","CommissionedRatio","HEntitlementRation","AEntitlementRatio"
        });
        /// <summary>
        /// Volume fields: VolumeFormat divides them by lot size for some categories.
        /// </summary>
        private static Collection<string> fieldsVolume = new Collection<string>(new string[] { 
                "CommissionedPoor", "TotalVolume", "Volume","AskVolume","BidVolume",
            "InsideVolume","OutsideVolume","OutBidVolume","OutAskVolume" });
        //该字段为合约数量，不受手数影响
        private static Collection<string> fieldsVolumeSource = new Collection<string>(new string[] {
                "OpenInterest", "PreOpenInterest", "InterestIncremental"
        });
        /// <summary>
        /// Money-type totals shown through AmountFormat, which gives the placeholder when the
        /// previous close is zero.
        /// </summary>
        private static Collection<string> fieldsAmount = new Collection<string>(new string[] { 
                "TotalTurnover","ATotalTurnover","HTotalTurnover", 
                "Turnover","NegotiableMarketValue","NetAssets","TotalMarketValue","NetProfit",
            "OperatingRevenue","NetOperatingProfit","TotalAmount",
            "NegotiableShares","TotalShares","OutstandingQuantity","TotalQuantity"});
        /// <summary>
        /// Date fields whose DateTime.MinValue is shown as the placeholder.
        /// </summary>
        private static Collection<string> fieldDate = new Collection<string>(new string[] { 
                "MaturityDate","LastTradeDate","ListingDate" });

        /// <summary>
        /// Builds both shared lookup editors on the first call only; later calls do nothing.
        /// </summary>
        private static void CreateRepository()
        {
            if (!repositoryCreated)
            {
                repositoryCreated = true;
                RepositoryItemLookUpEdit item = new RepositoryItemLookUpEdit();
                item.DisplayMember = "Name";
                item.ValueMember = "Code";
                // Exchange codes are shown by their Name from ExchangeManager.Exchanges.
                item.DataSource = ExchangeManager.Exchanges;
                exchangeList = item;
                item = new RepositoryItemLookUpEdit();
                item.DisplayMember = "Name";
                item.ValueMember = "Value";
                // One row per GoodsType member: Value holds the enum value and Name the resource
                // "GoodsType_" plus the member name; a missing resource gives a null name, so that
                // row shows no text.
                DataTable dt = new DataTable("GoodsType");
                dt.Columns.Add("Value");
                dt.Columns.Add("Name");
                foreach (GoodsType goodsType in Enum.GetValues(typeof(GoodsType)))
                {
                    dt.Rows.Add(new object[] { goodsType, Resources.ResourceManager.GetString("GoodsType_" + goodsType.ToString())});
                }
                dt.AcceptChanges();
                item.DataSource = dt;
                sortList = item;
            }
        }

        /// <summary>
        /// Reuses a column with the same field name; appearance, format, editor and fixing are set
        /// only when the column is new, while visibility, position and width are set again on every
        /// call.
        /// </summary>
        private static void CreateField(GridColumnCollection gridCollection, QuoteCategoryDetail detail, int display)
        {
            GridColumn gridColumn = gridCollection.ColumnByFieldName(detail.FieldName);
            if (gridColumn == null)
            {
                gridColumn = gridCollection.AddField(detail.FieldName);
                gridColumn.AppearanceHeader.Font = rowHeadFont;
                // Caption comes from the resource "GoodsField_" plus the field name.
                gridColumn.Caption = Resources.ResourceManager.GetString("GoodsField_" + gridColumn.FieldName);
                gridColumn.AppearanceCell.Font = rowValueFont;
                if (fieldsRowFieldFont.Contains(gridColumn.FieldName))
                {
                    gridColumn.AppearanceCell.Font = rowFieldFont;
                }
                // These format checks run in sequence, so a field in more than one list keeps the
                // format of the last matching check.
                if (fieldsDecimal2.Contains(gridColumn.FieldName))
                {
                    gridColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                    gridColumn.DisplayFormat.FormatType = FormatType.Numeric;
                    gridColumn.DisplayFormat.FormatString = "f2";
                }
                if (fieldsDecimalPlace.Contains(gridColumn.FieldName))
                {
                    gridColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                    gridColumn.DisplayFormat.FormatType = FormatType.Numeric;
                    // This four-decimal format is the grid's own; the draw methods replace the
                    // text with the goods' DecimalPlaces.
                    gridColumn.DisplayFormat.FormatString = string.Format("f{0}", 4);
                }
                if (fieldsVolume.Contains(gridColumn.FieldName))
                {
                    gridColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                    gridColumn.DisplayFormat.FormatType = FormatType.Numeric;
                    // Scientific grid format, e.g. 1234567 shows as 1.235E+06; the draw methods
                    // replace it with VolumeFormat text.
                    gridColumn.DisplayFormat.FormatString = "0.000E+00";
                }
                if (gridColumn.FieldName == "Time")
                {
                    gridColumn.DisplayFormat.FormatType = FormatType.DateTime;
                    // Grid format for today's times, e.g. 09:30:05 shows as 093005; the draw
                    // methods switch other days to month/day.
                    gridColumn.DisplayFormat.FormatString = "HHmmss";
                }
                if (gridColumn.FieldName == "Sort")
                {
                    gridColumn.ColumnEdit = sortList;
                }
                if (gridColumn.FieldName == "ExchangeCode")
                {
                    gridColumn.ColumnEdit = exchangeList;
                }
                // Made visible here; hidden fields are turned back off just below.
                gridColumn.Visible = true;
                if (gridColumn.FieldName == "Name" || gridColumn.FieldName == "MarketCode")
                {
                    // Name and MarketCode stay pinned at the left while the grid scrolls sideways.
                    gridColumn.Fixed = FixedStyle.Left;
                }
            }
            if (detail.Visible)
            {
                // Visible fields take their position in the category list, so the column order
                // follows the layout.
                gridColumn.VisibleIndex = display;
            }
            else
            {
                // A field hidden in this category is hidden, whether its column is new or kept
                // from the category shown before.
                gridColumn.Visible = false;
            }
            if (detail.Width > 0)
            {
                // Width is scaled by the UI scale; e.g. 75 at a scale of 1.25 gives 93.75,
                // truncated to 93.
                gridColumn.Width = (int)(detail.Width * ApplicationParamater.ScaleUI.X);
            }
        }

        /// <summary>
        /// 缺省格式化
        /// </summary>
        /// <param name="category"></param>
        /// <param name="goods"></param>
        /// <param name="e"></param>
        public static void CustomDrawCellDefault(QuoteCategory category
            , QuoteGoods goods, CustomDrawCellEventArgs e)
        {
            // Shares CustomDrawCell's text rules but sets no colors and has no catch, so a cell
            // value that is not a boxed DateTime or decimal where one is cast makes the cast throw
            // to the caller. Hidden columns are skipped.
            if (!e.DrawArgs.Column.Visible)
            {
                return;
            }
            e.DrawArgs.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            if (e.DrawArgs.Column.FieldName == "Time")
            {
                // Times from the server's current day keep the grid's own text; other days show
                // month/day, e.g. 5 March shows as 3/5; MinValue is tested last and so wins with
                // the placeholder.
                DateTime serverTime = (DateTime)e.DrawArgs.CellValue;
                if (serverTime.Date != ApplicationParamater.ServerTimeNow.Date)
                {
                    e.DrawArgs.DisplayText = serverTime.ToString("M/d", CultureInfo.InvariantCulture);
                }
                if (serverTime == DateTime.MinValue)
                    e.DrawArgs.DisplayText = ClosePriceString;
            }
            // An unset date shows the placeholder; other dates keep the grid's text.
            if (fieldDate.Contains(e.DrawArgs.Column.FieldName))
            {
                DateTime value = (DateTime)e.DrawArgs.CellValue;
                if (value == DateTime.MinValue)
                    e.DrawArgs.DisplayText = ClosePriceString;
            }

            // Name cells of goods on the nominal exchange get the nominal prefix, only when a
            // nominal quote exists.
            if (e.DrawArgs.Column.FieldName == "Name")
            {
                if (QuoteCategoryManager.CustomPlate != null)
                {
                    foreach (Plate setPlate in QuoteCategoryManager.CustomPlate)
                    {
                    }
                }
                if (QuoteCategoryManager.HasNominalQuote && goods.ExchangeCode == QuoteCategoryManager.NominalExchangeCode)
                {
                    e.DrawArgs.DisplayText = nominalPrefix + goods.Name;
                }
            }
            // Rate fields also in fieldsCompareZero are left to the parse-tolerant block below.
            if (fieldsRate.Contains(e.DrawArgs.Column.FieldName) && !fieldsCompareZero.Contains(e.DrawArgs.Column.FieldName))
            {
                decimal changeRate = (decimal)e.DrawArgs.CellValue;
                e.DrawArgs.DisplayText = PriceRateFormat(changeRate, goods, false);
            }
            // Change is also in fieldsCompareZero and fieldsDecimalPlace, whose blocks run later
            // and overwrite this text, so Change ends up formatted by PriceFormat; e.g. a change
            // of 0 shows the placeholder.
            if (e.DrawArgs.Column.FieldName == "Change")
            {
                decimal change = (decimal)e.DrawArgs.CellValue;
                e.DrawArgs.DisplayText = PricePoorFormat(change, goods);
            }
            if (fieldsCompareZero.Contains(e.DrawArgs.Column.FieldName))
            {
                decimal cellValue = 0;
                // Concatenating with an empty string turns a null cell into "", so TryParse fails
                // and the value becomes 0 instead of throwing.
                if (!decimal.TryParse(string.Empty + e.DrawArgs.CellValue, out cellValue))
                {
                    cellValue = 0;
                }
                e.DrawArgs.DisplayText = PriceRateFormat(cellValue, goods, false);
            }
            // Prices use the goods' DecimalPlaces; a zero price shows the placeholder.
            if (fieldsDecimalPlace.Contains(e.DrawArgs.Column.FieldName))
            {
                decimal price = (decimal)e.DrawArgs.CellValue;
                e.DrawArgs.DisplayText = PriceFormat(price, goods);
            }
            if (fieldsVolume.Contains(e.DrawArgs.Column.FieldName))
            {
                // Volumes are divided by lot size for the categories VolumeFormat lists.
                decimal volume = 0;
                if (!decimal.TryParse(string.Empty + e.DrawArgs.CellValue, out volume))
                {
                    volume = 0;
                }
                e.DrawArgs.DisplayText = VolumeFormat(volume, goods);
            }
            if (fieldsVolumeSource.Contains(e.DrawArgs.Column.FieldName))
            {
                // Open-interest fields are counts of contracts, so the lot-size division is turned
                // off.
                decimal volume = 0;
                if (!decimal.TryParse(string.Empty + e.DrawArgs.CellValue, out volume))
                {
                    volume = 0;
                }
                e.DrawArgs.DisplayText = VolumeFormat(volume, goods, false);
            }
            if (fieldsAmount.Contains(e.DrawArgs.Column.FieldName))
            {
                // Amounts show the placeholder when the goods have no previous close or the value
                // is zero.
                decimal volume = 0;
                if (!decimal.TryParse(string.Empty + e.DrawArgs.CellValue, out volume))
                {
                    volume = 0;
                }
                e.DrawArgs.DisplayText = AmountFormat(volume, goods);
            }
            if (fieldsComparePreclose.Contains(e.DrawArgs.Column.FieldName))
            {
                decimal price = (decimal)e.DrawArgs.CellValue;
            }
        }

        /// <summary>
        /// 默认单细格式化信息
        /// </summary>
        public static void CustomDrawCell(QuoteCategory category, QuoteGoods goods
            , CustomDrawCellEventArgs e)
        {
            // Hidden columns are not formatted.
            if (!e.DrawArgs.Column.Visible)
            {
                return;
            }
            // Any exception is logged, not rethrown, and the cell keeps whatever text and color
            // were set before the failure.
            try
            {
                e.DrawArgs.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
                if (e.DrawArgs.Column.FieldName == "Time")
                {
                    // Same time rule as CustomDrawCellDefault: other days show month/day, MinValue
                    // shows the placeholder.
                    DateTime serverTime = (DateTime)e.DrawArgs.CellValue;
                    if (serverTime.Date != ApplicationParamater.ServerTimeNow.Date)
                    {
                        e.DrawArgs.DisplayText = serverTime.ToString("M/d", CultureInfo.InvariantCulture);
                    }
                    if (serverTime == DateTime.MinValue)
                        e.DrawArgs.DisplayText = ClosePriceString;
                }
                if (fieldDate.Contains(e.DrawArgs.Column.FieldName))
                {
                    DateTime value = (DateTime)e.DrawArgs.CellValue;
                    if (value == DateTime.MinValue)
                        e.DrawArgs.DisplayText = ClosePriceString;
                }
                // Fixed colors by field group; fields in no group keep the grid's color unless a
                // later block sets one.
                if (fieldsNormal.Contains(e.DrawArgs.Column.FieldName))
                {
                    e.DrawArgs.Appearance.ForeColor = m_Default.Normal;
                }
                if (fieldsSustained.Contains(e.DrawArgs.Column.FieldName))
                {
                    e.DrawArgs.Appearance.ForeColor = m_Default.Sustained;
                }
                if (e.DrawArgs.Column.FieldName == "Name")
                {
                    // Every custom plate that holds these goods and has a color overrides the Name
                    // color, so the last such plate in the list wins.
                    if (QuoteCategoryManager.CustomPlate != null)
                    {
                        foreach (Plate setPlate in QuoteCategoryManager.CustomPlate)
                        {
                            if (setPlate.GoodsList.Contains(goods))
                            {
                                if (!setPlate.Color.IsEmpty)
                                {
                                    e.DrawArgs.Appearance.ForeColor = setPlate.Color;
                                }
                            }
                        }
                    }
                    // The nominal prefix is applied after plate coloring and changes only the
                    // text.
                    if (QuoteCategoryManager.HasNominalQuote && goods.ExchangeCode == QuoteCategoryManager.NominalExchangeCode)
                    {
                        e.DrawArgs.DisplayText = nominalPrefix + goods.Name;
                    }
                }
                // Rate text only; fields also in fieldsCompareZero are handled below, where they
                // are also colored.
                if (fieldsRate.Contains(e.DrawArgs.Column.FieldName) && !fieldsCompareZero.Contains(e.DrawArgs.Column.FieldName))
                {
                    decimal changeRate = (decimal)e.DrawArgs.CellValue;
                    e.DrawArgs.DisplayText = PriceRateFormat(changeRate, goods, false);
                }
                if (e.DrawArgs.Column.FieldName == "Change")
                {
                    // For Change this text is overwritten by the compare-zero and decimal-place
                    // blocks below; its color comes from the compare-zero block.
                    decimal change = (decimal)e.DrawArgs.CellValue;
                    e.DrawArgs.DisplayText = PricePoorFormat(change, goods);
                }
                if (fieldsCompareZero.Contains(e.DrawArgs.Column.FieldName))
                {
                    decimal cellValue = 0;
                    if (!decimal.TryParse(string.Empty + e.DrawArgs.CellValue, out cellValue))
                    {
                        cellValue = 0;
                    }
                    // Sign color: positive is Up, negative is Down, zero is Normal; e.g. -0.3 is
                    // drawn in Down.
                    e.DrawArgs.Appearance.ForeColor = CalcColorByZero(cellValue);
                    e.DrawArgs.DisplayText = PriceRateFormat(cellValue, goods, false);
                }
                if (e.DrawArgs.Column.FieldName == "InsideVolume")
                {
                    // Inside volume always uses the Down color and outside volume the Up color,
                    // whatever the value.
                    e.DrawArgs.Appearance.ForeColor = m_Default.Down;
                }
                if (e.DrawArgs.Column.FieldName == "OutsideVolume")
                {
                    e.DrawArgs.Appearance.ForeColor = m_Default.Up;
                }

                if (fieldsDecimalPlace.Contains(e.DrawArgs.Column.FieldName))
                {
                    decimal price = (decimal)e.DrawArgs.CellValue;
                    // Price text with the goods' DecimalPlaces; its color is set by the
                    // compare-previous-close block at the end.
                    e.DrawArgs.DisplayText = PriceFormat(price, goods);
                }
                if (fieldsVolume.Contains(e.DrawArgs.Column.FieldName))
                {
                    decimal volume = 0;
                    if (!decimal.TryParse(string.Empty + e.DrawArgs.CellValue, out volume))
                    {
                        volume = 0;
                    }
                    // Volume text, divided by lot size for the categories VolumeFormat lists.
                    e.DrawArgs.DisplayText = VolumeFormat(volume, goods);
                }
                if (fieldsVolumeSource.Contains(e.DrawArgs.Column.FieldName))
                {
                    decimal volume = 0;
                    if (!decimal.TryParse(string.Empty + e.DrawArgs.CellValue, out volume))
                    {
                        volume = 0;
                    }
                    // Open-interest counts are shown without the lot-size division.
                    e.DrawArgs.DisplayText = VolumeFormat(volume, goods, false);
                }
                if (fieldsAmount.Contains(e.DrawArgs.Column.FieldName))
                {
                    decimal volume = 0;
                    if (!decimal.TryParse(string.Empty + e.DrawArgs.CellValue, out volume))
                    {
                        volume = 0;
                    }
                    // Amounts need a nonzero previous close to show a value.
                    e.DrawArgs.DisplayText = AmountFormat(volume, goods);
                }
                if (fieldsComparePreclose.Contains(e.DrawArgs.Column.FieldName))
                {
                    decimal price = (decimal)e.DrawArgs.CellValue;
                    // Colors against the previous close; e.g. Last 10.5 with Preclose 10.2 is Up,
                    // and a zero price or zero Preclose gives Normal.
                    e.DrawArgs.Appearance.ForeColor = CalcColor(price, goods.Preclose);
                }
            }
            catch (Exception ex)
            {
                // Errors are written to the add-in file log with message and stack trace, and
                // drawing goes on with the next cell.
                AddinConsole.FileLog.Write("行情列表初始化出错,错误原因:" + ex.Message + "  Stack：" + ex.StackTrace);
            }
        }

        #region public static 格式化工具

        /// <summary>
        /// 将手数格式化
        /// </summary>
        public static string VolumeFormat(decimal cellValue, QuoteGoods goods)
        {
            // Divides by lot size for the categories listed in the three-argument overload.
            return VolumeFormat(cellValue, goods, true);
        }

        /// <summary>
        /// 将手数格式化
        /// </summary>
        public static string VolumeFormat(decimal cellValue, QuoteGoods goods, bool hand)
        {
            // Goods with no trade time, or a zero value, show the placeholder before any division
            // is done.
            if (goods.Time == DateTime.MinValue || cellValue == 0)
            {
                return ClosePriceString;
            }
            if (hand)
            {
                // Only these five categories are converted to lots; e.g. 5000 with LotSize 100
                // gives 50. A LotSize of 0 makes the decimal division throw DivideByZeroException.
                switch (goods.Category)
                {
                    case QuoteCategory.MetalFutures:
                    case QuoteCategory.AFuture:
                    case QuoteCategory.AOption:
                    case QuoteCategory.HFuture:
                    case QuoteCategory.Warrants:
                        cellValue = cellValue / (decimal)goods.LotSize;
                        break;
                }
            }
            // Final text comes from the shared volume format info using the current culture.
            return FormatHelper.VolumeFormatInfo.Format(VolumeFormatType.Volume
                , cellValue, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// 将成交金额格式化
        /// </summary>
        public static string AmountFormat(decimal cellValue, QuoteGoods goods)
        {
            // Unlike VolumeFormat this checks the previous close, not the trade time.
            if (goods.Preclose == 0 || cellValue == 0)
            {
                return ClosePriceString;
            }
            return FormatHelper.VolumeFormatInfo.Format(VolumeFormatType.Amount, cellValue, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// 计算0比较颜色
        /// </summary>
        public static Color CalcColorByZero(decimal cellValue)
        {
            // Compares the value with zero, in the mode where a zero comparison still gives Up or
            // Down by sign.
            return CalcColor(cellValue, 0, true);
        }

        /// <summary>
        /// 计算比较颜色
        /// </summary>
        public static Color CalcColor(decimal cellValue, decimal compare)
        {
            // Zero on either side gives Normal, so goods with no previous close or no price are
            // never colored as a rise or fall.
            return CalcColor(cellValue, compare, false);
        }

        /// <summary>
        /// 计算颜色
        /// </summary>
        private static Color CalcColor(decimal cellValue, decimal compare, bool byZero)
        {
            // In compare mode, equal values or a zero on either side give Normal. In by-zero mode
            // compare is always 0, so this test always passes but falls through to the sign
            // checks; e.g. CalcColor(10.5, 0) gives Normal while CalcColorByZero(10.5) gives Up.
            if (cellValue == compare || compare == 0 || cellValue == 0)
            {
                if (!byZero)
                {
                    return m_Default.Normal;
                }
            }
            if (cellValue > compare)
            {
                return m_Default.Up;
            }
            if (cellValue < compare)
            {
                return m_Default.Down;
            }
            // Reached only when neither greater nor smaller holds, i.e. the two values are equal.
            return m_Default.Normal;
        }

        /// <summary>
        /// 将栏位含义变更为价格
        /// </summary>
        public static string PriceFormat(decimal price, QuoteGoods goods)
        {
            // Zero counts as no price; otherwise the text has the goods' decimal places in the
            // nominal culture, e.g. 12.3456 with DecimalPlaces 2 gives 12.35.
            if (price == 0)
            {
                return ClosePriceString;
            }
            return price.ToString(string.Format("f{0}", goods.DecimalPlaces)
                , ApplicationParamater.NominalInfo.CurrentCulture);
        }

        /// <summary>
        /// 将栏位含义变更为价差
        /// </summary>
        public static string PricePoorFormat(decimal price, QuoteGoods goods)
        {
            // A zero difference shows the placeholder only when the goods also have no last and no
            // bid price; with a last price it shows 0 with the goods' decimals.
            if (goods.Time == DateTime.MinValue || (price == 0 && goods.Last == 0 && goods.Bid == 0))
            {
                return ClosePriceString;
            }
            return price.ToString(string.Format("f{0}", goods.DecimalPlaces)
                , ApplicationParamater.NominalInfo.CurrentCulture);
        }

        /// <summary>
        /// 将栏位含义变更为比率
        /// </summary>
        public static string PriceRateFormat(decimal rate, QuoteGoods goods, bool percentPlus)
        {
            // Same placeholder rule as PricePoorFormat; other rates are turned into text by
            // FormatHelper.RateToString with percentPlus passed on.
            if (goods.Time == DateTime.MinValue || (rate == 0 && goods.Last == 0 && goods.Bid == 0))
            {
                return ClosePriceString;
            }
            return FormatHelper.RateToString(rate, percentPlus);
        }

        /// <summary>
        /// 应用字体样式到列表上
        /// </summary>
        public static void ApplyFontStyle(GridView gridView, QuoteGridFontStyle fontStyle)
        {
            // The enum value is used as a size step: headers grow 1 point and cells 0.5 point per
            // step, e.g. step 2 turns a 9.75 header into 11.75 and a 9.0 cell into 10.0.
            int add = (int)fontStyle;
            gridView.GridControl.PerformLayout();
            foreach (GridColumn column in gridView.Columns)
            {
                // Fonts are always built from the base fonts, so calling this again with the same
                // style does not keep enlarging them.
                column.AppearanceHeader.Font = new Font(RowHeadFont.FontFamily, RowHeadFont.Size + 1f * add, FontStyle.Regular, GraphicsUnit.Point);
                column.AppearanceCell.Font = new Font(RowValueFont.FontFamily, RowValueFont.Size + 0.5F * add, FontStyle.Regular, GraphicsUnit.Point);
                if (fieldsRowFieldFont.Contains(column.FieldName))
                {
                    // Text fields in fieldsRowFieldFont grow by a full point per step from their
                    // smaller base font.
                    column.AppearanceCell.Font = new Font(RowFieldFont.FontFamily, RowFieldFont.Size + 1f * add, FontStyle.Regular, GraphicsUnit.Point);
                }
            }
            // Column widths are refitted to the new fonts, replacing the widths CreateField set
            // from the layout.
            gridView.BestFitColumns();
            gridView.GridControl.ResumeLayout();
        }
        #endregion
    }
}
