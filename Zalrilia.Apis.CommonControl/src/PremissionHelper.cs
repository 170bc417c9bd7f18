/*
 * Holds permission strings in process-wide static properties and derives filtered lists from them
 * each time they are read. QuotePremission is a comma-separated list of underscore-separated
 * codes. ServerPremission cuts each code down to its first two segments and drops duplicates, and
 * the market-specific properties filter that result by prefix or suffix. NewsPremission is
 * filtered in a similar way into lists of quoted news codes. ValidateServerType reads the third
 * segment of the raw quote codes instead. Nothing is cached, so setting a source property changes
 * every derived value on the next read.
 */
using Zalrilia.Apis.Data;
using Zalrilia.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalrilia.Apis.CommonControl
{
    public static class PremissionHelper
    {
        static string modulePremission;
        public static string ModulePremission
        {
            get { return PremissionHelper.modulePremission; }
            set { PremissionHelper.modulePremission = value; }
        }

        static ModuleState moduleState;
        public static ModuleState ModuleState
        {
            get { return PremissionHelper.moduleState; }
            set { PremissionHelper.moduleState = value; }
        }

        static string userGroupCode;
        public static string UserGroupCode
        {
            get { return PremissionHelper.userGroupCode; }
            set { PremissionHelper.userGroupCode = value; }
        }

        /// <summary>
        /// Raw comma-separated quote codes, parsed again on every read of ServerPremission and its
        /// dependents and by ValidateServerType.
        /// </summary>
        static string quotePremission;
        public static string QuotePremission
        {
            get { return PremissionHelper.quotePremission; }
            set { PremissionHelper.quotePremission = value; }
        }

        public static string FirstOpenExpression { get; set; }

        /// <summary>
        /// Returns the distinct two-segment prefixes of the quote codes, comma-separated and in
        /// first-seen order; null or empty QuotePremission gives an empty string.
        /// </summary>
        public static string ServerPremission
        {
            get
            {
                if (string.IsNullOrEmpty(quotePremission))
                    return string.Empty;
                string result = string.Empty;
                string[] premStrList = quotePremission.Split(',');
                foreach (var item in premStrList)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        // Position of the second underscore: for "17_3_5_x" the first is at 2 and
                        // the second at 4, so the prefix is "17_3". With fewer than two
                        // underscores this is -1.
                        int index = item.IndexOf('_', item.IndexOf('_') + 1);
                        // Skips codes with fewer than two underscores, and codes whose second
                        // underscore sits at index 0 or 1.
                        if (index > 1)
                        {
                            string temp = item.Substring(0, index);
                            // Both sides are wrapped in commas so that "7_3" is not taken as
                            // already present inside "17_3,".
                            if (!("," + result).Contains(("," + temp + ",")))
                                result += temp + ",";
                        }
                    }
                }
                // Each prefix is appended with a trailing comma. This drops one leading ',', ';'
                // or '_', which can come from a code such as "_a_b" giving "_a".
                if (result.StartsWith(",") || result.StartsWith(";") || result.StartsWith("_"))
                    result = result.Remove(0, 1);
                if (result.Length > 1)
                    result = result.Remove(result.Length - 1, 1);
                return result;
            }
        }

        /// <summary>
        /// 新闻权限字符串。
        /// </summary>
        public static string NewsPremission { get; set; }
        /// <summary>
        /// 滚动新闻栏权限，以','分隔。
        /// </summary>
        public static string RollingNewsPremission
        {
            get
            {
                string premission = NewsPremission;
                if (string.IsNullOrEmpty(premission))
                    return string.Empty;
                string result = string.Empty;
                foreach (var item in premission.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Keeps codes that start with "700" but are not "700" itself and do not
                    // contain "700700". For "700,7001,700700,7001" the result is "'7001','7001'",
                    // because duplicates are not removed.
                    if (item.StartsWith("700") && item != "700" && !item.Contains("700700"))
                        result += "'" + item + "',";
                }
                if (result.Length > 1)
                    result = result.Remove(result.Length - 1);
                return result;
            }
        }

        /// <summary>
        /// 神盘权限字符串，以','分隔
        /// </summary>
        public static string NominalNewsPremission
        {
            get
            {
                string premission = NewsPremission;
                if (string.IsNullOrEmpty(premission))
                    return string.Empty;
                string result = string.Empty;
                foreach (var item in premission.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Keeps codes that start with "700700" other than "700700" itself. Each code
                    // is wrapped in single quotes, as in RollingNewsPremission.
                    if (item.StartsWith("700700") && item != "700700")
                        result += "'" + item + "',";
                }
                if (result.Length > 1)
                    result = result.Remove(result.Length - 1);
                return result;
            }
        }

        /// <summary>
        /// 内地金融衍生品权限字符串，以","分隔。
        /// </summary>
        public static string DomesticFinancialPremission
        {
            get
            {
                string premStr = ServerPremission;
                // An empty ServerPremission splits into one empty entry, which matches nothing, so
                // the result is an empty string.
                string[] premStrList = premStr.Split(',');
                string perm = "";
                foreach (var item in premStrList)
                {
                    if (item.StartsWith("17_") || item.StartsWith("18_"))
                    {
                        perm += item + ",";
                    }
                }
                if (perm.Length > 0)
                {
                    perm = perm.Remove(perm.Length - 1, 1);
                }

                return perm;
            }
        }

        /// <summary>
        /// 内地权证权限
        /// </summary>
        public static string DomesticWarrant
        {
            get
            {
                string premStr = ServerPremission;
                string[] premStrList = premStr.Split(',');
                string perm = "";
                foreach (var item in premStrList)
                {
                    // ServerPremission entries have exactly two segments, so this matches codes
                    // whose second segment is 37, such as "17_37".
                    if (item.EndsWith("_37", StringComparison.OrdinalIgnoreCase))
                    {
                        perm += item + ",";
                    }
                }
                if (perm.Length > 0)
                {
                    perm = perm.Remove(perm.Length - 1, 1);
                }

                return perm;
            }
        }

        /// <summary>
        /// 香港权证
        /// </summary>
        public static string HKWarrant
        {
            get
            {
                string premStr = ServerPremission;
                string[] premStrList = premStr.Split(',');
                string perm = "";
                foreach (var item in premStrList)
                {
                    // Matches a second segment of 7, 18, 19 or 20. Because of the underscore, "_7"
                    // does not match "x_17".
                    if (item.EndsWith("_7", StringComparison.OrdinalIgnoreCase)
                        || item.EndsWith("_18", StringComparison.OrdinalIgnoreCase)
                        || item.EndsWith("_19", StringComparison.OrdinalIgnoreCase)
                        || item.EndsWith("_20", StringComparison.OrdinalIgnoreCase))
                    {
                        perm += item + ",";
                    }
                }
                if (perm.Length > 0)
                {
                    perm = perm.Remove(perm.Length - 1, 1);
                }

                return perm;
            }
        }

        /// <summary>
        /// 香港金融期货权限
        /// </summary>
        public static string HKFinancialData
        {
            get
            {
                string premStr = ServerPremission;
                string[] premStrList = premStr.Split(',');
                string perm = "";
                foreach (var item in premStrList)
                {
                    // Keeps entries whose first segment is 81, for example "81_2" from a raw code
                    // "81_2_4_z".
                    if (item.StartsWith("81_", StringComparison.OrdinalIgnoreCase))
                    {
                        perm += item + ",";
                    }
                }
                if (perm.Length > 0)
                {
                    perm = perm.Remove(perm.Length - 1, 1);
                }
                return perm;
            }
        }

        /// <summary>
        /// Returns true if any raw quote code has more than three segments and its third segment
        /// equals the numeric ServerType of serverInfo. It returns false when QuotePremission is
        /// null or empty or when no code matches.
        /// </summary>
        public static bool ValidateServerType(ServerInfo serverInfo)
        {
            if (!string.IsNullOrEmpty(quotePremission))
            {
                string[] premStrList = quotePremission.Split(',');
                foreach (var item in premStrList)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        string[] itemDetail = item.Split('_');
                        if (itemDetail.Length > 3)
                        {
                            int itemServerType = -1;
                            // A third segment that is not an integer is treated as -1.
                            if (!int.TryParse(itemDetail[2], out itemServerType))
                                itemServerType = -1;

                            if (itemServerType == (int)(serverInfo.ServerType))
                                return true;
                        }
                    }
                }
                return false;
            }
            return false;
        }
    }
}
