using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 交易所：代码、名称和简称。
   /// </summary>
   public class Exchange
   {
      private readonly string m_Code;

      public Exchange( string code )
      {
         m_Code = code;
      }

      /// <summary>
      /// 交易所代码
      /// </summary>
      public string Code
      {
         get { return m_Code; }
      }

      /// <summary>
      /// 名称
      /// </summary>
      public string Name { get; set; }

      /// <summary>
      /// 简称
      /// </summary>
      public string Abbreviation { get; set; }
   }
}
