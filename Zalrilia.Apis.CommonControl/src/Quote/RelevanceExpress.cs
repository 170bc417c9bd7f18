using System;

namespace Zalrilia.Apis.CommonControl.Quote
{
   /// <summary>
   /// 品种联动表达式: one entry of the "related goods" menu (QuoteRelevanceExpress builds
   /// them); the combo shows Name.
   /// </summary>
   public class RelevanceExpress : EventArgs
   {
      /// <summary>
      /// 名称
      /// </summary>
      public string Name
      {
         get;
         set;
      }

      /// <summary>
      /// 表达式: a goods filter (Express) or a plate code (UserPlate); empty for IndexCode.
      /// </summary>
      public string Expression
      {
         get;
         set;
      }

      /// <summary>
      /// 代码: Name followed by Expression.
      /// </summary>
      public string Code
      {
         get;
         set;
      }

      /// <summary>
      /// 表达式类型
      /// </summary>
      public RelevanceExpressType ExpressType
      {
         get;
         set;
      }

      public override string ToString()
      {
         return Name;
      }
   }
}
