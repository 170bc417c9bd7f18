using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 板块（如自定义板块 "ZXG"）：代码、名称、显示颜色和所含商品。
   /// </summary>
   public class Plate
   {
      private readonly Collection<Goods> m_GoodsList = new Collection<Goods>();

      public Plate( string code, string name )
      {
         Code = code;
         Name = name;
      }

      /// <summary>
      /// 板块代码
      /// </summary>
      public string Code { get; set; }

      /// <summary>
      /// 板块名称
      /// </summary>
      public string Name { get; set; }

      /// <summary>
      /// 板块商品在报价表中的颜色；Color.Empty 表示不着色。
      /// </summary>
      public Color Color { get; set; }

      /// <summary>
      /// 板块商品。Contains finds a QuoteGoods too, through the goods equality.
      /// </summary>
      public Collection<Goods> GoodsList
      {
         get { return m_GoodsList; }
      }
   }
}
