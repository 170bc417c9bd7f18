using Zalrilia.Apis.Data.CommResponse;

namespace Zalrilia.Apis.CommBiz
{
    /// <summary>
    /// EnumTypeToString 枚举类型转换为指定格式的字符串
    /// </summary>
    public static class EnumTypeToString
    {
        /// <summary>
        /// 获取指定枚举数据类型的字符串形式
        /// </summary>
        /// <param name="type">枚举类形</param>
        /// <returns>字符串数据</returns>
        public static string GetStringQuoteHistoryRequestType(QuoteHistoryRequestType type)
        {
            // The cast to char gives one character whose code is the enum value, not its digits or
            // name. A value of 65 gives "A".
            return string.Empty + (char)type;
        }

        /// <summary>
        /// 获取指定枚举数据类型的字符串形式
        /// </summary>
        /// <param name="type">枚举类形</param>
        /// <returns>字符串数据</returns>
        public static string GetStringAppFunctionCode(AppFunction type)
        {
            // The result is decimal text: LogOn gives "4" and ExchangeList gives "4023".
            return string.Empty + (int)type;
        }
    }
}
