/*
 * Holds the program's in-memory tables in one static dictionary keyed by MemoryCacheType, and
 * supplies the pieces to build and fill them. The Init*Column methods hand out fresh column arrays
 * for a caller to put into a new DataTable. Add then stores that table under its cache type, and
 * Select, Find and GetDataTableByCacheType read it back. The lookups catch every exception and
 * return an empty array or null, so a missing table, a bad filter and a missing key all look the
 * same to the caller. The Get* methods load standalone tables from files under a relative Data
 * folder; they return them without storing them here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using Zalrilia.Apis.Data;
using Zalrilia.Diagnostics;


namespace Zalrilia.Apis.CommonControl
{
    /// <summary>
    /// 内存数据,比如商品列表,财务数据等等 预先在这里定义
    /// 为了方便管理维护，不要在外面 再调用Data.Namespace.Column.Add(...)来增加 列对象
    /// </summary>
    public static class Caches
    {
        #region 私有变量

        /// <summary>
        /// One table per cache type: Add disposes and replaces an existing entry rather than adding
        /// a second one.
        /// </summary>
        private static Dictionary<MemoryCacheType, DataTable> memoryData = new Dictionary<MemoryCacheType, DataTable>();

        #endregion

        #region 公有属性

        /// <summary>
        /// Returns the live dictionary, not a copy, so entries changed through it skip the
        /// renaming, disposal and AcceptChanges that Add performs.
        /// </summary>
        public static Dictionary<MemoryCacheType, DataTable> MemoryData
        {
            get { return memoryData; }
        }

        #endregion

        #region 获取本地数据文件

        /// <summary>
        /// 获取经济指标
        /// </summary>
        /// <returns></returns>
        public static DataTable GetEconomyIndexTable()
        {
            // The path is relative, so it resolves against the process's current directory, which
            // is not necessarily the executable's folder.
            string path = Path.Combine("Data", "EconomyIndex.dat");
            if (File.Exists(path))
            {
                DataTable table = new DataTable();
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    using (GZipStream zip = new GZipStream(stream, CompressionMode.Decompress))
                    {
                        // The file holds a DataTable written as XML and then gzip-compressed.
                        // ReadXml into a fresh table needs the table's schema inline in that XML,
                        // because a DataTable does not infer one.
                        table.ReadXml(zip);
                    }
                }
                return table;
            }
            else
            {
                // Only a missing file is handled here: it is logged and gives null. An unreadable
                // or corrupt file throws to the caller, because nothing in this method catches it.
                AddinConsole.FileLog.Write("经济指标数据文件不存在.");
                return null;
            }
        }

        /// <summary>
        ///  获取港股窝轮
        /// </summary>
        /// <returns></returns>
        public static DataTable GetHKWarrant()
        {
            // Same gzip-XML loading as GetEconomyIndexTable, for HKWarrant.dat; a missing file
            // also gives null.
            string path = Path.Combine("Data", "HKWarrant.dat");
            if (File.Exists(path))
            {
                DataTable table = new DataTable();
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    using (GZipStream zip = new GZipStream(stream, CompressionMode.Decompress))
                    {
                        table.ReadXml(zip);
                    }
                }
                return table;
            }
            else
            {
                AddinConsole.FileLog.Write("经济指标数据文件不存在.");
                return null;
            }
        }

        /// <summary>
        ///  获取官方行业类别
        /// </summary>
        /// <returns></returns>
        public static DataTable GetOfficialSector()
        {
            // Same gzip-XML loading, for OfficialSector.dat.
            string path = Path.Combine("Data", "OfficialSector.dat");
            if (File.Exists(path))
            {
                DataTable table = new DataTable();
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    using (GZipStream zip = new GZipStream(stream, CompressionMode.Decompress))
                    {
                        table.ReadXml(zip);
                    }
                }
                return table;
            }
            else
            {
                AddinConsole.FileLog.Write("官方行业文件不存在.");
                return null;
            }
        }

        /// <summary>
        ///  获取A+H 数据
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAHGoods()
        {
            // Same gzip-XML loading, for AHGoods.dat.
            string path = Path.Combine("Data", "AHGoods.dat");
            if (File.Exists(path))
            {
                DataTable table = new DataTable();
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    using (GZipStream zip = new GZipStream(stream, CompressionMode.Decompress))
                    {
                        table.ReadXml(zip);
                    }
                }
                return table;
            }
            else
            {
                AddinConsole.FileLog.Write("A+H文件不存在.");
                return null;
            }
        }

        /// <summary>
        ///  获取AB股数据
        /// </summary>
        /// <returns></returns>
        public static DataTable GetABGoods()
        {
            // Same gzip-XML loading, for ABGoods.dat.
            string path = Path.Combine("Data", "ABGoods.dat");
            if (System.IO.File.Exists(path))
            {
                DataTable table = new DataTable();
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    using (GZipStream zip = new GZipStream(stream, CompressionMode.Decompress))
                    {
                        table.ReadXml(zip);
                    }
                }
                return table;
            }
            else
            {
                AddinConsole.FileLog.Write("AB股文件不存在.");
                return null;
            }
        }

        /// <summary>
        /// 获取AH临时股
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAHWarrant()
        {
            // Unlike the other loaders, this file is plain, uncompressed XML, so ReadXml reads the
            // path directly without a GZipStream.
            string path = Path.Combine("Data", "AHWarrant.xml");
            if (System.IO.File.Exists(path))
            {
                DataTable table = new DataTable();
                table.ReadXml(path);
                return table;
            }
            else
            {
                AddinConsole.FileLog.Write("AH临时商品文件不存在！");
                return null;
            }
        }

        /// <summary>
        /// 获取热点板块
        /// </summary>
        /// <returns></returns>
        public static DataTable GetHotPlate()
        {
            // Same gzip-XML loading, for HotPlate.dat.
            string path = Path.Combine("Data", "HotPlate.dat");
            if (System.IO.File.Exists(path))
            {
                DataTable table = new DataTable();
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    using (GZipStream zip = new GZipStream(stream, CompressionMode.Decompress))
                    {
                        table.ReadXml(zip);
                    }
                }
                return table;
            }
            else
            {
                AddinConsole.FileLog.Write("热点板块文件不存在.");
                return null;
            }
        }

        #endregion

        /// <summary>
        /// 对某一个表进行 查询
        /// </summary>
        /// <param name="typeData"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static DataRow[] Select(MemoryCacheType typeData, string expression)
        {
            // Starts as an empty array, so a missing table or a failed query still yields zero
            // rows and never null.
            DataRow[] rows = new DataRow[0];
            try
            {
                if (memoryData.ContainsKey(typeData))
                {
                    // DataTable.Select takes a filter expression such as "Exchange = '18'". A
                    // syntax error or an unknown column throws, the exception is swallowed, and
                    // the empty array is returned.
                    rows = memoryData[typeData].Select(expression);
                }
            }
            catch (Exception)
            { }
            return rows;
        }

        /// <summary>
        /// 对某一个表进行 查询
        /// </summary>
        /// <param name="typeData"></param>
        /// <param name="expression"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        public static DataRow[] Select(MemoryCacheType typeData, string expression, string sort)
        {
            DataRow[] rows = new DataRow[0];
            try
            {
                if (memoryData.ContainsKey(typeData))
                {
                    // The sort string, e.g. "Sort ASC", orders the matched rows. An empty filter
                    // with a sort returns every row in that order.
                    rows = memoryData[typeData].Select(expression, sort);
                }
            }
            catch (Exception)
            { }
            return rows;
        }
        /// <summary>
        /// 根据 市场代码 和 ，获取某市场的商品列表
        /// </summary>
        /// <param name="typeData"></param>
        /// <param name="exchangeCode"></param>
        /// <returns></returns>
        public static DataRow[] GetDataTableByCacheType(MemoryCacheType typeData, string exchangeCode)
        {
            // Scans every row instead of using Select. It compares the trimmed Exchange value and
            // ignores case, so " 18 " in the table matches "18".
            List<DataRow> listRows = new List<DataRow>();
            string code = "";
            try
            {
                // A cache type with no table throws KeyNotFoundException here, and a table without
                // an Exchange column throws on its first row. Both are caught and give an empty
                // array.
                foreach (DataRow row in memoryData[typeData].Rows)
                {
                    code = row["Exchange"].ToString().Trim();
                    if (string.Equals(exchangeCode, code, StringComparison.OrdinalIgnoreCase))
                    {
                        listRows.Add(row);
                    }
                }
            }
            catch (Exception)
            { }
            return listRows.ToArray();
        }

        /// <summary>
        /// 根据主键获取行
        /// </summary>
        /// <param name="typeData"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static DataRow Find(MemoryCacheType typeData, params object[] key)
        {
            // Rows.Find needs the table to have a primary key. Key values go in the order of its
            // PrimaryKey columns, e.g. Find(type, "18", "0001") for a two-column key. A table with
            // no key, or the wrong number of values, throws; that is caught and gives null, the
            // same as a key that is not found.
            DataRow findedRow = null;
            try
            {
                if (memoryData.ContainsKey(typeData))
                {
                    findedRow = memoryData[typeData].Rows.Find(key);
                }
            }
            catch (Exception)
            { }
            return findedRow;
        }

        /// <summary>
        /// 往内存里面放入一张表。
        /// </summary>
        /// <param name="memoryCacheType"></param>
        /// <param name="datatable"></param>
        public static void Add(MemoryCacheType memoryCacheType, DataTable datatable)
        {
            // Any failure, such as a null table, is swallowed, so Add gives no sign that nothing
            // was stored.
            try
            {
                if (memoryData.ContainsKey(memoryCacheType))
                {
                    // The previous table is disposed before it is replaced, so callers should not
                    // keep a cached table or its rows across an Add for the same type.
                    memoryData[memoryCacheType].Dispose();
                    // A replacement table is renamed after the enum value, as a first-time add.
                    datatable.TableName = memoryCacheType.ToString();
                    memoryData[memoryCacheType] = datatable;
                }
                else
                {
                    // Naming the table after the enum value keeps its TableName matching the key
                    // it is stored under.
                    datatable.TableName = memoryCacheType.ToString();
                    memoryData.Add(memoryCacheType, datatable);
                }
                // AcceptChanges marks every row Unchanged, so the cached table starts with no
                // pending row states, however it was filled.
                datatable.AcceptChanges();
            }
            catch (Exception)
            { }
        }

        #region 创建列

        /// <summary>
        /// Returns new DataColumn objects on every call. This matters because a column can belong
        /// to only one DataTable, and adding the same column to a second table throws. Columns
        /// created without a type are strings.
        /// </summary>
        public static DataColumn[] InitGoodsColumn()
        {
            DataColumn[] goodsColumn = new DataColumn[19];

            goodsColumn[0] = new DataColumn("Exchange");
            goodsColumn[1] = new DataColumn("SecCode");
            goodsColumn[2] = new DataColumn("Name");
            goodsColumn[3] = new DataColumn("CompanyCode");
            // Sort and Sort2 are int, so filters and sorts on them compare numerically rather than
            // as text; as text "10" would sort before "9".
            goodsColumn[4] = new DataColumn("Sort", typeof(int));
            goodsColumn[5] = new DataColumn("Sort2", typeof(int));

            goodsColumn[6] = new DataColumn("SectorCode");
            goodsColumn[7] = new DataColumn("OfficialSector");

            goodsColumn[8] = new DataColumn("DecimalPlace", typeof(int));

            goodsColumn[9] = new DataColumn("MiniFluct", typeof(double));

            goodsColumn[10] = new DataColumn("LotSize", typeof(int));
            goodsColumn[11] = new DataColumn("MarketCode");
            goodsColumn[12] = new DataColumn("PriceUnit");
            goodsColumn[13] = new DataColumn("Currency");
            goodsColumn[14] = new DataColumn("RelateCode");

            // ListingDate is an int here, unlike the DateTime ListingDate among the warrant
            // columns.
            goodsColumn[15] = new DataColumn("ListingDate", typeof(int));
            goodsColumn[16] = new DataColumn("ListingStatus", typeof(int));
            goodsColumn[17] = new DataColumn("IsValid");

            goodsColumn[18] = new DataColumn("Area");

            return goodsColumn;
        }

        /// <summary>
        /// Fresh columns per call, as with the goods columns; all 31 slots, 0 to 30, are filled.
        /// </summary>
        public static DataColumn[] InitFinancialColumn()
        {
            DataColumn[] financialColumn = new DataColumn[31];

            financialColumn[0] = new DataColumn("ExchangeCode");
            financialColumn[1] = new DataColumn("GoodsCode");
            financialColumn[2] = new DataColumn("Eps", typeof(double));
            financialColumn[3] = new DataColumn("YearEps", typeof(double));
            // long holds share counts above int's limit of 2,147,483,647.
            financialColumn[4] = new DataColumn("NegotiableShares", typeof(long));
            financialColumn[5] = new DataColumn("TotalShares", typeof(long));
            financialColumn[6] = new DataColumn("Naps", typeof(double));//每股净资产
            financialColumn[7] = new DataColumn("Naps1", typeof(double));//剔除无形资产的每股净资产
            financialColumn[8] = new DataColumn("NetAssets", typeof(double));
            financialColumn[9] = new DataColumn("NetProfit", typeof(double));
            financialColumn[10] = new DataColumn("FinancialState", typeof(int));

            financialColumn[11] = new DataColumn("OperatingIncome", typeof(double));//营业总收入
            financialColumn[12] = new DataColumn("NetOperatingIncome", typeof(double));//营业利润

            financialColumn[13] = new DataColumn("OperatingProfitRatio", typeof(double));//营业利润率
            financialColumn[14] = new DataColumn("AssetLiabilityRatio", typeof(double));//资产负债率
            financialColumn[15] = new DataColumn("CapitalAdequacyRatio", typeof(double));//资本充足率
            financialColumn[16] = new DataColumn("Roe", typeof(double));//净资产收益率
            financialColumn[17] = new DataColumn("Cps", typeof(double));//每股现金流量
            financialColumn[18] = new DataColumn("Ups", typeof(double));//每股未分配利润
            financialColumn[19] = new DataColumn("Cenps", typeof(double));//公积金
            financialColumn[20] = new DataColumn("NetProfitRate", typeof(double));//净利润率
            financialColumn[21] = new DataColumn("NetProfitGrowthRate", typeof(double));//净利润增长率
            financialColumn[22] = new DataColumn("CashFlowPerShare", typeof(double));//每股现金流量
            financialColumn[23] = new DataColumn("FreeCashFlow", typeof(double));//自由现金流量
            financialColumn[24] = new DataColumn("LastDps", typeof(double));//最近一次除息每股派现
            financialColumn[25] = new DataColumn("DividendPerShare", typeof(double));//每股派现
            financialColumn[26] = new DataColumn("DividendPerShare1", typeof(double));//每股派送红股
            financialColumn[27] = new DataColumn("DividendRatio", typeof(double));//股息率
            financialColumn[28] = new DataColumn("Currency");//币种
            financialColumn[29] = new DataColumn("ReportCurrency");//报告期币种
            financialColumn[30] = new DataColumn("EndDate");//截止日期

            return financialColumn;
        }

        public static DataColumn[] InitKeysWizardColumn()
        {
            DataColumn[] keysColumn = new DataColumn[10];

            keysColumn[0] = new DataColumn("Value");
            keysColumn[1] = new DataColumn("Value2");
            keysColumn[2] = new DataColumn("Value3");
            keysColumn[3] = new DataColumn("ChooseCode");

            keysColumn[4] = new DataColumn("Name");
            keysColumn[5] = new DataColumn("Remark");
            keysColumn[6] = new DataColumn("Spell");
            keysColumn[7] = new DataColumn("Type", typeof(int));

            // An expression column that the DataTable computes from the row itself: Value2 and
            // Spell are joined and measured, e.g. "ab12" and "xyz" give 7. Expression columns are
            // read-only and cannot be assigned.
            keysColumn[8] = new DataColumn("TotalLength", typeof(int), "len([Value2]+[Spell])");
            // Length of Value2 alone, e.g. "ab12" gives 4.
            keysColumn[9] = new DataColumn("CodeLength", typeof(int), "len([Value2])");

            return keysColumn;
        }

        /// <summary>
        /// 获取指数成份股列名
        /// </summary>
        /// <returns></returns>
        public static DataColumn[] InitIndexComponentColumn()
        {
            DataColumn[] indexComponentColumn = new DataColumn[3];
            indexComponentColumn[0] = new DataColumn("IndexCode");
            indexComponentColumn[1] = new DataColumn("Exchange");
            indexComponentColumn[2] = new DataColumn("GoodsCode");

            return indexComponentColumn;
        }

        /// <summary>
        /// 窝轮
        /// </summary>
        /// <returns></returns>
        public static DataColumn[] InitWarrentColumn()
        {
            // All ten slots are filled; this ListingDate and MaturityDate hold DateTime values
            // rather than the goods table's int.
            DataColumn[] warrentColumn = new DataColumn[10];
            warrentColumn[0] = new DataColumn("Exchange");
            warrentColumn[1] = new DataColumn("GoodsCode");
            warrentColumn[2] = new DataColumn("WarrantsSort", typeof(int));
            warrentColumn[3] = new DataColumn("Direction", typeof(char));
            warrentColumn[4] = new DataColumn("Nature", typeof(int));
            warrentColumn[5] = new DataColumn("Cbbc", typeof(char));
            warrentColumn[6] = new DataColumn("ListingDate", typeof(DateTime));
            warrentColumn[7] = new DataColumn("MaturityDate", typeof(DateTime));
            warrentColumn[8] = new DataColumn("Issuer");
            warrentColumn[9] = new DataColumn("IssuerName");

            return warrentColumn;
        }

        /// <summary>
        /// 汇率牌价
        /// </summary>
        /// <returns></returns>
        public static DataColumn[] InitRmbRateColumn()
        {
            DataColumn[] rmbRateColumn = new DataColumn[6];

            rmbRateColumn[0] = new DataColumn("endDate", typeof(DateTime));
            // decimal keeps the rate values free of binary floating-point rounding.
            rmbRateColumn[1] = new DataColumn("hjpy", typeof(decimal));
            rmbRateColumn[2] = new DataColumn("onegbp", typeof(decimal));
            rmbRateColumn[3] = new DataColumn("onehkd", typeof(decimal));
            rmbRateColumn[4] = new DataColumn("oneusd", typeof(decimal));
            rmbRateColumn[5] = new DataColumn("oneeur", typeof(decimal));

            return rmbRateColumn;
        }

        #endregion
    }
}
