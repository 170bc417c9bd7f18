using System;

namespace Zalrilia.Apis.CommonControl
{
   /// <summary>
   /// 键盘精灵结果: the row the user chose in KeysWizard. For a security (Type Quote) Value is
   /// the exchange code and Value2 the goods code, as in the keys-wizard table.
   /// </summary>
   public class KeysWizardResult
   {
      private readonly bool m_HasResult;
      private readonly KeysWizardFilters m_Type;
      private readonly string m_Value;
      private readonly string m_Value2;

      /// <summary>
      /// No choice: the wizard was cancelled.
      /// </summary>
      internal KeysWizardResult()
      {
      }

      internal KeysWizardResult( KeysWizardFilters type, string value, string value2 )
      {
         m_HasResult = true;
         m_Type = type;
         m_Value = value;
         m_Value2 = value2;
      }

      /// <summary>
      /// 是否选中了一行
      /// </summary>
      public bool HasResult
      {
         get { return m_HasResult; }
      }

      /// <summary>
      /// 选中行的类型 (the table's Type column)
      /// </summary>
      public KeysWizardFilters Type
      {
         get { return m_Type; }
      }

      /// <summary>
      /// 值 (Value column)
      /// </summary>
      public string Value
      {
         get { return m_Value; }
      }

      /// <summary>
      /// 值2 (Value2 column)
      /// </summary>
      public string Value2
      {
         get { return m_Value2; }
      }
   }
}
