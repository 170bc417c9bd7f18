/*
 * Turns quote-server pushes into application data. ComboTikQuote turns a real-time QuoteTik into a
 * TikQuote by passing each entry of its field dictionary through typed parse helpers.
 * netLinkers_HisQuoteMsg decodes binary history messages from a NetLinker, using the first byte to
 * choose the message type. Trading-date packets set a date on the configs in
 * GroupConfigManager.Configs, keyed by exchange and goods type. OpenClose packets pass six short
 * text fields to those configs, and exchange-change packets add records to
 * ExchangeManager.ChangeList, all under a lock on GroupConfigManager.SyncRoot. Exchange-change
 * packets and unrecognised types are then forwarded raw to HisResponse subscribers; the other
 * branches, and packets too short for their type, return before that.
 */
using System;
using System.Collections.Generic;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.Communication;
using Zalrilia.Diagnostics;
using Zalrilia.Quote;
using Zalrilia.Messages;

namespace Zalrilia.Apis.CommBiz
{
    public static partial class LinkerManager
    {
        /// <summary>
        /// 将行情服务推送的实时行情转换为TikQuote
        /// </summary>
        private static TikQuote ComboTikQuote(QuoteTik quote)
        {
            // Builds a TikQuote for the exchange and goods code, then copies each field present in
            // quote.Fields through a typed helper. Prices and turnover are decimal, most volumes
            // are int, TotalVolume and Iev are long, and four keys are kept as raw text. A key
            // missing from the dictionary, or whose text is empty, is not added to the TikQuote at
            // all rather than stored as a default.
            string exchangeCode = quote.ExchangeCode.ToString();
            // Every space is removed, not only leading and trailing ones, so a padded code such as
            // "A 1 " becomes "A1" before Goods is built from it.
            string goodsCode = quote.GoodsCode.Replace(" ", "");
            Goods goods = new Goods(exchangeCode, goodsCode);
            TikQuote tik = new TikQuote(goods);
            tik.Time = quote.AtTime;
            // A tick that carries no time of its own (DateTime.MinValue) takes the server clock,
            // so Time is never left at MinValue. LocalTime is set from the server clock whatever
            // the tick carried.
            if (tik.Time == DateTime.MinValue)
                tik.Time = ApplicationParamater.ServerTimeNow;
            tik.LocalTime = ApplicationParamater.ServerTimeNow;

            // The helpers look up this dictionary by key and work on each value's ToString text,
            // so any object type stored there is handled through its text form.
            Dictionary<QuoteTikPart, object> fields = quote.Fields;

            // Ask levels are added from 5 down to 1 and bid levels from 1 up to 5. Each level's
            // price goes through the decimal helper and its volume, in the following loops,
            // through the int helper.
            foreach (QuoteTikPart part in new[] { QuoteTikPart.AskPrice5, QuoteTikPart.AskPrice4, QuoteTikPart.AskPrice3, QuoteTikPart.AskPrice2, QuoteTikPart.AskPrice1 })
                AddQuoteTikToDataDecType(tik, part, fields);
            foreach (QuoteTikPart part in new[] { QuoteTikPart.AskVolume5, QuoteTikPart.AskVolume4, QuoteTikPart.AskVolume3, QuoteTikPart.AskVolume2, QuoteTikPart.AskVolume1 })
                AddQuoteTikToDataIntType(tik, part, fields);
            foreach (QuoteTikPart part in new[] { QuoteTikPart.BidPrice1, QuoteTikPart.BidPrice2, QuoteTikPart.BidPrice3, QuoteTikPart.BidPrice4, QuoteTikPart.BidPrice5 })
                AddQuoteTikToDataDecType(tik, part, fields);
            foreach (QuoteTikPart part in new[] { QuoteTikPart.BidVolume1, QuoteTikPart.BidVolume2, QuoteTikPart.BidVolume3, QuoteTikPart.BidVolume4, QuoteTikPart.BidVolume5 })
                AddQuoteTikToDataIntType(tik, part, fields);
            AddQuoteTikToDataDecType(tik, QuoteTikPart.Last, fields);
            AddQuoteTikToDataIntType(tik, QuoteTikPart.Volume, fields);
            foreach (QuoteTikPart part in new[] { QuoteTikPart.Open, QuoteTikPart.High, QuoteTikPart.Low })
                AddQuoteTikToDataDecType(tik, part, fields);
            // The running TotalVolume goes through the long helper, while the per-tick Volume
            // above goes through the int helper. TotalTurnover is decimal like the prices.
            AddQuoteTikToDataLongType(tik, QuoteTikPart.TotalVolume, fields);
            AddQuoteTikToDataDecType(tik, QuoteTikPart.TotalTurnover, fields);
            // These four keys are stored as their text, without parsing, when present and
            // non-empty. Unlike the int and decimal helpers, this loop keeps a value of "N/A" as
            // it is.
            foreach (QuoteTikPart key in new[] { QuoteTikPart.Nature, QuoteTikPart.Iep, QuoteTikPart.DirectionTag, QuoteTikPart.SettlePrice })
            {
                if (fields.ContainsKey(key) && !string.IsNullOrEmpty(fields[key].ToString()))
                    tik.Add(key, fields[key].ToString());
            }
            AddQuoteTikToDataLongType(tik, QuoteTikPart.Iev, fields);
            AddQuoteTikToDataDecType(tik, QuoteTikPart.Average, fields);
            AddQuoteTikToDataIntType(tik, QuoteTikPart.OpenInterest, fields);
            // Order fields are read only for goods whose exchange code is "81". Quotes from any
            // other exchange never get them, even when the dictionary holds those keys.
            if (goods.ExchangeCode == "81")
            {
                // Steps through every enum value from BidOrder1 to AskOrder5 by incrementing the
                // enum, so it depends on those members being contiguous in QuoteTikPart. Each one
                // found is added as int.
                for (QuoteTikPart part = QuoteTikPart.BidOrder1; part <= QuoteTikPart.AskOrder5; part++)
                    AddQuoteTikToDataIntType(tik, part, fields);
            }
            // The tick is returned however many fields were found. A quote with an empty Fields
            // dictionary gives a tick with only its goods and times set by this method.
            return tik;
        }

        /// <summary>
        /// Adds a present, non-empty field as long. TryParse sets value to 0 when parsing fails,
        /// and the field is added either way. So non-empty text that is not a whole number, such as
        /// "N/A" or "1.5", is stored as 0.
        /// </summary>
        private static void AddQuoteTikToDataLongType(TikQuote tik, QuoteTikPart enumQP, Dictionary<QuoteTikPart, object> tikPart)
        {
            if (!tikPart.ContainsKey(enumQP))
                return;
            if (!string.IsNullOrEmpty(tikPart[enumQP].ToString()))
            {
                long value = 0L;
                long.TryParse(tikPart[enumQP].ToString(), out value);
                tik.Add(enumQP, value);
            }
        }

        /// <summary>
        /// Adds a present field as int unless its text is empty or exactly "N/A", in which case the
        /// key is left out. Any other text that fails to parse, including a number outside int
        /// range such as "3000000000", is stored as 0 because TryParse yields 0 on failure.
        /// </summary>
        private static void AddQuoteTikToDataIntType(TikQuote tik, QuoteTikPart enumQP, Dictionary<QuoteTikPart, object> tikPart)
        {
            if (!tikPart.ContainsKey(enumQP))
                return;
            if (!string.IsNullOrEmpty(tikPart[enumQP].ToString()) && tikPart[enumQP].ToString() != "N/A")
            {
                int value = 0;
                int.TryParse(tikPart[enumQP].ToString(), out value);
                tik.Add(enumQP, value);
            }
        }

        /// <summary>
        /// Same rules as the int helper. The text is parsed with the invariant culture, as the
        /// quote server writes it, so the decimal separator is '.' whatever the machine's settings.
        /// </summary>
        private static void AddQuoteTikToDataDecType(TikQuote tik, QuoteTikPart enumQP, Dictionary<QuoteTikPart, object> tikPart)
        {
            if (!tikPart.ContainsKey(enumQP))
                return;
            if (!string.IsNullOrEmpty(tikPart[enumQP].ToString()) && tikPart[enumQP].ToString() != "N/A")
            {
                decimal value = 0m;
                // NumberStyles.Number allows surrounding whitespace, a leading sign, thousands
                // separators and a decimal point, but no exponent. So "1,234.5" is stored as
                // 1234.5, while "1e3" fails to parse and is added as 0.
                decimal.TryParse(tikPart[enumQP].ToString(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out value);
                tik.Add(enumQP, value);
            }
        }

        /// <summary>
        /// 处理行情服务返回的历史行情消息
        /// </summary>
        private static void netLinkers_HisQuoteMsg(Object sender,Communication.HistoryQuoteEventArgs e)
        {
            // The sender must be a NetLinker. Its Id decides whether the nominal exchange-code
            // override applies below, and it becomes the ServerType passed to HisResponse.
            NetLinker linker=(NetLinker)sender;

        
        #region 交易日=============================================================
            char firstByte = '\0';
            // A packet of one byte or less holds no payload and returns without reaching the
            // HisResponse call at the end.
            if (e.Data.Length > 1)
            {
                // The byte is widened to char and then cast to QuoteHistoryRequestType, so the
                // message type is simply the byte's numeric value, 0 to 255.
                firstByte = (char)e.Data[0];
            }
            else //无效的包，直接返回
                return;
            // The first byte selects the message type. A value matching no case skips the switch
            // and goes straight to the HisResponse call.
            Data.CommResponse.QuoteHistoryRequestType respType = (Data.CommResponse.QuoteHistoryRequestType)firstByte;
            switch (respType)
            {
                // Records start at byte 10, and bytes 1 to 9 are never read in this branch. A
                // packet of exactly 10 bytes passes the length check but holds no record, so it
                // changes nothing.
                case Data.CommResponse.QuoteHistoryRequestType.TransactionDate://交易日数据
                        #region
                        //从第10个字节开始，每条6个字节：交易所代码（1个字节）+商品类型（1个字节）+交易日时间（4个字节，UTC时间）
                        if (e.Data.Length < 10)
                            return;
                        // The whole record loop runs under GroupConfigManager.SyncRoot. Other code
                        // that takes this lock sees either none or all of one packet's records
                        // applied.
                        lock (GroupConfigManager.SyncRoot)
                        {
                            var groupConfigs = GroupConfigManager.Configs;                            //配置信息
                            int len = e.Data.Length;
                            string exchangeCode=string.Empty;
                            string goodsType=string.Empty;
                            DateTime mark=DateTime.MinValue;

                            // Reads 6-byte records while a whole one remains. For a 22-byte
                            // packet, i takes 10 and then 16 and stops at 22, giving two records;
                            // trailing bytes short of six are ignored.
                            for (int i = 10; i + 6 <= len; i += 6)  //依次读取交易所-商品组配置信息、记录更新数据
                            {
                                // byte.ToString gives the byte's decimal text. So an exchange byte
                                // of 12 becomes "12", the goods-type byte is converted the same
                                // way, and with type 3 the key becomes "12 3".
                                exchangeCode = e.Data[i].ToString();
                                // For a linker whose Id equals ServerType.Undefined, the exchange
                                // byte is replaced by QuoteCategoryManager.NominalExchangeCode
                                // unless that code is "250". The same override is applied in the
                                // other two branches.
                                if (linker.Id == (int)ServerType.Undefined && QuoteCategoryManager.NominalExchangeCode != "250")
                                {
                                    exchangeCode = QuoteCategoryManager.NominalExchangeCode;
                                }
                                goodsType = e.Data[i + 1].ToString(); 
                                string key = exchangeCode + " " + goodsType;  //暂且用key为交易所代码+商品类型
                                // BitConverter reads the four bytes in the machine's byte order.
                                // The value is counted as seconds after
                                // ApplicationParamater.BasicDateTime.
                                int time = BitConverter.ToInt32(e.Data, i + 2);  //此处是UTC时间
                                // A record with a time of zero or less carries no trading date and
                                // is skipped, so no other record's mark is applied to its group.
                                if (time > 0)                                    //UTC时间
                                    mark = ApplicationParamater.BasicDateTime.AddSeconds(time);
                                else
                                    continue;
                                int groupType = 0; 
                                if (!int.TryParse(goodsType, out groupType)) 
                                    groupType = 0;
                                // Written once for each record that is applied, after records with
                                // a zero time have been skipped.
                                AddinConsole.FileLog.Write("接收来自" + linker.Id + "号行情服务的交易日数据:" + exchangeCode + " " + goodsType + " Mark:" + mark.ToShortDateString());
                                // The goods-type byte is cast to GoodsType. GoodsType.None updates
                                // the exchange as a whole; any other value updates only the group
                                // for that exchange and type.
                                switch ((GoodsType)groupType)
                                {
                                    case GoodsType.None:  //该交易所下每种商品类型都更新
                                        // The count returned by the exchange-wide update is
                                        // compared with zero. Zero means no config for this
                                        // exchange was touched, so a GoodsType.None config is
                                        // created, added and then updated through the overload
                                        // that takes the config itself.
                                        int updates = UpdateGroupConfigByExchangeDate(exchangeCode, mark);
                                        if (updates == 0) //内存中还没有该交易所的配置，新增
                                        {
                                            GoodsGroupConfig config = new GoodsGroupConfig(exchangeCode, (GoodsType)groupType);
                                            groupConfigs.Add(config);
                                            UpdateGroupConfigByExchangeDate(config, mark);
                                        }
                                        break;

                                    default: //只对指定交易所和商品类型的配置数据更新
                                        GoodsGroupConfig groupConfig;
                                        // The group is looked up by the "exchange goodsType" key.
                                        // When it is absent, a new config is created and added
                                        // first, so the update below always has a config to write
                                        // to.
                                        if (groupConfigs.Contains(key))
                                        {
                                            groupConfig = groupConfigs[key];
                                        }
                                        else //内存中还没有该交易所的配置，新增
                                        {
                                            groupConfig = new GoodsGroupConfig(exchangeCode, (GoodsType)groupType);
                                            groupConfigs.Add(groupConfig);

                                        }
                                        UpdateGroupConfigByExchangeDate(groupConfig, mark);
                                        break;
                                }
                            }
                        }
                        // Returning here means trading-date packets never reach the HisResponse call
                        // at the end.
                        return;
                        #endregion
                     //---------------------------------------------------------
                case Data.CommResponse.QuoteHistoryRequestType.OpenClose:
                    #region
                    {
                                //消息类型（1个字节）+交易所代码（1个字节）+商品类型（1个字节）+6个4字节的开收盘数据
                                if (e.Data.Length < 3 + 6 * 4)
                                    return;

                                // Fixed layout: a type byte, the exchange byte at index 1 and the
                                // goods-type byte at index 2. Six 4-byte text fields follow at
                                // offsets 3, 7, 11, 15, 19 and 23, ending at byte 27, which
                                // matches the minimum length checked above; any bytes after that
                                // are ignored.
                                string exCode = string.Empty;
                                string goodsType = string.Empty;
                                char byte1;
                                char byte2;
                                char byte3;
                                char byte4;

                                exCode = e.Data[1].ToString();
                                if (linker.Id == (int)ServerType.Undefined && QuoteCategoryManager.NominalExchangeCode != "250")
                                {
                                    exCode = QuoteCategoryManager.NominalExchangeCode;
                                }
                                goodsType = e.Data[2].ToString();
                                string exchangeAndGoodsType = exCode + " " + goodsType;
                                int openNullIndex = 0;
                                int offset = 3;
                                // Each field's four bytes are turned into chars one by one, each
                                // byte becoming the char with the same code. The string is then
                                // cut at the first NUL: bytes 'A','B',0,0 give "AB", a leading 0
                                // gives "", and four non-NUL bytes keep all four chars.
                                byte1 = (char)e.Data[offset];
                                byte2 = (char)e.Data[offset + 1];
                                byte3 = (char)e.Data[offset + 2];
                                byte4 = (char)e.Data[offset + 3];

                                string pvalue = string.Empty + byte1 + byte2 + byte3 + byte4;
                                openNullIndex = pvalue.IndexOf('\0', 0);
                                if (openNullIndex != -1)
                                    pvalue = openNullIndex > 0 ? pvalue.Substring(0, openNullIndex) : "";
                                openNullIndex = 0;

                                int closeNullIndex = 0;

                                // Each following field moves offset on by 4, filling in turn
                                // cPvalue, closingP, preClosingP, isTrueF and newThreeP with the
                                // same NUL trimming.
                                offset += 4;
                                byte1 = (char)e.Data[offset];
                                byte2 = (char)e.Data[offset + 1];
                                byte3 = (char)e.Data[offset + 2];
                                byte4 = (char)e.Data[offset + 3];
                                string cPvalue = string.Empty +
                                    byte1.ToString() +
                                    byte2.ToString() +
                                    byte3.ToString() +
                                    byte4.ToString(); 
                                closeNullIndex = cPvalue.IndexOf('\0', 0);
                                if (closeNullIndex != -1)
                                    cPvalue = closeNullIndex > 0 ? cPvalue.Substring(0, closeNullIndex) : "";
                                closeNullIndex = 0;

                                int closingNullIndex = 0;

                                offset += 4;
                                byte1 = (char)e.Data[offset];
                                byte2 = (char)e.Data[offset + 1];
                                byte3 = (char)e.Data[offset + 2];
                                byte4 = (char)e.Data[offset + 3];
                                string closingP = string.Empty +
                                    byte1.ToString() +
                                    byte2.ToString() +
                                    byte3.ToString() +
                                    byte4.ToString(); 
                                closingNullIndex = closingP.IndexOf('\0', 0);
                                if (closingNullIndex != -1)
                                    closingP = closingNullIndex > 0 ? closingP.Substring(0, closingNullIndex) : "";
                                closingNullIndex = 0;

                                int preClosingNullIndex = 0;

                                offset += 4;
                                byte1 = (char)e.Data[offset];
                                byte2 = (char)e.Data[offset + 1];
                                byte3 = (char)e.Data[offset + 2];
                                byte4 = (char)e.Data[offset + 3];
                                string preClosingP = string.Empty +
                                    byte1.ToString() +
                                    byte2.ToString() +
                                    byte3.ToString() +
                                    byte4.ToString();
                                preClosingNullIndex = preClosingP.IndexOf('\0', 0);
                                if (preClosingNullIndex != -1)
                                    preClosingP = preClosingNullIndex > 0 ? preClosingP.Substring(0, preClosingNullIndex) : "";
                                preClosingNullIndex = 0;

                                int nullIndex = 0;

                                offset += 4;
                                byte1 = (char)e.Data[offset];
                                byte2 = (char)e.Data[offset + 1];
                                byte3 = (char)e.Data[offset + 2];
                                byte4 = (char)e.Data[offset + 3];
                                string isTrueF = string.Empty +
                                    byte1.ToString() +
                                    byte2.ToString() +
                                    byte3.ToString() +
                                    byte4.ToString();
                                nullIndex = isTrueF.IndexOf('\0', 0);
                                if (nullIndex != -1)
                                    isTrueF = nullIndex > 0 ? isTrueF.Substring(0, nullIndex) : "";

                                nullIndex = 0;

                                offset += 4;
                                byte1 = (char)e.Data[offset];
                                byte2 = (char)e.Data[offset + 1];
                                byte3 = (char)e.Data[offset + 2];
                                byte4 = (char)e.Data[offset + 3];
                                string newThreeP = string.Empty +
                                    byte1.ToString() +
                                    byte2.ToString() +
                                    byte3.ToString() +
                                    byte4.ToString();
                                nullIndex = newThreeP.IndexOf('\0', 0);
                                if (nullIndex != -1)
                                    newThreeP = nullIndex > 0 ? newThreeP.Substring(0, nullIndex) : "";

                                nullIndex = 0;

                                // Parsing happens outside the lock. Only the config lookup,
                                // creation and update run under GroupConfigManager.SyncRoot.
                                lock (GroupConfigManager.SyncRoot)
                                {
                                    AddinConsole.FileLog.Write("接收来自" + linker.Id + "号行情服务的开收盘数据");
                                    var groupConfigs = GroupConfigManager.Configs;
                                    int groupType = 0;
                                    if (!int.TryParse(goodsType, out groupType))
                                        groupType = 0;
                                    switch ((GoodsType)groupType)
                                    {
                                        // With GoodsType.None every existing config whose
                                        // ExchangeCode matches is updated. If none matches,
                                        // nothing is created here, unlike the trading-date branch,
                                        // so such a packet leaves the configs unchanged.
                                        case GoodsType.None:  //该交易所下每种商品类型都更新
                                            foreach (GoodsGroupConfig config in groupConfigs)
                                            {
                                                if (config.ExchangeCode == exCode)
                                                    UpdateGoodsGroupConfigOpenClose(pvalue, preClosingP, cPvalue, isTrueF, closingP, newThreeP, config);
                                            }
                                            break;

                                        default: //只对指定交易所和商品类型的配置数据更新
                                            GoodsGroupConfig groupConfig = null;
                                            if (groupConfigs.Contains(exchangeAndGoodsType))
                                            {
                                                groupConfig = groupConfigs[exchangeAndGoodsType];
                                            }
                                            else //内存中还没有该交易所的配置，新增
                                            {
                                                groupConfig = new GoodsGroupConfig(exCode, (GoodsType)groupType);
                                                groupConfigs.Add(groupConfig);
                                            }
                                            // The six values are passed in the order first,
                                            // fourth, second, fifth, third and sixth field read,
                                            // not in wire order. A change to the packet layout
                                            // must keep this mapping, which is used in both
                                            // branches of this switch.
                                            UpdateGoodsGroupConfigOpenClose(pvalue, preClosingP, cPvalue, isTrueF, closingP, newThreeP, groupConfig);
                                            break;
                                    }
                                }
                    }
                        #endregion
                        // Opening and closing packets also return before the HisResponse call at the end.
                        return;
                    case Data.CommResponse.QuoteHistoryRequestType.RealTimeExchangeChange :
                        #region
                        //交易所变动数据
                        if (e.Data.Length < 10)
                            return;
                        // Each record is 30 bytes: exchange, goods type, six 4-byte text fields
                        // and a 4-byte time. The body advances i by 30, so records are read at
                        // offsets 1, 31, 61 and so on. Packets of 10 to 30 bytes pass the length
                        // check but yield no record; a length of 61 yields two.
                        for (int i = 1; i < e.Data.Length && e.Data.Length - i >=30; ) //开始：i=1
                        {
                            // ex is the exchange byte's decimal text, with the same nominal
                            // override as the other branches. goodsType stays an int taken
                            // straight from the byte, 0 to 255.
                            string ex = e.Data[i].ToString();
                            if (linker.Id == (int)ServerType.Undefined && QuoteCategoryManager.NominalExchangeCode != "250")
                            {
                                ex = QuoteCategoryManager.NominalExchangeCode;
                            }
                            // i moves past each part as it is read: two header bytes, six 4-byte
                            // fields and a 4-byte time. After one record it has moved exactly 30
                            // and points at the start of the next.
                            i++;
                            int goodsType = e.Data[i];
                            i++;

                            int nullIndex = 0;
                            string exCode = string.Empty;
                            string goodsCode = string.Empty;
                            char byte1;
                            char byte2;
                            char byte3;
                            char byte4;

                            // Each 4-byte field is cut at the first NUL as in the OpenClose
                            // branch. The fields are read in the order exCode, goodsCode,
                            // newTypeCode, newMark, mark, lastMark.
                            byte1 = (char)e.Data[i];
                            byte2 = (char)e.Data[i + 1];
                            byte3 = (char)e.Data[i + 2];
                            byte4 = (char)e.Data[i + 3];
                            i += 4;

                            exCode = byte1.ToString() +
                                     byte2.ToString() +
                                     byte3.ToString() +
                                     byte4.ToString();
                            nullIndex = exCode.IndexOf('\0', 0);
                            if (nullIndex != -1)
                                exCode = nullIndex > 0 ? exCode.Substring(0, nullIndex) : "";

                            byte1 = (char)e.Data[i];
                            byte2 = (char)e.Data[i + 1];
                            byte3 = (char)e.Data[i + 2];
                            byte4 = (char)e.Data[i + 3];
                            i += 4;

                            goodsCode = byte1.ToString() +
                                        byte2.ToString() +
                                        byte3.ToString() +
                                        byte4.ToString();
                            nullIndex = goodsCode.IndexOf('\0', 0);
                            if (nullIndex != -1)
                                goodsCode = nullIndex > 0 ? goodsCode.Substring(0, nullIndex) : "";

                            byte1 = (char)e.Data[i];
                            byte2 = (char)e.Data[i + 1];
                            byte3 = (char)e.Data[i + 2];
                            byte4 = (char)e.Data[i + 3];
                            i += 4;

                            string newTypeCode =  
                                    byte1.ToString() +
                                    byte2.ToString() +
                                    byte3.ToString() +
                                    byte4.ToString();
                            nullIndex = newTypeCode.IndexOf('\0', 0);
                            if (nullIndex != -1)
                                newTypeCode = nullIndex > 0 ? newTypeCode.Substring(0, nullIndex) : "";

                            byte1 = (char)e.Data[i];
                            byte2 = (char)e.Data[i + 1];
                            byte3 = (char)e.Data[i + 2];
                            byte4 = (char)e.Data[i + 3];
                            i += 4;

                            string newMark = byte1.ToString() +
                                             byte2.ToString() +
                                             byte3.ToString() +
                                             byte4.ToString();
                            nullIndex = newMark.IndexOf('\0', 0);
                            if (nullIndex != -1)
                                newMark = nullIndex > 0 ? newMark.Substring(0, nullIndex) : "";

                            byte1 = (char)e.Data[i];
                            byte2 = (char)e.Data[i + 1];
                            byte3 = (char)e.Data[i + 2];
                            byte4 = (char)e.Data[i + 3];
                            i += 4;

                            string mark = byte1.ToString() +
                                             byte2.ToString() +
                                             byte3.ToString() +
                                             byte4.ToString();
                            nullIndex = mark.IndexOf('\0', 0);
                            if (nullIndex != -1)
                                mark = nullIndex > 0 ? mark.Substring(0, nullIndex) : "";

                            byte1 = (char)e.Data[i];
                            byte2 = (char)e.Data[i + 1];
                            byte3 = (char)e.Data[i + 2];
                            byte4 = (char)e.Data[i + 3];
                            i += 4;

                            string lastMark = byte1.ToString() +
                                              byte2.ToString() +
                                              byte3.ToString() +
                                              byte4.ToString();
                            nullIndex = lastMark.IndexOf('\0', 0);
                            if (nullIndex != -1)
                                lastMark = nullIndex > 0 ? lastMark.Substring(0, nullIndex) : "";

                            DateTime time = DateTime.MinValue;
                            // The time is the record's last 4 bytes, at offset 26 from its start,
                            // read in machine byte order. Seconds of zero or less leave time at
                            // MinValue.
                            int tSeconds = BitConverter.ToInt32(e.Data, i);
                            i += 4;
                            if (tSeconds > 0)
                                time = ApplicationParamater.BasicDateTime.AddSeconds(tSeconds);

                            ExchangeChange change = new ExchangeChange(ex, goodsType, time);
                            // Mark joins the fields with commas in the order first, fourth,
                            // second, fifth, third and sixth read, the same mapping as the
                            // OpenClose call. For example, fields "A","B","C","D","E","" give
                            // "A,D,B,E,C,"; an empty field still keeps its comma.
                            change.Mark = exCode + "," +
                                          newMark + "," +
                                          goodsCode + "," +
                                          mark + "," +
                                          newTypeCode + "," +
                                          lastMark;
                            // Each record is fully built before the lock is taken. Only the list
                            // update runs under GroupConfigManager.SyncRoot, and the lock is taken
                            // once per record.
                            lock (GroupConfigManager.SyncRoot)
                            {
                                // A record without a positive time is read and dropped without
                                // reaching ChangeList. The loop still advances to the next record.
                                if (time > DateTime.MinValue)
                                {
                                    // An entry that compares equal to the new change is removed
                                    // before the add, so this path never leaves two equal entries
                                    // side by side. The stored entry then carries the newly
                                    // received Mark and time; what counts as equal is decided by
                                    // ExchangeChange.
                                    if (ExchangeManager.ChangeList.Contains(change))
                                        ExchangeManager.ChangeList.Remove(change);
                                    ExchangeManager.ChangeList.Add(change);
                                }

                            }
                        }
                        #endregion
                        // Only this branch breaks out of the switch and reaches the HisResponse call
                        // with the raw packet.
                        break;
                    
            }
            #endregion
            //通知监听器
            if (HisResponse != null)
                HisResponse(null, new ResponseEventArgs((ServerType)linker.Id, (int)respType, e.Data));
        }
        
    }
}
