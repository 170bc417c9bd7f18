using System;
using System.Collections.Generic;
using System.Globalization;

namespace Zalrilia.Apis.CommonControl
{
   /// <summary>
   /// 格式化工具
   /// </summary>
   public static class FormatHelper
   {
      /// <summary>
      /// 字符串比较器: field and column names are compared without regard to case
      /// ("outsite" and "Outsite" are one key).
      /// </summary>
      public static IEqualityComparer<string> StringEqualityComparer
      {
         get { return StringComparer.OrdinalIgnoreCase; }
      }

      /// <summary>
      /// 比率转字符串: a rate already in percent with two decimals, e.g. 1.234 gives "1.23";
      /// percentPlus appends the percent sign ("1.23%").
      /// </summary>
      public static string RateToString( decimal rate, bool percentPlus )
      {
         string text = rate.ToString( "f2", CultureInfo.CurrentCulture );
         if ( percentPlus )
         {
            text += "%";
         }
         return text;
      }

      /// <summary>
      /// 数量格式: volumes and amounts in 万 (10^4) and 亿 (10^8) steps.
      /// </summary>
      public static class VolumeFormatInfo
      {
         private const decimal TenThousand = 10000m;
         private const decimal HundredMillion = 100000000m;

         /// <summary>
         /// Below 10 000 a volume shows whole ("8500") and an amount with two decimals
         /// ("8500.00"); from 10 000 both show two decimals of 万 ("12.35万"), from 10^8 of 亿
         /// ("1.23亿"). Negative values keep their sign.
         /// </summary>
         public static string Format( VolumeFormatType type, decimal value, CultureInfo culture )
         {
            decimal abs = Math.Abs( value );
            if ( abs >= HundredMillion )
            {
               return ( value / HundredMillion ).ToString( "0.00", culture ) + "亿";
            }
            if ( abs >= TenThousand )
            {
               return ( value / TenThousand ).ToString( "0.00", culture ) + "万";
            }
            switch ( type )
            {
               case VolumeFormatType.Amount:
                  return value.ToString( "0.00", culture );
               default:
                  return value.ToString( "0", culture );
            }
         }
      }
   }

   /// <summary>
   /// 数量格式类型
   /// </summary>
   public enum VolumeFormatType
   {
      /// <summary>
      /// 成交量 (whole lots or shares)
      /// </summary>
      Volume,
      /// <summary>
      /// 金额
      /// </summary>
      Amount
   }
}
