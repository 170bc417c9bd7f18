using System;
using Zalrilia.Apis.CommonControl;

namespace Zalrilia.Apis.Information
{
   /// <summary>
   /// 经济指标窗口 (InfoManager.OpenEconomyIndex): shows the economy-index page of its IndexType
   /// in the page window's WebContent, relative to ApplicationParamater.InformationRoot:
   ///   MultilateraIndex  EconomyIndex/MultilateralIndex.aspx  多边指数
   ///   Single            EconomyIndex/SingleIndex.aspx        单项指数
   /// </summary>
   public class MultilateralIndexForm : SystemFristPageFrom
   {
      private IndexType m_IndexType;

      public MultilateralIndexForm( IndexType type )
      {
         m_IndexType = type;
         this.Name = "MultilateralIndexForm";
         switch ( type )
         {
            case IndexType.MultilateraIndex:
               Text = "多边指数";
               break;
            case IndexType.Single:
               Text = "单项指数";
               break;
         }
      }

      /// <summary>
      /// Navigates back to the default page of the index type.
      /// </summary>
      public void IniDefultPage()
      {
         switch ( m_IndexType )
         {
            case IndexType.MultilateraIndex:
               Url = new Uri( ApplicationParamater.InformationRoot, "EconomyIndex/MultilateralIndex.aspx" );
               break;
            case IndexType.Single:
               Url = new Uri( ApplicationParamater.InformationRoot, "EconomyIndex/SingleIndex.aspx" );
               break;
         }
      }
   }
}
