/*
 * Header of a quote category: the category, the goods type codes it includes and its layout use.
 * All three are fixed at construction. QuoteCategoryDictionary uses it as its key type.
 */
using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 报价类别抬头：类别、它包含的商品类型代码（逗号分隔）和布局用法。
   /// </summary>
   public class QuoteCategoryHead
   {
      private readonly QuoteCategory m_Type;
      /// <summary>
      /// Kept as raw comma-separated text such as "4,5"; nothing here splits it or checks the
      /// codes.
      /// </summary>
      private readonly string m_Sorts;
      private readonly string m_LayoutUse;

      public QuoteCategoryHead( QuoteCategory type, string sorts, string layoutUse )
      {
         m_Type = type;
         m_Sorts = sorts;
         m_LayoutUse = layoutUse;
      }

      /// <summary>
      /// 报价类别
      /// </summary>
      public QuoteCategory Type
      {
         get { return m_Type; }
      }

      /// <summary>
      /// 归入该类别的商品类型代码，如 "4,5"
      /// </summary>
      public string Sorts
      {
         get { return m_Sorts; }
      }

      /// <summary>
      /// 布局用法（配置 LayoutUse，默认 "1"）
      /// </summary>
      public string LayoutUse
      {
         get { return m_LayoutUse; }
      }
   }
}
