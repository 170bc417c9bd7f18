/*
 * Describes one column of a quote category: the quote goods property it shows, its width and
 * whether it is visible. All three are fixed in the constructor, so changing a column means
 * building a new instance.
 */
using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 报价类别的一列：字段名（报价商品的属性名）、列宽和是否显示。
   /// </summary>
   public class QuoteCategoryDetail
   {
      /// <summary>
      /// Not checked against the quote goods properties here; a wrong name only shows up where the
      /// column is read.
      /// </summary>
      private readonly string m_FieldName;
      private readonly int m_Width;
      private readonly bool m_Visible;

      public QuoteCategoryDetail( string fieldName, int width, bool visible )
      {
         m_FieldName = fieldName;
         m_Width = width;
         m_Visible = visible;
      }

      /// <summary>
      /// 字段名
      /// </summary>
      public string FieldName
      {
         get { return m_FieldName; }
      }

      /// <summary>
      /// 列宽
      /// </summary>
      public int Width
      {
         get { return m_Width; }
      }

      /// <summary>
      /// 是否显示
      /// </summary>
      public bool Visible
      {
         get { return m_Visible; }
      }
   }
}
