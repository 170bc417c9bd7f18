/*
 * Maps each category head to the columns of that category.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 报价类别字典：类别抬头到该类别各列的映射。
   /// </summary>
   public class QuoteCategoryDictionary : Dictionary<QuoteCategoryHead, Collection<QuoteCategoryDetail>>
   {
      /// <summary>
      /// 查找类别的抬头，没有时为 null。
      /// </summary>
      public QuoteCategoryHead Find( QuoteCategory category )
      {
         // The keys are whole head objects compared by reference, so a lookup by category alone
         // has to scan them in order.
         foreach ( QuoteCategoryHead head in Keys )
         {
            if ( head.Type == category )
            {
               return head;
            }
         }
         // Reached when no head has this category, so callers must handle null.
         return null;
      }
   }
}
